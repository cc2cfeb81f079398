/*
 * Shows the text a Dialog broadcasts on this object's GUI text.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class DialogText : MonoBehaviour
{
    public virtual void SetDialogText(string text)
    {
        gameObject.guiText.text = text;
    }
}
