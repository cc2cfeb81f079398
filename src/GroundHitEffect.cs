/*
 * Plays the attached sound once with a random pitch from 0.8 to 1.1, then destroys the object
 * after one second.
 */
using UnityEngine;

[System.Serializable]
public class GroundHitEffect : MonoBehaviour {
	
	public virtual void Start () {
		audio.pitch = Random.Range(0.8f, 1.1f);
		audio.Play();
		Destroy(gameObject, 1);
	}
}
