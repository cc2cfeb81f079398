/*
 * Shows the saved "Highscore" player preference, or 0 when none is stored, in the attached
 * TextMesh.
 */
using UnityEngine;

[System.Serializable]
public class HighScoreRender : MonoBehaviour {
	
	public virtual void Start () {
		int highScore = PlayerPrefs.GetInt("Highscore", 0);
		
		((TextMesh)transform.GetComponent(typeof(TextMesh))).text = string.Empty + highScore;
	}
}
