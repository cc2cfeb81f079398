/*
 * Starts the scene change for a new game and holds the player's identity. StartGame plays the
 * UIButtons ShowButton animation backwards and loads scene 1 after three seconds.
 * OnKongregateAPILoaded replaces the Guest defaults with the id, name and token from a
 * pipe-separated string.
 */
using System;

[Serializable]
public class Door : UnityEngine.MonoBehaviour
{
	public bool isKongregate;
	public int userId;
	public string username;
	public string gameAuthToken;

	public Door()
	{
		username = "Guest";
		gameAuthToken = string.Empty;
	}

	public virtual void StartGame()
	{
		Invoke("DelayedStart", 3);

		UnityEngine.GameObject.Find("UIButtons").animation["ShowButton"].speed = -2;
		UnityEngine.GameObject.Find("UIButtons").animation["ShowButton"].wrapMode = UnityEngine.WrapMode.Once;
		UnityEngine.GameObject.Find("UIButtons").animation.Play("ShowButton");
	}

	public virtual void DelayedStart()
	{
		UnityEngine.Application.LoadLevel(1);
	}

	public virtual void OnKongregateAPILoaded(object userInfoString)
	{
		isKongregate = true;

		var userInfo = userInfoString.ToString().Split(new char[] {'|'});
		// Expects at least three fields; with fewer, the indexing throws.
		userId = UnityScript.Lang.UnityBuiltins.parseInt(userInfo[0]);
		username = userInfo[1];
		gameAuthToken = userInfo[2];
	}

	public void Main()
	{
	}
}
