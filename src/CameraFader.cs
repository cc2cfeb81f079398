/// <summary>
/// Spawns the curtain prefab five units left of this object, unrotated, when FadeToBlack is called.
/// </summary>
[System.Serializable]
public class CameraFader : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject curtain;

	public virtual void FadeToBlack()
	{
		UnityEngine.Object.Instantiate(curtain, transform.position - 5 * UnityEngine.Vector3.right, UnityEngine.Quaternion.identity);
	}

	public void Main()
	{
	}
}
