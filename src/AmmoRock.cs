/// <summary>
/// A thrown boulder spawns an impact effect on fast ground hits and on every enemy hit, and later
/// removes itself. Thrown schedules destruction after seven seconds and, from five seconds on, as
/// soon as the rock slows down.
/// </summary>
[System.Serializable]
public class AmmoRock : UnityEngine.MonoBehaviour
{
	private const float MinSpeedForGroundHitEffect = 4f;
	/// <summary>
	/// Squared threshold: 9 corresponds to a speed of 3, compared against velocity.sqrMagnitude to
	/// avoid a square root.
	/// </summary>
	private const float SlowDestroyMinSqrSpeed = 9f;
	private const float DestroyTime = 7f;
	private const float DestroyWaitTime = 5f;

	public UnityEngine.GameObject groundHitEffect;
	public UnityEngine.GameObject enemyHitEffect;

	/// <summary>
	/// Stays 0 until EnableSlowRockDestroy runs, so Update cannot destroy the rock earlier, because
	/// a squared speed is never below zero.
	/// </summary>
	private float sqrDestroyVelocity;

	public void Update()
	{
		if (rigidbody.velocity.sqrMagnitude < sqrDestroyVelocity)
			UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision collisionInfo)
	{
		var objectTag = collisionInfo.gameObject.tag;
		var normal = default(UnityEngine.Vector3);
		if (objectTag == "Ground")
		{
			if (collisionInfo.relativeVelocity.magnitude <= MinSpeedForGroundHitEffect)
				return;

			normal = collisionInfo.contacts[0].normal;
			UnityEngine.Object.Instantiate(groundHitEffect, gameObject.transform.position, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, normal));
		}
		else if (objectTag == "Enemy")
		{
			normal = collisionInfo.contacts[0].normal;
			UnityEngine.Object.Instantiate(enemyHitEffect, collisionInfo.contacts[0].point, UnityEngine.Quaternion.identity);
		}
	}

	public virtual void EnableSlowRockDestroy()
	{
		sqrDestroyVelocity = SlowDestroyMinSqrSpeed;
	}

	public virtual void Thrown()
	{
		UnityEngine.Object.Destroy(gameObject, DestroyTime);
		Invoke("EnableSlowRockDestroy", DestroyWaitTime);
	}

	public void Main()
	{
	}
}
