/// <summary>
/// Pages through the help text. Start pushes the two page strings into a list, and the current
/// index picks which one the GUIText shows. Each page change rebroadcasts the button states to the
/// child buttons. Asking for the next page while on the last one closes the screen instead.
/// </summary>
[System.Serializable]
public class AboutText : UnityEngine.MonoBehaviour
{
	private string firstPage;
	private string secondPage;

	/// <summary>
	/// Starts at 0, the first page, and stays within 0..pages.length-1 because both Goto methods
	/// check the bound before moving.
	/// </summary>
	private int currentPageIndex;
	private UnityScript.Lang.Array pages;

	public AboutText()
	{
		firstPage = "Survive the night alone in the tower!\n\n" + "You've managed to escape from\n" + "the evil monsters of the night but\n" + "now you are locked in a tower.\n" + "They are coming to get you.\n" + "Can you fight them off before it's too late?\n\n" + "Throw those rocks at the monster and\n" + "keep aware of your surroundings.";
		secondPage = "Swipe controls:\n\n" + "Left/Right - Move left and right\n" + "Up - Throw a boulder to kill enemies\n" + "2 fingers up - Throw a fire bomb to delay them\n";
		pages = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		pages.Push(firstPage);
		pages.Push(secondPage);

		UpdateText();
		// Start sets the buttons for page 0 directly; with the two pushed pages this matches what
		// UpdateButtonStates would broadcast.
		BroadcastMessage("EnableNextButton");
		BroadcastMessage("DisablePreviousButton");
	}

	public void Update()
	{
		// DEBUG keys
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Space))
			GotoNextPage();
	}

	public virtual void GotoNextPage()
	{
		// With two pages, a next request on index 1 sends CloseAboutScreen and leaves the index
		// unchanged.
		if (currentPageIndex == pages.length - 1)
		{
			SendMessageUpwards("CloseAboutScreen");
			return;
		}

		currentPageIndex++;
		UpdateText();
		UpdateButtonStates();
	}

	public virtual void GotoPreviousPage()
	{
		if (currentPageIndex == 0)
			return;

		currentPageIndex--;
		UpdateText();
		UpdateButtonStates();
	}

	public virtual void UpdateText()
	{
		guiText.text = (string) pages[currentPageIndex];
	}

	public virtual void UpdateButtonStates()
	{
		if (currentPageIndex == 0)
			BroadcastMessage("DisablePreviousButton");
		else
			BroadcastMessage("EnablePreviousButton");

		if (currentPageIndex < pages.length - 1)
			BroadcastMessage("EnableNextButton");
		else
			BroadcastMessage("DisableNextButton");
	}

	public void Main()
	{
	}
}
