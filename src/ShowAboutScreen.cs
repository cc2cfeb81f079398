/*
 * Opens the about screen when this GUI texture is tapped or clicked, by instantiating the
 * AboutScreen prefab at the centre of the viewport.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class ShowAboutScreen : MonoBehaviour
{
    public GameObject AboutScreen;
    public virtual void Update()
    {
        foreach(Touch touch in UnityEngine.Input.touches)
        {
            // A tap counts when the touch ends inside the texture; every tap or click makes
            // another copy of the screen.
            if(touch.phase==UnityEngine.TouchPhase.Ended&&(guiTexture.HitTest(touch.position)))
            {
                //Show screen
                MonoBehaviour.Instantiate(AboutScreen,new Vector3(0.5f,0.5f,5),Quaternion.identity);
            }
        }
    }
    public virtual void OnMouseUp()
    {
        //Show screen
        MonoBehaviour.Instantiate(AboutScreen,new Vector3(0.5f,0.5f,5),Quaternion.identity);
    }
}
