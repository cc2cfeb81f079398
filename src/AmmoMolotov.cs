/// <summary>
/// A thrown fire bomb explodes when it hits an Enemy- or Ground-tagged object, or after four
/// seconds, whichever comes first. It spawns burnEffect and destroys itself.
/// </summary>
[System.Serializable]
public class AmmoMolotov : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject burnEffect;

	public virtual void Start()
	{
		Invoke("Explode", 4);
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision hit)
	{
		if (hit.gameObject.tag == "Enemy" || hit.gameObject.tag == "Ground")
			Explode();
	}

	public virtual void Explode()
	{
		StartBurnEffect();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void StartBurnEffect()
	{
		var hit = default(UnityEngine.RaycastHit);
		// The effect is rotated to match the surface normal found straight below the bomb; if
		// nothing lies below, no effect spawns.
		if (!UnityEngine.Physics.Raycast(gameObject.transform.position, -UnityEngine.Vector3.up, out hit))
			return;

		UnityEngine.Vector3 hitPoint = hit.point + UnityEngine.Vector3.forward;
		UnityEngine.Object.Instantiate(burnEffect, hitPoint, UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.forward, hit.normal));
	}

	public void Main()
	{
	}
}
