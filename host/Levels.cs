// The two levels built in code, as the scenes would hold them: the scripts under the names and tags
// they look up, with their public fields set. Art and sound are blank placeholders.
using UnityEngine;

/// <summary>
/// Objects passed to Engine.Prefab leave the scene and serve only as templates held in script
/// fields, so each template built here ends in a Prefab call.
/// </summary>
public static class Levels
{
    /// <summary>Level 0: the tower door, the menu buttons, the help screen, the high score and a dialog.</summary>
    public static void Menu()
    {
        // The MainCamera tag is the one Unity uses to find the main camera.
        var camera = Obj("Main Camera", 0, 1, -10, tag: "MainCamera");
        camera.AddComponent<Camera>();
        Animated(camera, "CameraMove", 3);
        // CameraFader is given a curtain template rather than a live object; each level builds its
        // own.
        camera.AddComponent<CameraFader>().curtain = Curtain();
        Animated(Obj("tower_bottom", 0, 0, 0), "TowerDoorOpen", 3);
        var hinge = Obj("DoorHinge", 0, 1, 0);
        hinge.AddComponent<Door>();
        // The door is the hinge's child, so the hinge's transform carries it; its collider is what
        // makes it clickable by the click command.
        var door = Obj("Door", 0, 1, 0, hinge);
        door.AddComponent<SphereCollider>().radius = 1;
        door.AddComponent<DoorCollider>();

        var buttons = Obj("UIButtons", 0, 0, 0);
        Animated(buttons, "ShowButton", 0.5f);
        // These elements are children of UIButtons, whose animation shows them; the Button helper
        // lines up small square buttons at y 0.1 across these x positions.
        Gui<GUITexture>("StartButton", 0.5f, 0.15f, 0.25f, 0.1f, buttons).AddComponent<ButtonStartGame>();
        var sound = Button("SoundButton", 0.1f, buttons).AddComponent<ButtonOnOff>();
        (sound.buttonOnIcon, sound.buttonOffIcon) = (Art("soundOn"), Art("soundOff"));
        // The help screen is a template handed to the script, not an object shown at start.
        Button("HelpButton", 0.3f, buttons).AddComponent<ShowAboutScreen>().AboutScreen = HelpScreen();
        Button("StudioLink", 0.7f, buttons).AddComponent<OpenURL>();
        Button("QuitButton", 0.9f, buttons).AddComponent<ButtonQuit>();

        var highScore = Obj("HighScore", 0, 3, 0);
        highScore.AddComponent<TextMesh>();
        highScore.AddComponent<HighScoreRender>();
        Obj("ScoreCounter", 0, 0, 0).AddComponent<ScoreCounter>();
        Obj("BackButton", 0, 0, 0).AddComponent<AndroidBackButton>();
        Helpers();

        var dialog = Obj("Dialog", 0, 0, 0);
        Gui<GUIText>("DialogText", 0.5f, 0.6f, 0.4f, 0.1f, dialog).AddComponent<DialogText>();
        Gui<GUITexture>("DialogImage", 0.5f, 0.45f, 0.2f, 0.2f, dialog).AddComponent<DialogImage>();
        Gui<GUITexture>("CloseButton", 0.5f, 0.3f, 0.1f, 0.08f, dialog).AddComponent<CloseDialog>();
        // The dialog's text and image are set while the level is built, after its three child
        // elements exist.
        dialog.AddComponent<Dialog>().SetDialogContents("Tap the door to enter the tower.", Art("dialogImage"));
    }

