/// <summary>
/// Quits the application on a click or a touch ending over its texture; in the editor
/// Application.Quit does nothing.
/// </summary>
[System.Serializable]
public class ButtonQuit : UnityEngine.MonoBehaviour
{
	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended && guiTexture.HitTest(touch.position))
				UnityEngine.Application.Quit();
		}
	}

	public virtual void OnMouseDown()
	{
		UnityEngine.Application.Quit();
	}

	public void Main()
	{
	}
}
