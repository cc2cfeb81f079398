// Plays the levels through the host, as the program does: the same start, the same commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        UnityEngine.Random.InitState(7);
        Engine.Logged = log.Add;
        Program.Start(prefs);
    }

    public void Dispose() => File.Delete(prefs);

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    protected static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    protected bool Logged(string line) => log.Contains(line);

    /// <summary>Starts the game from the menu and waits until level 1 has run its first frames.</summary>
    protected void StartGame() => Run("click StartButton", "wait 3.2");

    protected static int Enemies => GameObject.FindGameObjectsWithTag("Enemy").Length;
}

/// <summary>Plays level 1, reached from the menu's start button.</summary>
public abstract class InGame : Play
{
    protected readonly Player player;

    protected InGame()
    {
        StartGame();
        player = Script<Player>("PlayerPivot");
    }

    /// <summary>Places an enemy of the spawner's type index where the spawner would, at the given point.</summary>
    protected static GameObject Spawn(int type, float x, float y, float z) =>
        (GameObject)UnityEngine.Object.Instantiate(Script<EnemySpawnPoint>("SpawnPointPivot").enemyTypes[type], new Vector3(x, y, z), Quaternion.identity);

    protected static int Slices => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "TowerSlice");

    /// <summary>A fully charged rock lands about 8 units ahead and rolls on, into an enemy placed at 12.</summary>
    protected EnemyAI HitAnEnemy()
    {
        var enemy = Spawn(0, 12, 0.5f, 0).GetComponent<EnemyAI>();
        Run("hold Space", "wait 1", "release Space", "wait 2");
        return enemy;
    }
}