    /// <summary>Level 1: the tower with the player on top, the spawner, the cameras and the game UI.</summary>
    public static void Game()
    {
        // A sphere of radius 1000 centred at y -1000 has its top at y 0, so near the origin it
        // acts as flat ground.
        Obj("Ground", 0, -1000, 0, tag: "Ground").AddComponent<SphereCollider>().radius = 1000;
        Obj("EnemyTarget", 0, 0, 0);
        // The killing floor is a sphere of radius 1.5 set 20 units along -z from the tower.
        var killingFloor = Obj("KillingFloor", 0, 0, -20);
        killingFloor.AddComponent<SphereCollider>().radius = 1.5f;
        killingFloor.AddComponent<KillingFloor>();

        // The pivot stands at y 10; the player model, aim guide, spawn point, camera and camera
        // target are all its children.
        var pivot = Obj("PlayerPivot", 0, 10, 0);
        var player = pivot.AddComponent<Player>();
        pivot.AddComponent<AudioSource>();
        Animated(Obj("Armature", 0, 0, 0, Obj("player", 0, 10, 0, pivot)), "ArmatureAction_001", 1);
        player.aimGuide = Obj("AimGuide", 0.5f, 10, 0, pivot).transform;
        // Cube_001, 0.7 along x and 0.5 above the pivot, becomes the player's spawnPoint.
        player.spawnPoint = Obj("Cube_001", 0.7f, 10.5f, 0, pivot).transform;
        (player.prepareAudio, player.gruntAudio) = (Clip("prepare"), new[] { Clip("grunt1"), Clip("grunt2") });
        // Both clips live on the pivot, and each gets its own ammo template: a rock or a firebomb.
        player.clip = pivot.AddComponent<AmmoClip>();
        player.clip.ammoType = Rock();
        player.molotovClip = pivot.AddComponent<AmmoClipMolotov>();
        player.molotovClip.ammoType = Firebomb();

        var tower = Obj("Tower", 0, 0, 0, tag: "Tower");
        var towerScript = tower.AddComponent<Tower>();
        var trigger = tower.AddComponent<SphereCollider>();
        (trigger.isTrigger, trigger.radius, trigger.center) = (true, 3, new Vector3(0, 1, 0));
        tower.AddComponent<AudioSource>().clip = Clip("towerShake");
        towerScript.explosion = Obj("Explosion", 0, 1, 0, tower).AddComponent<ParticleSystem>();
        towerScript.explosionSound = Clip("explosion");
        // Three slices at y 2, 4 and 6, all children of the tower.
        for (int i = 1; i <= 3; i++) Obj("TowerSlice", 0, 2 * i, 0, tower);

        // The camera sits 3 units along -x and 2 above the pivot and, as its child, moves with it.
        var camera = Obj("Main Camera", -3, 12, 0, pivot, "MainCamera");
        camera.AddComponent<Camera>();
        var playerCamera = camera.AddComponent<PlayerCamera>();
        (playerCamera.target, playerCamera.towerCenter) = (Obj("CameraTarget", 10, 0, 0, pivot).transform, tower.transform);
        (playerCamera.aimGuide, playerCamera.player) = (player.aimGuide, pivot.transform);
        camera.AddComponent<CameraFader>().curtain = Curtain();
        // Tower holds both the player camera and a second camera placed at (0, 20, -20).
        towerScript.mainCamera = camera;
        towerScript.secondCamera = Obj("Camera2", 0, 20, -20);
        towerScript.secondCamera.AddComponent<Camera>();
        Animated(Obj("CollapseCameraAnimator", 0, 0, 0), "CollapseCamera", 4);

        var spawnPoint = Obj("SpawnPointPivot", 0, 0, 0).AddComponent<EnemySpawnPoint>();
        spawnPoint.spawner = Obj("Spawner", 25, 0.5f, 0, spawnPoint.gameObject).transform;
        // Each Enemy call gives name, hit points and speed; the snake is the fourth type, and the
        // first type is the starting enemy.
        spawnPoint.enemyTypes = new[] { Enemy("WeakEnemy", 1, 1.5f), Enemy("Enemy", 2, 2), Enemy("StrongEnemy", 4, 1), Snake() };
        spawnPoint.enemy = spawnPoint.enemyTypes[0];
        // One weight per entry of enemyTypes, in the same order, all starting at 0.
        spawnPoint.enemyTypeDistribution = new float[4];

        var ui = Obj("GameUI", 0, 0, 0);
        ui.AddComponent<AndroidBackButton>();
        var layout = ui.AddComponent<GameUILayout>();
        // The score and wave texts have no parent; GameUILayout gets their transforms and the two
        // positions set below.
        layout.scoreText = Gui<GUIText>("ScoreText", 0, 0, 0.2f, 0.1f).transform;
        var score = layout.scoreText.gameObject.AddComponent<ScoreRenderer>();
        // The score renderer's counter is the Player script itself.
        score.scoreCounter = player;
        layout.waveCompletedText = Gui<GUIText>("WaveCompleted", 0, 0, 0.5f, 0.1f).transform;
        layout.waveCompletedText.gameObject.AddComponent<GUITextScaler>().relativeFontSize = 0.08f;
        (layout.scorePos, layout.waveInfoPos) = (new Vector2(0.1f, 0.95f), new Vector2(0.5f, 0.6f));
        // The molotov count text starts as "3"; nothing here ties it to molotovClip.
        Gui<GUIText>("MolotovCountText", 0.9f, 0.95f, 0.1f, 0.1f).guiText.text = "3";
        var panel = Obj("ButtonPanel", 0, 0, 0, ui);
        Animated(panel, "ShowButton", 0.5f);
        Gui<GUITexture>("EndGameButton", 0.5f, 0.5f, 0.25f, 0.1f, panel).AddComponent<ButtonEndGame>();
        // PauseButton gets the panel holding the end button, plus both icons.
        var pause = Button("PauseButton", 0.95f, ui).AddComponent<ButtonArray>();
        (pause.buttonArray, pause.playIcon, pause.pauseIcon) = (panel, Art("playIcon"), Art("pauseIcon"));

        var ambience = Obj("Ambience", 0, 0, 0).AddComponent<AmbientSoundPlayer>();
        (ambience.loopingAudioSource, ambience.randomAudioSource) = (ambience.gameObject.AddComponent<AudioSource>(), ambience.gameObject.AddComponent<AudioSource>());
        ambience.loopingAudioClips = new[] { Clip("wind"), Clip("night") };
        ambience.randomAudioClips = new[] { Clip("howl"), Clip("owl") };
        var crows = Obj("Crows", 0, 15, 0);
        crows.AddComponent<AudioSource>();
        var random = crows.AddComponent<RandomSoundPlayer>();
        (random.randomAudioClips, random.minPlaybackInterval, random.maxPlaybackInterval) = (new[] { Clip("crow1"), Clip("crow2") }, 5, 15);
        Helpers();
    }

