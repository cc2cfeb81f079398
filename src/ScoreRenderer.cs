/*
 * Shows the player's score as GUIText text, rewriting it only when the value differs from the last
 * one shown.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class ScoreRenderer : MonoBehaviour
{
    public Player scoreCounter;
    private int prevScore;
    private Vector3 originalPosition;
    public virtual void Start()
    {
        originalPosition = transform.position;
        ((GUIText) transform.GetComponent(typeof(GUIText))).text = String.Empty + scoreCounter.score;
    }
    public virtual void Update()
    {
        // prevScore starts at 0 and Start already wrote the text, so a score still at 0 causes no
        // rewrite.
        if(prevScore != scoreCounter.score)
        {
            prevScore = scoreCounter.score;
            ((GUIText) transform.GetComponent(typeof(GUIText))).text = String.Empty + scoreCounter.score;
        }
    }
}
