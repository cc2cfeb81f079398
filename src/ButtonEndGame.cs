/// <summary>
/// Ends a game from a click or a touch ending on its texture. If both objects are found, it passes
/// the Player component's score on PlayerPivot to the ScoreCounter object's addScore. It then loads
/// scene 0 with timeScale reset to 1.
/// </summary>
[System.Serializable]
public class ButtonEndGame : UnityEngine.MonoBehaviour
{
	public virtual void OnMouseDown()
	{
		var scoreCounter = UnityEngine.GameObject.Find("ScoreCounter");
		var player = UnityEngine.GameObject.Find("PlayerPivot");

		// If either object is missing, the score is dropped but the scene still loads.
		if (scoreCounter && player)
		{
			var scoreCounterScript = (ScoreCounter) scoreCounter.gameObject.GetComponent(typeof(ScoreCounter));
			var playerPivotScript = (Player) player.gameObject.GetComponent(typeof(Player));

			if (scoreCounterScript && playerPivotScript)
				scoreCounterScript.addScore(playerPivotScript.score);
		}

		// Go to NewGame
		UnityEngine.Application.LoadLevel(0);

		// Refresh scene (fix unpause)
		UnityEngine.Time.timeScale = 1;
		UnityEngine.Application.LoadLevel(0);
	}

	public void Update()
	{
		var touches = UnityEngine.Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			var touch = touches[i];
			if (touch.phase == UnityEngine.TouchPhase.Ended && guiTexture.HitTest(touch.position))
				OnMouseDown();
		}
	}

	public void Main()
	{
	}
}
