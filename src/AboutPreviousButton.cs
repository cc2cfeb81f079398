/// <summary>
/// Asks an ancestor to show the previous help page on a click or on a touch ending over its text;
/// AboutText hides or shows it through the Disable and Enable messages it broadcasts.
/// </summary>
[System.Serializable]
public class AboutPreviousButton : UnityEngine.MonoBehaviour
{
	public virtual void OnMouseUp()
	{
		SendMessageUpwards("GotoPreviousPage");
	}

	public virtual void DisablePreviousButton()
	{
		guiText.enabled = false;
	}

	public virtual void EnablePreviousButton()
	{
		guiText.enabled = true;
	}

	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended)
				if (guiText && guiText.HitTest(touch.position))
					OnMouseUp();
		}
	}

	public void Main()
	{
	}
}
