/// <summary>
/// Pauses or resumes the game from a click, a touch ending on its texture, or an outside call such
/// as AndroidBackButton. Time.timeScale decides the direction. Above 0 it pauses: it swaps in the
/// play icon, makes the texture opaque and plays the buttonArray panel's ShowButton animation.
/// Otherwise it restores timeScale 1, the pause icon and 0.3 alpha, and plays the animation in
/// reverse.
/// </summary>
[System.Serializable]
public class ButtonArray : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject buttonArray;
	public UnityEngine.Texture2D playIcon;
	public UnityEngine.Texture2D pauseIcon;

	public virtual void Start()
	{
		var guiTextureComponent = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));
		guiTextureComponent.texture = pauseIcon;
	}

	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended && guiTexture.HitTest(touch.position))
				PauseToggle();
		}
	}

	public virtual void OnMouseDown()
	{
		PauseToggle();
	}

	public virtual void PauseToggle()
	{
		var guiTextureComponent = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));

		if (UnityEngine.Time.timeScale > 0)
		{
			// pause game
			Invoke("PauseGame", 0.5f);

			// switch pause icon with play icon
			guiTextureComponent.texture = playIcon;

			// full interface transparency
			float alphaCh = 1;
			var tempColor = guiTextureComponent.color;
			tempColor.a = alphaCh;
			guiTextureComponent.color = tempColor;

			// play animation
			buttonArray.animation["ShowButton"].speed = 2;
			buttonArray.animation["ShowButton"].wrapMode = UnityEngine.WrapMode.ClampForever;
			buttonArray.animation.Play("ShowButton");
		}
		else
		{
			// run game
			UnityEngine.Time.timeScale = 1;

			// switch play icon with pause icon
			guiTextureComponent.texture = pauseIcon;

			// semi-transparent interface
			float alphaCh = 0.3f;
			var tempColor = guiTextureComponent.color;
			tempColor.a = alphaCh;
			guiTextureComponent.color = tempColor;

			// play animation
			buttonArray.animation["ShowButton"].speed = -2;
			// Once ends the reversed clip after a single pass instead of holding it, as
			// ClampForever does when pausing.
			buttonArray.animation["ShowButton"].wrapMode = UnityEngine.WrapMode.Once;
			buttonArray.animation.Play("ShowButton");
		}
	}

	public virtual void PauseGame()
	{
		UnityEngine.Time.timeScale = 0;
	}

	public void Main()
	{
	}
}
