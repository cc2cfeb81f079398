/*
 * When hit by ammo, a tail segment scores the hit. If more than three segments remain, only this
 * one is unfrozen and destroyed. Otherwise, the rigidbodies under the parent are unfrozen from the
 * last back to the second, and the whole snake is removed.
 */
using System;using System.Linq;using System.Collections;using System.Collections.Generic;using UnityEngine;using Object = UnityEngine.Object;
[System.Serializable]public class tailLogic:MonoBehaviour{public virtual void Start(){}
public virtual void OnCollisionEnter(Collision hit){if(hit.gameObject.tag=="Ammo"){var rockScore=(RockScoreCounter)hit.gameObject.GetComponent(typeof(RockScoreCounter));if(rockScore)rockScore.score();Die();}}
public virtual void Die(){var bodyParts=(from Transform c in transform.parent where c.gameObject.tag=="tail"select c).ToArray();if(bodyParts.Length>3){rigidbody.constraints=RigidbodyConstraints.None;Destroy(this.gameObject,3);}else{var rigidbodies=transform.parent.GetComponentsInChildren(typeof(Rigidbody));for(var i=rigidbodies.Length-1;i>0;i--){rigidbodies[i].rigidbody.constraints=RigidbodyConstraints.None;}Destroy(transform.parent.gameObject,3);}}
public virtual void Main(){}
}
