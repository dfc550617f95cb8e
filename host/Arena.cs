/*
 * Builds in code the arena scene, the enemy prefabs held by GameLevelsManager, the ad test scene
 * and a scene with a loading progress bar. Fighter makes one fighter hierarchy, which the prefabs
 * and the arena's player and enemy lists all reuse. Arena takes a UIManager from Manager and hangs
 * the HUD, pause, results and touch controls under its canvas. It then fills SubLevelManager with
 * camera and spawn points spaced along x, and adds an enemy wave object whose end event reports
 * back to GameLevelsManager. LoadingProgress fills non-public fields of ChangeSceneAsync through
 * reflection.
 */
using System.Linq;
using System.Reflection;
using BeatEmUpTemplate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The arena, the enemy prefabs, the ad test screen and the loading-with-progress scenes.</summary>
public static partial class Scenes
{
    /// <summary>A fighter of the template: UnitAnimator on a child beside its Animator.</summary>
    static GameObject Fighter(string name, GameObject parent, bool enemy, bool boss = false)
    {
        // The root is tagged "Enemy" or "Player" and is created inactive. The prefab path
        // activates it explicitly; arena fighters stay inactive.
        var go = Obj(name, parent, false, enemy ? "Enemy" : "Player");
        // Animator and UnitAnimator share the "Model" child, and an enemy's EnemyAI is given that
        // same UnitAnimator.
        var model = Obj("Model", go);
        Add<Animator>(model);
        var animator = Add<UnitAnimator>(model);
        // Enemies get only HumanTag and EnemyAI. The movement, combat, state and Rigidbody
        // components go only on player fighters.
        if (enemy)
        {
            Add<HumanTag>(go).isBoss = boss;
            Add<EnemyAI>(go).animator = animator;
            return go;
        }
        Add<PlayerDeadlyCombats>(go);
        Add<UnitState>(go);
        Add<Rigidbody>(go);
        Add<PlayerMovement>(go);
        Add<PlayerCombat>(go);
        return go;
    }

    /// <summary>GameLevelsManager with its twelve boss and twelve army prefabs.</summary>
    static void GameLevels()
    {
        var m = Add<GameLevelsManager>(Obj("GameLevelsManager"));
        // Each prefab is a parentless Fighter, built and activated inside the callback given to
        // Engine.Dormant. The object Engine.Dormant returns is what gets stored.
        GameObject Prefab(string name, bool boss) => Engine.Dormant(() =>
        {
            var go = Fighter(name, null, true, boss);
            go.SetActive(true);
            return go;
        });
        // Both arrays follow Fighters' order, one entry per name, so index i of enemy and of
        // Enemyarmy are the boss and the soldier for the same fighter.
        m.enemy = Fighters.Select(f => Prefab("Boss-" + f, true)).ToArray();
        m.Enemyarmy = Fighters.Select(f => Prefab("Soldier-" + f, false)).ToArray();
    }

