/*
 * Destroys its own game object killDelay seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class GameObjectKiller : MonoBehaviour {
	 							//Seconds to kill
	public float killDelay;
	
	// Use this for initialization
	public virtual void Start () {
		Destroy(gameObject, killDelay);
	}

}
