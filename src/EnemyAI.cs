/*
 * Drives each enemy's rigidbody toward the player with forces applied every fixed step, blending
 * ground-following steering, cached obstacle raycasts, a panic reversal and a flocking pull toward
 * nearby enemies. Raycasts for the ground and for obstacles run only on some steps, and the
 * results are reused in between. A fire area calls SetPanicModeOn and SetPanicModeOff. A hit from
 * an object tagged "Ammo" costs a hit point, and Die reports the death to the spawner. Start must
 * run first because it finds the target, the player pivot, the spawner and the animation component
 * by name.
 */
using UnityEngine;
[System.Serializable]
public class EnemyAI : MonoBehaviour {
	Transform targetPoint;
	public float speed = 1.0f;
	
	//flocking
	public float groupingRadius = 5.0f;
	public float groupingSpeed = 1.0f;
	public float groupDensity = 0.3f;	
	public bool grouping = true;
	
	//cycle count
	int frameCounter = 0;
	/// <summary>
	/// Set in Start to a random 200–499; ApplyGroupingForce compares frameCounter against it.
	/// </summary>
	int nextGroupingFrame;
	
	/// <summary>
	/// Vector toward the centre of nearby enemies, kept between calls so the last value can be
	/// reused.
	/// </summary>
	Vector3 groupingDirection = Vector3.zero;
	
	public int hitPoints;
	public Transform shield;
	public float forwardForce = 10.0f;
	/// <summary>
	/// Sideways sign (+1 or -1) along shield.right, used both to avoid obstacles and to get
	/// unstuck.
	/// </summary>
	int avoidDirection = 1;
	int stuck;
	
	Transform lookAtTarget;
	EnemySpawnPoint spawner;
	
	bool panicMode = false;
	/// <summary>
	/// Speed saved when panic starts, so boosts never compound and the normal speed can be
	/// restored.
	/// </summary>
	float speedBeforePanic;
	TuneAnimationSpeed animationSpeed;
	
	public AudioClip[] dieAudioClips;
	
	/// <summary>
	/// The last rock counted, so further contacts with the same rock cost no more hit points.
	/// </summary>
	GameObject rockThatHitMe;
	
	//---OPTIMIZATION---
	//Avoidance cast interval
	int avoidanceInterval = 10;
	/// <summary>
	/// Counts 0 to 10 before casting, so the avoidance ray runs on every 11th call and
	/// previousAvoidDistance serves the others.
	/// </summary>
	int avoidanceCounter = 0;
	float previousAvoidDistance;
	
	//Ground check cast interval
	int groundCheckInterval = 2;
	/// <summary>
	/// Counts 0, 1, 2 and casts on the step it equals 2, so the ground check runs every third fixed
	/// step and grounded and groundNormal persist in between.
	/// </summary>
	int groundCheckCounter = 0;
	Vector3 groundNormal;
	bool grounded;	
	
	public virtual void Start () {
		//init variables
		targetPoint = GameObject.Find("EnemyTarget").transform;
        lookAtTarget = GameObject.Find("PlayerPivot").transform;
        spawner = (EnemySpawnPoint)GameObject.Find("SpawnPointPivot").GetComponent(typeof(EnemySpawnPoint));
		animationSpeed = (TuneAnimationSpeed)GetComponentInChildren(typeof(TuneAnimationSpeed));
		// Integer Random.Range(-1, 1) returns -1 or 0, so about half the enemies sidestep to the
		// left.
		if(Random.Range(-1, 1) < 0) avoidDirection = -1;
		
        //"Point" the enemy's shield towards player
		shield.Rotate(-45, 0, 0);
		
		//Set random frame count to avoid performance peaks
		nextGroupingFrame = Random.Range(200, 500);
	}
	
