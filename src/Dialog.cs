/*
 * Fills a dialog by broadcasting text and image to this object and its children, where DialogText
 * and DialogImage take them.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class Dialog : MonoBehaviour
{
    public virtual void SetDialogContents(string text,Texture image)
    {
        BroadcastMessage("SetDialogText",text);
        BroadcastMessage("SetDialogImage",image);
    }
}
