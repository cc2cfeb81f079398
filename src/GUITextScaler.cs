/*
 * Sizes the GUIText font as a fraction of screen height: 0.05 on a 1080-pixel screen gives 54.
 */
using UnityEngine;

[System.Serializable]
public class GUITextScaler : MonoBehaviour {
	public float relativeFontSize;
	
	public virtual void Start () {
		guiText.fontSize = (int)(relativeFontSize * Screen.height);
	}

}