    /// <summary>
    /// Both levels call this, so each gets its own torch and light controller.
    /// </summary>
    static void Helpers()
    {
        Obj("Torch", 1, 11, 1).AddComponent<TorchLight>();
        Obj("AmbientLight", 0, 0, 0).AddComponent<AndroidAmbienLightController>().GammaCorrection = 0.4f;
    }

    static GameObject HelpScreen()
    {
        // All parts are built before Prefab, whose walk over children takes Next, Previous and
        // Back out of the scene along with the screen.
        var screen = Gui<GUIText>("AboutScreen", 0, 0, 0.8f, 0.6f);
        screen.AddComponent<AboutScreen>();
        screen.AddComponent<AboutText>();
        Gui<GUIText>("Next", 0.35f, -0.35f, 0.1f, 0.08f, screen).AddComponent<AboutNextButton>();
        Gui<GUIText>("Previous", -0.35f, -0.35f, 0.1f, 0.08f, screen).AddComponent<AboutPreviousButton>();
        Gui<GUIText>("Back", 0, -0.35f, 0.1f, 0.08f, screen).AddComponent<AboutBackButton>();
        return Engine.Prefab(screen);
    }

    /// <summary>
    /// Each call builds a fresh template; a killDelay of 2 is set on it.
    /// </summary>
    static GameObject Curtain()
    {
        var curtain = Obj("Curtain", 0, 0, 0);
        Animated(curtain, "FadeToBlack", 1);
        curtain.AddComponent<GameObjectKiller>().killDelay = 2;
        return Engine.Prefab(curtain);
    }

    static GameObject Rock()
    {
        var rock = Body("Rock", 0.3f, "Ammo");
        var script = rock.AddComponent<AmmoRock>();
        // The hit effects are not children of the rock, so Prefab(rock) would leave them in the
        // scene; they get their own Prefab calls.
        script.groundHitEffect = Obj("GroundHitEffect", 0, 0, 0);
        script.groundHitEffect.AddComponent<AudioSource>().clip = Clip("thud");
        script.groundHitEffect.AddComponent<GroundHitEffect>();
        script.enemyHitEffect = Obj("EnemyHitEffect", 0, 0, 0);
        script.enemyHitEffect.AddComponent<GameObjectKiller>().killDelay = 1;
        Engine.Prefab(script.groundHitEffect);
        Engine.Prefab(script.enemyHitEffect);
        rock.AddComponent<RockScoreCounter>();
        return Engine.Prefab(rock);
    }

