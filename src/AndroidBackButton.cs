/// <summary>
/// Escape, which Unity raises for the Android back button, quits in scene 0 and elsewhere toggles
/// pause through a ButtonArray on this object or a child.
/// </summary>
[System.Serializable]
public class AndroidBackButton : UnityEngine.MonoBehaviour
{
	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			if (UnityEngine.Application.loadedLevel == 0)
				UnityEngine.Application.Quit();
			else
			{
				var buttonArray = (ButtonArray) GetComponentInChildren(typeof(ButtonArray));
				if (buttonArray)
					buttonArray.PauseToggle();
			}
		}
	}

	public void Main()
	{
	}
}
