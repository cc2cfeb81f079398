/*
 * Steers a snake head toward the nearest tagged enemy in range, or else the named target, circling
 * it and slowing while stunned. Tail segments are the "tail"-tagged children of the head's parent,
 * and they are re-read before each use so counts stay current. Eating an enemy calls createTail on
 * the parent's SnakeLogic and flips the circling side. Ammo hits and a short tail both go through
 * Die.
 */
using System;using System.Linq;using System.Collections;using System.Collections.Generic;using UnityEngine;using Object = UnityEngine.Object;
/// <summary>
/// Start caches the target found by the name "EnemyTarget".
/// </summary>
[System.Serializable]public class moveSnake:MonoBehaviour{public float speed=3f;public bool direction;public float stunTimer;public float stunDecrease=0.5f;public float flankingDegree=1.2f;public int huntDistance=15;Transform[]tailPieces;GameObject player;public virtual void Start(){player=GameObject.Find("EnemyTarget");tailPieces=(from Transform c in transform.parent where c.gameObject.tag=="tail"select c).ToArray();}
/// <summary>
/// Beyond 5 units, the head turns by distance times flankingDegree; for example, 10 units at 1.2
/// gives 12 degrees, negated when direction is set. Forward speed is speed minus stunTimer, so a
/// full stun stops the head until the timer decays, and it is clamped at zero.
/// </summary>
public virtual void FixedUpdate(){tailPieces=(from Transform c in transform.parent where c.gameObject.tag=="tail"select c).ToArray();if(tailPieces.Length<2)Die();var nearestEnemy=FindClosestEnemy().transform;transform.LookAt(nearestEnemy);var distance=(transform.position-nearestEnemy.position).magnitude;if(!(distance<=5)){if(direction)distance*=-1;transform.Rotate(Vector3.up*(distance*flankingDegree));}if(!(stunTimer<=0))stunTimer-=stunDecrease*Time.deltaTime;if(!(stunTimer>=0))stunTimer=0;transform.Translate(Vector3.forward*(speed-stunTimer)*Time.deltaTime);}
/// <summary>
/// An enemy is eaten only while the tail has fewer than 10 segments.
/// </summary>
public virtual void OnCollisionEnter(Collision hit){if(hit.gameObject.tag=="Enemy"&&tailPieces.Length<10){Destroy(hit.gameObject,0);SnakeLogic snakeScript=(SnakeLogic)transform.parent.GetComponent("SnakeLogic");snakeScript.createTail();direction=!direction;}else if(hit.gameObject.tag=="Ammo"){var rockScore=(RockScoreCounter)hit.gameObject.GetComponent(typeof(RockScoreCounter));if(rockScore)rockScore.score();Die();}}
/// <summary>
/// With more than three segments, the last one found is unfrozen and destroyed after a second, and
/// the stun is set to speed.
/// </summary>
public virtual void Die(){tailPieces=(from Transform c in transform.parent where c.gameObject.tag=="tail"select c).ToArray();if(tailPieces.Length>3){tailPieces[tailPieces.Length-1].rigidbody.constraints=RigidbodyConstraints.None;Destroy(tailPieces[tailPieces.Length-1].gameObject,1);stunTimer=speed;}else ReallyDie();}
public virtual void ReallyDie(){rigidbody.constraints=RigidbodyConstraints.None;Destroy(transform.parent.gameObject,3);}
/// <summary>
/// Releases the head and every segment, and pushes each segment away from the blast.
/// </summary>
public virtual void Explode(float explosionPower,Vector3 explosionPos,float explosionRadius,int forceMode){rigidbody.constraints=RigidbodyConstraints.None;tailPieces=(from Transform c in transform.parent where c.gameObject.tag=="tail"select c).ToArray();foreach(Transform bodyPart in tailPieces){bodyPart.rigidbody.constraints=RigidbodyConstraints.None;bodyPart.rigidbody.AddExplosionForce(explosionPower,explosionPos,explosionRadius,0,(ForceMode)forceMode);}ReallyDie();}
/// <summary>
/// curDistance is a squared length, so it is compared with huntDistance unrooted.
/// Objects named "TowerSnake(Clone)" are skipped.
/// </summary>
public virtual GameObject FindClosestEnemy(){GameObject[]gos=GameObject.FindGameObjectsWithTag("Enemy");GameObject closest=player;float distance=huntDistance;Vector3 position=transform.position;foreach(GameObject current in gos){if(current.name=="TowerSnake(Clone)"){continue;}Vector3 diff=current.transform.position-position;var curDistance=diff.sqrMagnitude;if(curDistance<distance){closest=current;distance=curDistance;}}return closest;}
public virtual void Main(){}
}
