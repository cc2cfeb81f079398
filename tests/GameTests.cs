// Level 1 jobs, played through the host's commands from the menu's start button.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game with Run's text commands (hold, release, press, wait, swipe, click),
/// then checks scene objects or the log lines that the stub engine writes for sounds, texts and
/// animations.
/// </summary>
public class GameTests : InGame
{
    [Fact]
    public void PlayerTurnsWithArrowKeysAndSwipes()
    {
        var pivot = player.transform;
        Run("hold RightArrow", "wait 1", "release RightArrow");
        var turned = pivot.eulerAngles.y;
        // One second of RightArrow must turn the pivot by 5 to 90 degrees. The swipe then drags
        // 200 pixels to the right at y 200, and NotEqual with precision 0 requires the yaw to
        // differ once both values are rounded to whole degrees.
        Assert.InRange(turned, 5, 90);
        Run("swipe 300 200 500 200", "wait 0.5");
        Assert.NotEqual(turned, pivot.eulerAngles.y, 0);
    }

    [Theory]
    [InlineData("hold Space|wait 0.5|release Space")]
    [InlineData("swipe 400 100 400 400")]
    public void RockIsChargedAndThrown(string commands)
    {
        Run(commands.Split('|'));
        // Both inputs must give the same throw, whether Space is held for 0.5 s or the swipe moves
        // 300 pixels up from y 100 to 400. The result is a clone that is no longer kinematic, with
        // an x velocity of 4.5 to 6.5, and the clip named prepare played from PlayerPivot.
        var rock = GameObject.Find("Rock(Clone)").rigidbody;
        Assert.False(rock.isKinematic);
        Assert.InRange(rock.velocity.x, 4.5f, 6.5f);
        Assert.Contains("sound: prepare from PlayerPivot", log);
    }

    [Theory]
    [InlineData("press C")]
    [InlineData("swipe 400 100 400 400 2")]
    public void FireBombCountsDownAndPanicsEnemies(string command)
    {
        var enemy = Spawn(0, 8, 0.5f, 0).GetComponent<EnemyAI>();
        Run(command, "wait 1.6");
        // One bomb spent leaves the counter at 2, and no rock clone may remain in the scene
        // afterwards.
        Assert.Equal("2", Script<GUIText>("MolotovCountText").text);
        Assert.NotNull(GameObject.Find("FireArea(Clone)"));
        Assert.True(enemy.speed > 1.5f);
        Assert.Null(GameObject.Find("Rock(Clone)"));
    }

    [Fact]
    public void SecondFingerAloneTakesAnotherFireBomb()
    {
        Run("swipe 400 100 400 400 2", "wait 1.6");
        // Only finger 1 is on the screen this time, so no rock is taken first.
        foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
        {
            // Each phase is fed for exactly one frame, moving 150 pixels up with a frame-long
            // delta time, so the game sees one complete upward flick by finger 1.
            Input.touches = new[] { new Touch { fingerId = 1, phase = phase, deltaPosition = new Vector2(0, 150), deltaTime = Engine.FrameTime } };
            Engine.Frame();
        }
        Assert.Equal("1", Script<GUIText>("MolotovCountText").text);
    }

    [Fact]
    public void WaveIsClearedPausesAndSpaceStartsTheNext()
    {
        Run("press C", "wait 30");
        Assert.Contains("text WaveCompleted: Wave 1 cleared!", log);
        Assert.True(GameObject.Find("Camera2").active);
        // The counter reads 3 after the wave even though press C spent a bomb. Five seconds later
        // Enemies must be 0 until Space starts the next wave and empties the banner.
        Assert.Equal("3", Script<GUIText>("MolotovCountText").text);
        Run("wait 5");
        Assert.Equal(0, Enemies);
        Run("press Space");
        Assert.Equal("", Script<GUIText>("WaveCompleted").text);
        Assert.True(Enemies > 0);
    }

