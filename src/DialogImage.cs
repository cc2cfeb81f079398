/*
 * Shows the image a Dialog broadcasts on this object's GUI texture.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class DialogImage : MonoBehaviour
{
    public virtual void SetDialogImage(Texture image)
    {
        gameObject.guiTexture.texture = image;
    }
}
