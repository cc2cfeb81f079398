/*
 * Calls Die on any object tagged Enemy that collides with this floor.
 */
using UnityEngine;

[System.Serializable]
public class KillingFloor : MonoBehaviour {
	
	public virtual void OnCollisionEnter (Collision hit) {
		if(hit.gameObject.tag == "Enemy")
			((EnemyAI)hit.gameObject.GetComponent(typeof(EnemyAI))).Die();
	}
}