	public virtual void FixedUpdate () 
	{
		//If dead, skip rest of the function
		if(hitPoints <= 0) return;
		
		//Steering force is the direction in which the enemy moves
		Vector3 steeringForce = Vector3.zero;
		
		//Raycast position and result
		RaycastHit groundCheckHit = new RaycastHit();
		
		//Ground raycast with interval
		if(groundCheckCounter == groundCheckInterval) {
			groundCheckCounter = 0;
			//Cast ray straight down to locate ground
			if( Physics.Raycast(rigidbody.position, Vector3.down, out groundCheckHit, 2.0f) ) {
				groundNormal = groundCheckHit.normal;
				grounded = true;
			} else {
				grounded = false;
			}
		} else {
			groundCheckCounter++;
		}
		
		/////Decide steering force
		if(grounded) {
			//Surface normal based steering
			steeringForce = Vector3.Cross(shield.right, groundNormal);
			//Prevent steering to the direction of sky normal
			if(steeringForce.y < 0) 
				steeringForce.y = 0;
		} else {
			//Enemy is not on the ground, use direction towards target for steering
			steeringForce = targetPoint.position - rigidbody.position;
			// Flattened so that height differences don't tilt the force, then normalized so that
			// speed alone sets its size.
			steeringForce.y = 0;
			steeringForce.Normalize();
		}
		
		//Panic mode enables the enemy to retreat from the fiery oil boom
		if(panicMode) {
			// Run away from the target; speed decays by 1/200 per step, so a 4x boost falls back
			// below the saved speed after about 277 steps (ln 4 / ln(200/199)).
			steeringForce = -steeringForce;
			//Slow down gradually
			speed -= (speed/200);
			//Animate faster
			animationSpeed.animationSpeed = -2.56f;
			//After slowing down enough, turn panic mode off
			if(speed < speedBeforePanic) {
				speed = speedBeforePanic;
				panicMode = false;
				animationSpeed.animationSpeed = 2.56f;
			}
		}
		
		//Obstacle avoidance
		//Cheaper method: Optimized
		float objDistance = DistanceToObstacleOptimized(steeringForce);
		// The ray is only 4 long and a miss gives 10000, so only real hits enter; weight 1 - d/3.5
		// turns fully sideways at d = 0 and half and half at d = 1.75.
		if(objDistance < 4) {
			//Calculate new steering force
			//More objDistance, more weight in forward direction
			//Lower objDistance, molre weight in avoid direction
			float weight = 1 - (objDistance / 3.5f);	
			steeringForce = (1 - weight) * steeringForce + weight * shield.right * avoidDirection;
		}
		
		Vector3 velocity = speed * steeringForce;
		
		// Force is proportional to the gap between the desired and the current velocity, so the
		// body eases toward speed * steeringForce instead of accelerating without bound.
		Vector3 force = velocity - rigidbody.velocity;
		rigidbody.AddForce(force * forwardForce);
		
		// Save the shield's angles, aim it at the player, then put back the old x and z so that
		// only its yaw follows the player and the -45 tilt from Start stays.
		Vector3 euler = shield.localEulerAngles;
	 	shield.LookAt(lookAtTarget);
	 	shield.localEulerAngles = new Vector3(euler.x, shield.localEulerAngles.y, shield.localEulerAngles.z);
	 	shield.localEulerAngles = new Vector3(shield.localEulerAngles.x, shield.localEulerAngles.y, euler.z);
		
		//Check stuckness
		if(rigidbody.velocity.sqrMagnitude < 0.5f)
			stuck++;
		else
			stuck = 0;
		
		//Unstuck
		if(stuck > 200) {
			// More than 200 straight steps below a speed of about 0.71 (sqrMagnitude 0.5) trigger
			// a sideways impulse on the avoid side.
			rigidbody.AddForce(10.0f * shield.right 
						* avoidDirection, ForceMode.Impulse);
			stuck = 0;
		}
		
		//Apply flocking force
		if(grouping)
			ApplyGroupingForce();
	}
	
	public virtual void StopGrouping() {
		grouping = false;
	}
	
	/// <summary>
	/// The first call saves the speed and quadruples it; later calls reset to 4x the saved speed,
	/// so overlapping fire never stacks boosts or overwrites the saved value.
	/// </summary>
	public virtual void SetPanicModeOn() {
		if(panicMode == false) {
			panicMode = true;	//Indicate panic mode on
			speedBeforePanic = speed;	//Save speed to properly restore it after panic	
			speed = speed * 4;	//Speed up for a boost
			animationSpeed.animationSpeed = -2.56f; //Animate faster
		} else {
			//If panic mode was already on, apply a boost again
			speed = 4 * speedBeforePanic;
		}
	}
	
	public virtual void SetPanicModeOff() {
		//Restore normal speed and animation
		panicMode = false;
		speed = speedBeforePanic;
		animationSpeed.animationSpeed = 2.56f;
	}
	
	/// <summary>
	/// Returns the distance of the first hit in the array that isn't tagged Enemy, Ground or Tower,
	/// or 10000; FixedUpdate uses the optimized version instead.
	/// </summary>
	public virtual float DistanceToObstacle(Vector3 dir) {
		float distance = 4;		//Lookahead distance in direction dir
		
		//Raycast towards dir
		RaycastHit[] hits = Physics.RaycastAll(transform.position, dir, distance);	
		
		//Loop through hits, find the first hit that does not collide with enemies or towers
		//Lots of ray casts here, prone to be heavy
		for(int i = 0; i < hits.Length; i++) {
			if(hits[i].collider.gameObject.tag != "Enemy" && 
				 hits[i].collider.gameObject.tag != "Ground" && 
				 hits[i].collider.gameObject.tag != "Tower") {
				//Ray hit something! (shouldn't be the enemy nor the ground, but some object storing the return value)
				return hits[i].distance;
			}
		}
		//Ray didn't hit anything, return an exceedingly high value
		return 10000;
	}
	
