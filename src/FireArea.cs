/*
 * Panic zone for burning oil: enemies tagged Enemy that enter are panicked and remembered, and
 * when the object is disabled, including by its own destruction 10 seconds after Start, every
 * remembered enemy's panic is switched off.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class FireArea : MonoBehaviour {
	Array enemiesInside;
	
	public FireArea () {
		enemiesInside = new Array();
	}
	
	public virtual void Start () {
		//destroy WHOLE fire area after 10s
		Destroy(gameObject, 10);
	}
	
	public virtual void OnDisable () {
		//Undo panic before the particle system dies
		for(int i=0; i < enemiesInside.length; i++) {
			EnemyAI script = enemiesInside[i] as EnemyAI;
			script.SetPanicModeOff();
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
	
		//Panic enemies that enter the collider
		if(other.gameObject.tag == "Enemy") {
			Debug.Log("Setting panic mode");
			EnemyAI script = (EnemyAI)other.gameObject.GetComponent(typeof(EnemyAI));
			script.SetPanicModeOn();
			// An enemy that enters again is added again.
			enemiesInside.Add(script);
		}
	}

}
