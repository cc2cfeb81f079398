/// <summary>
/// Starts a game from a click, a touch ending on its texture, or a touch whose camera ray first
/// hits an object named Door. It plays the tower_bottom and Main Camera animations and calls
/// StartGame on the Door script of DoorHinge, which hides the UI and loads scene 1 three seconds
/// later.
/// </summary>
[System.Serializable]
public class ButtonStartGame : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		// ClampForever holds the UIButtons panel on the last frame of ShowButton after it plays,
		// until Door.StartGame switches the mode to Once.
		UnityEngine.GameObject.Find("UIButtons").animation["ShowButton"].wrapMode = UnityEngine.WrapMode.ClampForever;
	}

	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended)
			{
				if (guiTexture.HitTest(touch.position))
				{
					StartGame();
				}
				else
				{
					var hit = default(UnityEngine.RaycastHit);
					var ray = UnityEngine.Camera.main.ScreenPointToRay(touch.position);

					if (UnityEngine.Physics.Raycast(ray, out hit) && hit.transform.name == "Door")
						StartGame();
				}
			}
		}
	}

	public virtual void StartGame()
	{
		UnityEngine.GameObject.Find("tower_bottom").animation.Play();
		UnityEngine.GameObject.Find("Main Camera").animation.Play();

		var doorScript = (Door) UnityEngine.GameObject.Find("DoorHinge").GetComponent(typeof(Door));
		doorScript.StartGame();
	}

	public virtual void OnMouseDown()
	{
		UnityEngine.GameObject.Find("tower_bottom").animation.Play();
		UnityEngine.GameObject.Find("Main Camera").animation.Play();

		var script = (Door) UnityEngine.GameObject.Find("DoorHinge").GetComponent(typeof(Door));
		script.StartGame();
	}

	public void Main()
	{
	}
}
