/*
 * When hit by ammo, a tail segment scores the hit. If more than three segments remain, only this
 * one is unfrozen and destroyed. Otherwise, the rigidbodies under the parent are unfrozen from the
 * last back to the second, and the whole snake is removed.
 */
using System;using System.Linq;using System.Collections;using System.Collections.Generic;using UnityEngine;using Object = UnityEngine.Object;
[System.Serializable]public class tailLogic:MonoBehaviour{public virtual void Start(){}
public virtual void OnCollisionEnter(Collision hit){if(hit.gameObject.tag=="Ammo"){var temp=(RockScoreCounter)hit.gameObject.GetComponent(typeof(RockScoreCounter));if(temp)temp.score();Die();}}
public virtual void Die(){var bodyParts=(from Transform c in((Component)transform.parent).transform where c.gameObject.tag=="tail"select c).ToArray();if(bodyParts.Length>3){((Component)this).rigidbody.constraints=RigidbodyConstraints.None;Destroy(this.gameObject,3);}else{var tempRigis=transform.parent.GetComponentsInChildren(typeof(Rigidbody));for(var iters=tempRigis.Length-1;iters>0;iters--){tempRigis[iters].rigidbody.constraints=RigidbodyConstraints.None;}Destroy(transform.parent.gameObject,3);}}
public virtual void Main(){}
}