    static GameObject Firebomb()
    {
        var bomb = Body("Firebomb", 0.3f);
        var fire = Obj("FireArea", 0, 0, 0);
        var area = fire.AddComponent<SphereCollider>();
        (area.isTrigger, area.radius) = (true, 4);
        fire.AddComponent<FireArea>();
        // FireArea is a root object too, so it becomes a template on its own before the bomb does.
        bomb.AddComponent<AmmoMolotov>().burnEffect = Engine.Prefab(fire);
        return Engine.Prefab(bomb);
    }

    /// <summary>
    /// Enemies are bodies of radius 0.5 tagged Enemy; frozen rotation keeps physics from tipping
    /// them over.
    /// </summary>
    static GameObject Enemy(string name, int hitPoints, float speed)
    {
        var enemy = Body(name, 0.5f, "Enemy");
        enemy.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        enemy.AddComponent<AudioSource>();
        var ai = enemy.AddComponent<EnemyAI>();
        (ai.hitPoints, ai.speed, ai.dieAudioClips) = (hitPoints, speed, new[] { Clip("die1"), Clip("die2") });
        ai.shield = Obj("Shield", 0, 0, 0, enemy).transform;
        var model = Obj("Model", 0, 0, 0, enemy);
        Animated(model, "ArmatureAction", 1);
        // The model's animation speed of 2.56 is handed to TuneAnimationSpeed.
        model.AddComponent<TuneAnimationSpeed>().animationSpeed = 2.56f;
        return Engine.Prefab(enemy);
    }

    static GameObject Snake()
    {
        // The snake root has no body of its own; only its parts do.
        var snake = Obj("TowerSnake", 0, 0, 0, tag: "Enemy");
        var logic = snake.AddComponent<SnakeLogic>();
        SnakePart("Head", 0, snake).AddComponent<moveSnake>();
        // Four tails trail the head at local z -1.2, -2.4, -3.6 and -4.8, each tagged tail.
        for (int i = 1; i <= 4; i++) SnakePart("Tail", -1.2f * i, snake, "tail").AddComponent<tailLogic>();
        // A fifth tail with no parent becomes the template kept in snakeTail; as a root it needs
        // its own Prefab call.
        logic.snakeTail = SnakePart("Tail", 0, null, "tail");
        logic.snakeTail.AddComponent<tailLogic>();
        Engine.Prefab(logic.snakeTail);
        return Engine.Prefab(snake);
    }

    static GameObject SnakePart(string name, float z, GameObject snake, string tag = "Untagged")
    {
        var part = Body(name, 0.5f, tag);
        // The parent is set first and the local position after, so y 0.5 and z count from the
        // snake root; with no parent they are world values.
        part.transform.parent = snake ? snake.transform : null;
        part.transform.localPosition = new Vector3(0, 0.5f, z);
        // FreezeAll keeps physics from moving or turning the parts.
        part.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        return part;
    }

    static GameObject Body(string name, float radius, string tag = "Untagged")
    {
        var body = Obj(name, 0, 0, 0, tag: tag);
        body.AddComponent<Rigidbody>();
        body.AddComponent<SphereCollider>().radius = radius;
        return body;
    }

    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // The position is set after parenting and is a world position, so a child's x, y, z are
        // not added to its parent's.
        g.transform.parent = parent ? parent.transform : null;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    // A GUI element at a viewport position, covering the given share of the screen.
    static GameObject Gui<T>(string name, float x, float y, float width, float height, GameObject parent = null) where T : GUIElement, new()
    {
        var g = Obj(name, 0, 0, 0, parent);
        // Unlike Obj, position and scale here are local, so a child's place is relative to its
        // parent: Next sits at 0.35, -0.35 from the help screen.
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(width, height, 1);
        g.AddComponent<T>();
        return g;
    }

    static GameObject Button(string name, float x, GameObject parent)
    {
        // Buttons share y 0.1 and a 0.06 by 0.06 size; only x differs.
        var button = Gui<GUITexture>(name, x, 0.1f, 0.06f, 0.06f, parent);
        button.AddComponent<GUITextureScaler>();
        return button;
    }

    static void Animated(GameObject g, string clip, float length) => g.AddComponent<Animation>().AddClip(clip, length);
    /// <summary>
    /// 88200 samples at 44100 per second on one channel make a two-second clip.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 88200, 1, 44100, false);
    /// <summary>
    /// A 1 by 1 texture that carries only its name.
    /// </summary>
    static Texture2D Art(string name) => new Texture2D(1, 1) { name = name };
}
