/*
 * At start, copies the configured 2D positions into the x and y of the score and wave-completed
 * text transforms, keeping each one's z.
 */
using UnityEngine;

[System.Serializable]
public class GameUILayout : MonoBehaviour {
	
	//Score text position
	public Transform scoreText;
	public Vector2 scorePos;
	
	//Wave info text position
	public Transform waveCompletedText;
	public Vector2 waveInfoPos;
	
	// Use this for initialization
	public virtual void Start () {
		Vector3 pos;
		pos = scoreText.position;
		pos.x = scorePos.x;
		pos.y = scorePos.y;
		scoreText.position = pos;
		pos = waveCompletedText.position;
		pos.x = waveInfoPos.x;
		pos.y = waveInfoPos.y;
		waveCompletedText.position = pos;
	}

}
