/// <summary>
/// Destroys the whole help screen object when a child sends CloseAboutScreen.
/// </summary>
[System.Serializable]
public class AboutScreen : UnityEngine.MonoBehaviour
{
	public virtual void CloseAboutScreen()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public void Main()
	{
	}
}
