/// <summary>
/// Closes the help screen on a click or on a touch ending over its text, by sending
/// CloseAboutScreen upwards.
/// </summary>
[System.Serializable]
public class AboutBackButton : UnityEngine.MonoBehaviour
{
	public virtual void OnMouseUp()
	{
		SendMessageUpwards("CloseAboutScreen");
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
