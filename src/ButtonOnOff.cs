/// <summary>
/// Switches all game audio between full volume and silence from a click or a touch ending on its
/// texture. It keeps the on/off icon matched and stores the volume in PlayerPrefs under Volume.
/// Start restores that stored value, defaulting to 1, so the choice carries across scenes and runs.
/// </summary>
[System.Serializable]
public class ButtonOnOff : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D buttonOnIcon;
	public UnityEngine.Texture2D buttonOffIcon;

	public virtual void Start()
	{
		UnityEngine.AudioListener.volume = UnityEngine.PlayerPrefs.GetFloat("Volume", 1);
		var guiTextureComponent = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));

		// Any stored volume above 0 shows the on icon; a toggle from that state sets 0, and from 0
		// sets exactly 1, so only these two values get written.
		if (UnityEngine.AudioListener.volume > 0)
			guiTextureComponent.texture = buttonOnIcon;
		else
			guiTextureComponent.texture = buttonOffIcon;
	}

	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended && guiTexture.HitTest(touch.position))
			{
				var guiTextureComponent = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));
				if (UnityEngine.AudioListener.volume > 0)
				{
					UnityEngine.AudioListener.volume = 0;
					guiTextureComponent.texture = buttonOffIcon;
				}
				else
				{
					UnityEngine.AudioListener.volume = 1;
					guiTextureComponent.texture = buttonOnIcon;
				}

				UnityEngine.PlayerPrefs.SetFloat("Volume", UnityEngine.AudioListener.volume);
			}
		}
	}

	public virtual void OnMouseDown()
	{
		var guiTextureComponent = (UnityEngine.GUITexture) GetComponent(typeof(UnityEngine.GUITexture));
		if (UnityEngine.AudioListener.volume > 0)
		{
			UnityEngine.AudioListener.volume = 0;
			guiTextureComponent.texture = buttonOffIcon;
		}
		else
		{
			UnityEngine.AudioListener.volume = 1;
			guiTextureComponent.texture = buttonOnIcon;
		}

		UnityEngine.PlayerPrefs.SetFloat("Volume", UnityEngine.AudioListener.volume);
	}

	public void Main()
	{
	}
}
