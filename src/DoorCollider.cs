/// <summary>
/// A click plays the tower and camera animations and sends StartGame to a Door on this object or
/// above.
/// </summary>
[System.Serializable]
public class DoorCollider : UnityEngine.MonoBehaviour
{
	public virtual void OnMouseDown()
	{
		UnityEngine.GameObject.Find("tower_bottom").animation.Play();
		UnityEngine.GameObject.Find("Main Camera").animation.Play();
		SendMessageUpwards("StartGame");
	}

	public void Main()
	{
	}
}
