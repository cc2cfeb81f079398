/*
 * Closes the dialog holding this button by destroying its parent object when the GUI texture is
 * tapped, with the touch ending inside it, or clicked.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class CloseDialog : MonoBehaviour
{
    public virtual void Update()
    {
        foreach(Touch touch in UnityEngine.Input.touches)
        {
            if(touch.phase==UnityEngine.TouchPhase.Ended&&(guiTexture.HitTest(touch.position)))
            {
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }
    public virtual void OnMouseUp()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
