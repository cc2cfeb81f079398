/// <summary>
/// Tracks how many fire bombs the player holds, capped at maxAmmo, and copies the count into the
/// GUIText of the object named MolotovCountText after every change. GetAmmo hands out the ammoType
/// prefab while stock remains and returns null when the clip is empty.
/// </summary>
[System.Serializable]
public class AmmoClipMolotov : UnityEngine.MonoBehaviour
{
	public int ammoCount;
	public int maxAmmo;
	public UnityEngine.GameObject ammoType;

	public AmmoClipMolotov()
	{
		ammoCount = 3;
		maxAmmo = 3;
	}

	public virtual UnityEngine.GameObject GetAmmo()
	{
		// An empty clip returns null without touching the counter, so callers must check the
		// result before spawning.
		if (ammoCount <= 0)
			return null;

		ammoCount -= 1;

		var guiTextComponent = (UnityEngine.GUIText) UnityEngine.GameObject.Find("MolotovCountText").GetComponent(typeof(UnityEngine.GUIText));
		guiTextComponent.text = ammoCount.ToString();

		return ammoType;
	}

	public virtual void AddAmmo()
	{
		ammoCount += 1;

		if (ammoCount > maxAmmo)
			ammoCount = maxAmmo;

		var guiTextComponent = (UnityEngine.GUIText) UnityEngine.GameObject.Find("MolotovCountText").GetComponent(typeof(UnityEngine.GUIText));
		guiTextComponent.text = ammoCount.ToString();
	}

	public virtual void MaxAmmo()
	{
		ammoCount = maxAmmo;

		var guiTextComponent = (UnityEngine.GUIText) UnityEngine.GameObject.Find("MolotovCountText").GetComponent(typeof(UnityEngine.GUIText));
		guiTextComponent.text = ammoCount.ToString();
	}

	public virtual void Main()
	{
	}
}
