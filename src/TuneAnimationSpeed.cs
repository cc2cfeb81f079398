/*
 * Sets the playback speed of the ArmatureAction clip once at Start; 2 plays it twice as fast and a
 * negative value plays it backward.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class TuneAnimationSpeed : MonoBehaviour
{
    public float animationSpeed = 1;
    public virtual void Start()
    {
        animation["ArmatureAction"].speed = animationSpeed;
    }
}
