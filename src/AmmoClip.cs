/// <summary>
/// Supplies the same ammoType prefab on every request, with no count or limit.
/// </summary>
[System.Serializable]
public class AmmoClip : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject ammoType;

	public virtual UnityEngine.GameObject GetAmmo()
	{
		return ammoType;
	}

	public void Main()
	{
	}
}