	//Optimized case, ray interval
	public virtual float DistanceToObstacleOptimized(Vector3 dir) {
		//Avoidance ray cast count interval
		if(avoidanceCounter < avoidanceInterval) {
			avoidanceCounter++;
			return previousAvoidDistance;
		} else {
			avoidanceCounter = 0;	
			float distance = 4;		//Lookahead distance in direction dir
			previousAvoidDistance = 10000;
			RaycastHit hit = new RaycastHit();
			// A single Raycast reports only the nearest collider, so an enemy, the ground or a
			// tower in front hides any obstacle behind it and the result is 10000.
			if( Physics.Raycast(transform.position, dir, out hit, distance) ) {
				//Ray hit something! (shouldn't be the enemy nor the ground, but some object storing the return value)
				if(hit.collider.gameObject.tag != "Enemy" && 
				 hit.collider.gameObject.tag != "Ground" && 
				 hit.collider.gameObject.tag != "Tower") {
					previousAvoidDistance = hit.distance;
					return previousAvoidDistance;
				}	
			}
			//Ray didn't hit anything, return an exceedingly high value	
			return previousAvoidDistance;		
		}
	}
	
	/// <summary>
	/// While frameCounter is within nextGroupingFrame, recomputes the direction to the centroid of
	/// colliders tagged Enemy within groupingRadius; with none found it returns and applies no
	/// force.
	/// </summary>
	public virtual void ApplyGroupingForce () {
		//Cycle count used for degeneration of the enemies
        if(frameCounter <= nextGroupingFrame) {
			//Count of the enemies within groupingRadius
			int count = 0;
			Vector3 sum = Vector3.zero;
			
			//Get an array of elements within groupingRadius of the center point
	        Collider[] cols = Physics.OverlapSphere( rigidbody.position, groupingRadius );
			
			//Loop through every element and find the enemies within radius
			foreach( Collider col in cols ) {
				//Skip invalid ones and non-enemy gameobjects
	            if( !col || col.gameObject.tag != "Enemy" ) {
	                continue;
	            }
				//Sum up enemy coordinates, increment count
	            count = count + 1;
	            sum = sum + col.rigidbody.position; 
	        }
			
			//Divide by zero
			if(count == 0) return; 
			//Get the average mean of the enemy coordinates
	        sum = sum / count;
	        groupingDirection = sum - rigidbody.position;
		} else {
			// Reuses the stored direction, which was normalized on the last call, so dist becomes
			// 1 here.
			frameCounter = 0;
		}
		
		//Calculate force out of enemy density difference and grouping direction
		float dist = groupingDirection.magnitude;
		groupingDirection.Normalize();
	 	// Pulls toward the centre when farther than groupDensity and pushes away when closer; dist
	 	// 2.3 with density 0.3 and speed 1 gives a force of 2 toward the centre.
	 	rigidbody.AddForce( groupingSpeed * (dist - groupDensity) * groupingDirection );
	}

	public virtual void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject == rockThatHitMe) return;
		
		if(hit.gameObject.tag == "Ammo")
		{
			rockThatHitMe = hit.gameObject;
			// An enemy that is already dead ignores rocks, so it neither scores nor loses hit
			// points.
			if(hitPoints > 0)
			{
				RockScoreCounter rsc = (RockScoreCounter)hit.gameObject.GetComponent(typeof(RockScoreCounter));
				if(rsc) rsc.score();
				
				hitPoints--;
				if(hitPoints <= 0) Die();
			}
		}

	}
	
	/// <summary>
	/// Removes the constraints so the body can fall over, zeroes hitPoints so FixedUpdate stops
	/// steering, tells the spawner, and destroys the object after 3 seconds.
	/// </summary>
	public virtual void Die()
	{
		audio.PlayOneShot(dieAudioClips[Random.Range(0, dieAudioClips.Length)]);
		rigidbody.constraints = RigidbodyConstraints.None;
		hitPoints = 0;
		animationSpeed.animationSpeed = 0.1f;
		spawner.DecreaseEnemyCount();
		Destroy(gameObject, 3);
	}

	public virtual bool IsAlive() { //needed for firebomb logic
		return hitPoints > 0;
	}	
}
