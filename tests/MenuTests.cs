// Level 0 jobs, played through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Each case starts the game a different way: by the button, by a touch at a screen point, or
    /// by clicking the door itself.
    /// </summary>
    [Theory]
    [InlineData("click StartButton")]
    [InlineData("touch 400 240")]
    [InlineData("click Door")]
    public void StartingTheGameLoadsLevelOneAfterTheDoorAnimation(string start)
    {
        // After 2.5 seconds the door animation has played but the level load is still pending; one
        // more second, 3.5 in all, passes the load.
        Run(start, "wait 2.5");
        Assert.Contains("animation: TowerDoorOpen on tower_bottom", log);
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("level loaded: 1", log);
    }

    [Fact]
    public void SoundSwitchedOffStaysOffInTheNextRun()
    {
        Run("click SoundButton");
        // The default of -1 tells a missing key apart from a stored volume of 0.
        Assert.Equal(0, PlayerPrefs.GetFloat("Volume", -1));
        // Restarting on the same prefs file acts as the next run of the game, and the saved volume
        // is read back on start.
        Program.Start(PlayerPrefs.path);
        Run("wait 0.1");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Script<GUITexture>("SoundButton").texture.name);
        // Clicking again toggles back, so the stored volume goes from 0 to 1.
        Run("click SoundButton");
        Assert.Equal(1, PlayerPrefs.GetFloat("Volume", -1));
    }

    [Theory]
    [InlineData("click QuitButton")]
    [InlineData("press Escape")]
    public void QuitsFromTheMenu(string command)
    {
        Run(command);
        Assert.True(Engine.QuitRequested);
        Assert.Contains("quit", log);
    }

    [Fact]
    public void HelpScreenPagesForwardBackAndCloses()
    {
        Run("click HelpButton");
        // The help screen is an instantiated copy, so it is found under its clone name.
        var text = Script<GUIText>("AboutScreen(Clone)");
        Assert.StartsWith("Survive the night", text.text);
        Run("click Next");
        Assert.StartsWith("Swipe controls", text.text);
        Run("click Previous");
        Assert.StartsWith("Survive the night", text.text);
        Run("click Back");
        Assert.Null(GameObject.Find("AboutScreen(Clone)"));
    }

    [Fact]
    public void StudioLinkOpensTheUrl()
    {
        Run("click StudioLink");
        Assert.Contains("url opened: http://studio.example", log);
    }

    [Fact]
    public void SavedHighScoreIsShown()
    {
        PlayerPrefs.SetInt("Highscore", 42);
        Program.Start(PlayerPrefs.path);
        Run("wait 0.1");
        Assert.Contains("text HighScore: 42", log);
    }

    [Fact]
    public void KongregateUserInfoIsKept()
    {
        Run("send DoorHinge OnKongregateAPILoaded 12|bob|token");
        var door = Script<Door>("DoorHinge");
        Assert.True(door.isKongregate);
        Assert.Equal((12, "bob", "token"), (door.userId, door.username, door.gameAuthToken));
    }

    [Fact]
    public void DialogIsShownAndClosed()
    {
        // The constructor's start has already shown the dialog, so its text is in the log before
        // any command.
        Assert.Contains("text DialogText: Tap the door to enter the tower.", log);
        Run("click CloseButton");
        Assert.Null(GameObject.Find("Dialog"));
    }

    [Fact]
    public void HelpScreenHidesPreviousOnTheFirstPageAndNextOnTheLast()
    {
        Run("click HelpButton", "click Previous");
        // A click on a hidden control is logged as an error instead of failing the run.
        Assert.Contains("error: 'Previous' is hidden", log);
        Run("click Next", "click Next");
        Assert.Contains("error: 'Next' is hidden", log);
        Run("press Space");
        Assert.Null(GameObject.Find("AboutScreen(Clone)"));
    }

    [Fact]
    public void KongregateStringThatDoesNotParseKeepsTheGuest()
    {
        // Without the separators the message cannot be split into id, name and token; the
        // exception is logged, and the guest name stays.
        Run("send DoorHinge OnKongregateAPILoaded bob");
        Assert.Contains(log, l => l.StartsWith("FormatException"));
        Assert.Equal("Guest", Script<Door>("DoorHinge").username);
    }

    [Fact]
    public void LowerScoreKeepsTheSavedHighScore()
    {
        PlayerPrefs.SetInt("Highscore", 5);
        Program.Start(PlayerPrefs.path);
        StartGame();
        // Clearing the log ensures that the high score assertion below only sees text written
        // after the game over, not the one shown at startup.
        log.Clear();
        Run("send Tower GameOver", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        // A score below 5 leaves the stored value unchanged.
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore", 0));
        Assert.Contains("text HighScore: 5", log);
    }
}
