/*
 * Sets the y scale to the x scale times the screen aspect ratio, so 0.1 at 1920×1080 gives about
 * 0.178.
 */
using UnityEngine;

[System.Serializable]
public class GUITextureScaler : MonoBehaviour {
	
	public virtual void Start () {
		float size = transform.localScale.x * Screen.width / Screen.height;
		Vector3 v = transform.localScale;
		transform.localScale = new Vector3(v.x, size, v.z);
	}

}