    static void Arena()
    {
        var ui = Manager();
        // Manager has just added the Canvas as UIManager's only child, so GetChild(0) is that
        // canvas.
        var canvas = ui.transform.GetChild(0).gameObject;
        var hud = Obj("HUD", canvas, false);
        Add<HUDEnabler>(hud);
        Add<FPSCounter>(Label("FPS", hud).gameObject);
        ui.ComboAttackBar = Img("ComboAttackBar", hud);
        Img("Fill", ui.ComboAttackBar.gameObject);
        var pause = Obj("PauseMenu", canvas, false);
        // The HUD's pause button opens the pause panel directly, without going through
        // PauseMenuManager.
        Btn("Pause", hud, () => pause.SetActive(true), "II");

        var touch = Obj("TouchControls", canvas, false);
        var controls = Add<TouchControls>(touch);
        // btn is the Attack button and btn2 only an image named Fill, both under the inactive
        // TouchControls object.
        controls.btn = Btn("Attack", touch, null, "ATTACK");
        controls.btn2 = Img("Fill", touch);
        var combo = Btn("DeadCombat1Btn", canvas, null, "COMBO");
        combo.gameObject.SetActive(false);
        // The combo button starts hidden, and its click is routed to Press on a UIButton that is
        // added to that same object.
        combo.onClick.AddListener(Add<UIButton>(combo.gameObject).Press);
        var messages = Label("UserEnemyMessages", canvas, "FIGHT!");
        messages.gameObject.SetActive(false);
        Add<ClearTextAfter>(messages.gameObject);

        var pauseMenu = Add<PauseMenuManager>(pause);
        // Resume calls onPlay first and then hides the pause panel itself, so the panel closes
        // whatever onPlay does.
        Btn("Resume", pause, () => { pauseMenu.onPlay(); pause.SetActive(false); }, "RESUME");
        Btn("Replay", pause, pauseMenu.onclickReplay, "REPLAY");
        Btn("MainMenu", pause, pauseMenu.onClickMainMenu, "MENU");
        Btn("MoreGames", pause, pauseMenu.onClickMoreGames, "MORE GAMES");
        Btn("Reward", pause, pauseMenu.onClickRewardVideo, "FREE COINS");

        var results = Obj("Results", canvas, false);
        var over = Add<GameOverManager>(results);
        over.Title = Label("Title", results);
        over.Score = Label("Score", results);
        over.fillerGameProgress = Img("Progress", results);
        over.go = Obj("Panel", results);
        over.rateus = Obj("RateUs", results, false);
        // After its own handler, Rate and Later each hide the rate-us panel and show main. The
        // lambda reads over.main when clicked, so it sees the object assigned just below.
        foreach (var b in new[] { Btn("Rate", over.rateus, over.onClickRateUs, "RATE US"), Btn("Later", over.rateus, over.RateIgnore, "LATER") })
            b.onClick.AddListener(() => { over.rateus.SetActive(false); over.main.SetActive(true); });
        over.main = Obj("Main", results);
        Btn("Replay", over.main, over.onclickReplay, "REPLAY");
        Btn("NextLevel", over.main, over.onclickNextLevel, "NEXT");
        Btn("MainMenu", over.main, over.onClickMainMenu, "MENU");
        Btn("Reward", over.main, over.onClickRewardVideo, "FREE COINS");

        ui.hud = hud;
        ui.TouchControls = touch;
        ui.DeadCombat1Btn = combo.gameObject;
        ui.UserEnemyMessages = messages.gameObject;
        ui.MainMenu = Screen("HUD", hud);
        ui.PauseMenu = Screen("Pause", pause);
        // The game-over and game-success menus are one and the same Results screen. Level
        // selection here is only an empty inactive object.
        ui.GameOverMenu = ui.GameSuccessMenu = Screen("Results", results);
        ui.LevelSelectionMenu = Screen("LevelSelection", Obj("LevelSelection", canvas, false));
        ui.UIMenus = new[] { Screen("HUD", hud), Screen("Hud", hud), Screen("TouchScreenControls", touch) };

        var levels = Add<SubLevelManager>(Obj("SubLevelManager"));
        // Points makes count children of SubLevelManager named name+1 to name+count, at x = 100·i
        // + dx. For example CameraPoint8 sits at x=700 and EnemySpawn3 at x=195.
        GameObject[] Points(string name, int count, float dx) => Enumerable.Range(0, count).Select(i =>
        {
            var p = Obj(name + (i + 1), levels.gameObject);
            p.transform.position = new Vector3(100 * i + dx, 0, 0);
            return p;
        }).ToArray();
        levels.cameraPoints = Points("CameraPoint", 8, 0);
        foreach (var p in levels.cameraPoints)
        {
            // Each camera point gets Right and Left markers 8 units to either side in local x.
            Obj("Right", p).transform.localPosition = new Vector3(8, 0, 0);
            Obj("Left", p).transform.localPosition = new Vector3(-8, 0, 0);
        }
        levels.camera = Obj("Camera", levels.gameObject, false);
        // The camera object starts inactive with its CameraFollow disabled. CameraActiver is added
        // alongside them.
        Add<CameraFollow>(levels.camera).enabled = false;
        Add<CameraActiver>(levels.camera);
        levels.playerSpawningPoints = Points("PlayerSpawn", 8, 0);
        levels.enemySpawningPoints = Points("EnemySpawn", 8, -5);
        var fighters = Obj("Fighters", levels.gameObject);
        // players and enemies each hold one Fighter per name, in Fighters' order. Player fighters
        // are parented under "Fighters" and enemies under "Opponents".
        levels.players = Fighters.Select(f => Fighter(f, fighters, false)).ToArray();
        var opponents = Obj("Opponents", levels.gameObject);
        levels.enemies = Fighters.Select(f => Fighter(f, opponents, true)).ToArray();
        levels.displayercharacters = Enumerable.Range(1, 8).Select(i => Obj("Display" + i, levels.gameObject, false)).ToArray();
        // Environment makes an inactive EnvironmentN holding eight inactive sections and three
        // inactive patches, and hands them back through the out parameters.
        GameObject Environment(int n, out GameObject[] sections, out GameObject[] patches)
        {
            var env = Obj("Environment" + n, levels.gameObject, false);
            sections = Enumerable.Range(1, 8).Select(i => Obj("Section" + i, env, false)).ToArray();
            patches = Enumerable.Range(1, 3).Select(i => Obj("Patch" + i, env, false)).ToArray();
            return env;
        }
        levels.level1 = Environment(1, out levels.levels1, out levels.patches1);
        levels.level2 = Environment(2, out levels.levels2, out levels.patches2);

        var waves = Obj("Waves");
        Add<EnemySpawn>(waves);
        var details = Add<LevelWavesSystemDetails>(waves);
        // LevelWavesSystemDetails starts disabled. The boss position is at x=30.
        details.enabled = false;
        details.bossPOS = Obj("BossPOS", waves);
        details.bossPOS.transform.position = new Vector3(30, 0, 0);
        // Seven army positions at x = 12 + 3·i, which gives 12, 15, … up to 30.
        details.enemyArmyPOS = Enumerable.Range(0, 7).Select(i =>
        {
            var p = Obj("ArmyPOS" + (i + 1), waves);
            p.transform.position = new Vector3(12 + 3 * i, 0, 0);
            return p;
        }).ToArray();
        var system = Add<EnemyWaveSystem>(waves);
        system.enabled = false;
        // The wave system starts disabled, with three default EnemyWave entries.
        system.EnemyWaves = new[] { new EnemyWave(), new EnemyWave(), new EnemyWave() };
        system.fightEndEvent += won =>
        {
            // levelDone is written before onLevelEndGameStatus runs, so that call sees the result
            // of the fight that just ended.
            GenericVariables.levelDone = won;
            GenericSingletonClass<GameLevelsManager>.Instance.onLevelEndGameStatus();
        };

        Add<AudioSource>(Obj("Music"));
        Add<AudioPlayer>(Obj("AudioPlayer"));
        Obj("Capsule left");
        Obj("Capsule right");
        // The ring point is tagged "POS" at x=40. The ring wall at x=35 is tagged "EnterRingWall"
        // and carries a 1×10×10 box collider.
        Obj("RingPoint", null, true, "POS").transform.position = new Vector3(40, 0, 0);
        var wall = Obj("RingWall", null, true, "EnterRingWall");
        wall.transform.position = new Vector3(35, 0, 0);
        Add<BoxCollider>(wall).size = new Vector3(1, 10, 10);
    }

    static void AdTest()
    {
        // One root object holds the ad UI handler and three buttons wired to TESTING's handlers.
        var go = Obj("AdTest");
        Add<AdUIHandling>(go);
        var testing = Add<TESTING>(go);
        Btn("Pause", go, testing.onclickpause, "PAUSE");
        Btn("FeatureAd", go, testing.onclickADMAIN, "FEATURE AD");
        Btn("BackAd", go, testing.onclickBackAd, "BACK AD");
    }

    static void LoadingProgress()
    {
        var loader = Add<ChangeSceneAsync>(Obj("SceneLoader"));
        // The loading UI is an inactive child of the loader.
        var loadingUI = Obj("LoadingUI", loader.gameObject, false);
        var slider = Add<Slider>(Obj("Progress", loadingUI));
        var text = Label("Text", loadingUI);
        // These fields are non-public, so they are set by name through reflection. If a name no
        // longer matches, GetField returns null and SetValue throws.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(ChangeSceneAsync).GetField("loadingUI", flags).SetValue(loader, loadingUI);
        typeof(ChangeSceneAsync).GetField("loadingProgbar", flags).SetValue(loader, slider);
        typeof(ChangeSceneAsync).GetField("loadingText", flags).SetValue(loader, text);
    }
}