    [Fact]
    public void WaveIsNotClearedWhileItStillSpawns()
    {
        // Every enemy is gone at each check, but the tutorial wave still spawns its ten for 7 s.
        for (int i = 0; i < 16; i++)
        {
            // Sixteen rounds of 0.5 s span 8 s, past the whole spawning time, and every enemy is
            // destroyed before each wait.
            foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) UnityEngine.Object.Destroy(enemy);
            Run("wait 0.5");
        }
        Assert.DoesNotContain("text WaveCompleted: Wave 1 cleared!", log);
    }

    [Fact]
    public void EnemiesSteerToTheTower()
    {
        var enemy = Spawn(1, 20, 0.5f, 5).transform;
        Run("wait 3");
        Assert.True(enemy.position.magnitude < 17);
    }

    [Fact]
    public void RockHitKillsAnEnemyAndScores()
    {
        var enemy = HitAnEnemy();
        Assert.False(enemy.IsAlive());
        Assert.Equal(1, player.score);
        Assert.Contains("text ScoreText: 1", log);
        Run("wait 3");
        // Assert.False uses the stub Object's bool conversion, which turns false once the object
        // is destroyed, so this checks that the dead enemy was removed within 3 s.
        Assert.False(enemy);
    }

    [Fact]
    public void TowerFallsSliceBySliceThenGameOverSavesTheHighScore()
    {
        HitAnEnemy();
        for (int i = 3; i >= 0; i--)
        {
            Spawn(0, 3.6f, 0.5f, 0);
            Run("wait 2.5");
            // Expected slices per round: i = 3 gives 2, i = 2 gives 1, i = 1 gives 0 and i = 0
            // stays at 0, after which the player must be dead.
            Assert.Equal(i == 0 ? 0 : i - 1, Slices);
        }
        Assert.False(player.isAlive);
        Run("wait 10");
        Assert.Equal(0, Application.loadedLevel);
        // Ten seconds later the menu scene is loaded, and the single kill from HitAnEnemy is
        // stored and shown as the high score.
        Assert.Equal(1, PlayerPrefs.GetInt("Highscore", 0));
        Assert.Contains("text HighScore: 1", log);
    }

    [Fact]
    public void SnakeEatsAnEnemyAndCrawlsIntoTheTower()
    {
        var snake = Spawn(3, 15, 0, 3);
        Spawn(0, 10, 0.5f, 0);
        Run("wait 4.5");
        Assert.Equal(6, snake.transform.childCount);
        Run("wait 4");
        Assert.False(snake);
        Assert.Equal(2, Slices);
    }

    [Fact]
    public void EnemyNearTheTowerPanicsThePlayer()
    {
        Spawn(0, 8, 0.5f, 0);
        Run("wait 0.2");
        Assert.True(player.isPanicked);
        // Precision 3 compares the x offset of CameraTarget with 5 to three decimal places.
        Assert.Equal(5, GameObject.Find("CameraTarget").transform.localPosition.x, 3);
    }

    [Theory]
    [InlineData("click PauseButton")]
    [InlineData("press Escape")]
    public void PausesAndResumes(string toggle)
    {
        Run(toggle, "wait 1");
        Assert.Equal(0, Time.timeScale);
        var paused = Time.time;
        Run("wait 1");
        Assert.Equal(paused, Time.time);
        Run(toggle);
        Assert.Equal(1, Time.timeScale);
        // The stub Animation logs (backwards) when a clip plays with negative speed, so resuming
        // must play ShowButton in reverse.
        Assert.Contains("animation: ShowButton on ButtonPanel (backwards)", log);
    }

    [Fact]
    public void EndGameButtonReturnsToTheMenu()
    {
        Run("click EndGameButton");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("StartButton"));
    }

    [Fact]
    public void KillingFloorKillsAnEnemyFallingOnIt()
    {
        var enemy = Spawn(0, 0, 2.1f, -20).GetComponent<EnemyAI>();
        Run("wait 1");
        Assert.False(enemy.IsAlive());
    }

    [Fact]
    public void AmbientAndRandomSoundsPlay()
    {
        Run("wait 15");
        Assert.Contains(log, l => l.StartsWith("sound: ") && l.EndsWith("(looping) from Ambience"));
        // Log lines follow the stub AudioSource format: sound, the clip name, (looping) for a
        // looping Play, then from and the source object's name.
        Assert.Contains(log, l => l == "sound: howl from Ambience" || l == "sound: owl from Ambience");
        Assert.Contains(log, l => l.StartsWith("sound: crow") && l.EndsWith("from Crows"));
    }

    [Fact]
    public void SceneHelpersSetUpTheLevel()
    {
        Assert.Equal(38, Script<GUIText>("WaveCompleted").fontSize);
        Assert.Equal(0.1f, GameObject.Find("PauseButton").transform.localScale.y, 4);
        // Positions are compared as printed text, so float differences below the printed precision
        // do not fail the check.
        Assert.Equal(new Vector3(0.1f, 0.95f, 0).ToString(), GameObject.Find("ScoreText").transform.position.ToString());
        Assert.Equal(0.4f, RenderSettings.ambientLight.r);
        var torch = GameObject.Find("Torch").transform.position;
        Run("wait 0.5");
        Assert.NotEqual(torch, GameObject.Find("Torch").transform.position);
        Assert.InRange((GameObject.Find("Torch").transform.position - new Vector3(1, 11, 1)).magnitude, 0, 0.05f);
        var enemy = Spawn(0, 20, 0.5f, 0);
        Run("wait 0.1");
        Assert.Equal(2.56f, enemy.GetComponentInChildren(typeof(Animation)).animation["ArmatureAction"].speed);
        Run("hold Space", "wait 1", "release Space", "wait 1.5");
        Assert.NotNull(GameObject.Find("GroundHitEffect(Clone)"));
        Run("wait 1");
        Assert.Null(GameObject.Find("GroundHitEffect(Clone)"));
    }

    [Fact]
    public void FireBombCounterStopsAtZero()
    {
        Run(Enumerable.Repeat(new[] { "press C", "wait 0.5" }, 4).SelectMany(c => c).ToArray());
        Assert.Equal("0", Script<GUIText>("MolotovCountText").text);
        // Four presses with three bombs: the counter stops at 0, and the fourth press plays no
        // prepare sound.
        Assert.Equal(3, log.Count(l => l == "sound: prepare from PlayerPivot"));
    }

    [Fact]
    public void DeadEnemyInTheTowerCostsNoSlice()
    {
        Spawn(0, 3, 0.5f, 0).GetComponent<EnemyAI>().hitPoints = 0;
        Run("wait 2.5");
        // An enemy with 0 hit points that reaches the tower leaves all 3 slices standing.
        Assert.Equal(3, Slices);
    }

    [Fact]
    public void BossSectionSpawnsTheSnake()
    {
        var boss = new float[] { 1, 0, 30, 1, 0.1f, 0, 0, 0, 1 };
        Assert.Equal("TowerSnake", Script<EnemySpawnPoint>("SpawnPointPivot").RandomizeEnemyType(boss).name);
    }
}
