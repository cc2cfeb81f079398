/*
 * Opens the configured web address when this GUI texture is tapped (a touch ending inside it) or
 * clicked.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class OpenURL : MonoBehaviour
{
    public string url;
    public string appUrl;
    private bool appFound;
    public void Update()
    {
        foreach(Touch touch in UnityEngine.Input.touches)
        {
            if(touch.phase==UnityEngine.TouchPhase.Ended&&(guiTexture.HitTest(touch.position)))
            {
                OnMouseDown();
            }
        }
    }
    public virtual void OnMouseDown()
    {
        // The web address opens unless appFound is set and appUrl is non-empty; appFound is
        // cleared after every press.
        if(!appFound||appUrl.Length==0)
        {
            Application.OpenURL(url);
        }
        appFound = false;
    }
    public OpenURL()
    {
        url = "http://studio.example";
        appUrl = "fb://page/000000000000000";
    }
}
