/*
 * Runs the arena, level-end, pause and loading scenes through the Play harness and checks the
 * scene objects, shared statics and printed output that result. Most tests start at the main menu
 * with Play.Menu, set GenericVariables fields with "set" commands, load a scene and move time
 * forward with "wait" commands before asserting. Results reads the level-end manager from whatever
 * scene is loaded. ClearWaves deactivates each wave's enemies in order, so the level ends as a
 * win. Because the statics carry over from one command to the next, the order of commands inside a
 * test decides what is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Looked up again on every use, so after a scene reload it returns the manager of the newly
    /// loaded scene.
    /// </summary>
    static GameOverManager Results => Object.FindObjectOfType<GameOverManager>();

    /// <summary>Takes each wave's enemies out of the fight, as a player defeating them would.</summary>
    static string ClearWaves(Play play) => string.Concat(Play.Get<EnemyWaveSystem>("Waves").EnemyWaves
        .Select(wave => play.Do(wave.EnemyList.Select(e => "off " + e.name).Append("wait 0.1").ToArray())));

    /// <summary>
    /// With level count 4, player index 2 and enemy 4, the gym scene shows Environment1 with
    /// Section4 and Patch2, puts Viktor at x 300 and Tariq and Display4 at x 295, and sets camera
    /// limits 308 and 292. Following stays off at first. The timeline after loading is: "FIGHT!" at
    /// once, the message object gone by 1 s, waves filled by about 2 s, following on by about 3 s,
    /// and the message text empty by about 4 s.
    /// </summary>
    [Fact]
    public void ArenaPlacesTheLevelThenBringsTheWavesAndTheCamera()
    {
        using var play = Play.Menu();
        play.Do("set GenericVariables.userLevelChoiceCount 4", "set GenericVariables.currentSelectedPlayerIndex 2", "set GenericVariables.currentSelectedEnemy 4", "load gym", "wait 0.1");
        Assert.NotNull(Play.Find("Environment1/Section4"));
        Assert.NotNull(Play.Find("Environment1/Patch2"));
        // GameObject.Find returns only active objects, so null here means Environment2 is inactive
        // or absent.
        Assert.Null(GameObject.Find("Environment2"));
        Assert.Equal(300, Play.Find("Fighters/Viktor").transform.position.x);
        Assert.Equal(295, Play.Find("Opponents/Tariq").transform.position.x);
        Assert.Equal(295, Play.Find("Display4").transform.position.x);
        var follow = Play.Get<CameraFollow>("SubLevelManager/Camera");
        Assert.Equal((308f, 292f, false), (follow.MaxRight, follow.MinLeft, follow.enabled));
        Assert.NotNull(Play.Find("Canvas/HUD"));
        Assert.Equal("FIGHT!", Play.Text("Canvas/UserEnemyMessages"));
        Assert.Null(GameObject.Find("TouchControls"));
        // The Text component is kept now because after the next wait its object is inactive and
        // can no longer be found by name; the final check reads its text through this reference.
        var messages = Play.Get<Text>("Canvas/UserEnemyMessages");
        play.Do("wait 1");
        Assert.Null(GameObject.Find("UserEnemyMessages"));
        Assert.Equal("FPS:30", Play.Text("HUD/FPS"));

        // The wave lists are still empty right after loading and fill during the next second.
        var waves = Play.Get<EnemyWaveSystem>("Waves").EnemyWaves;
        Assert.All(waves, w => Assert.Empty(w.EnemyList));
        play.Do("wait 1");
        // Three waves with 3, 3 and 2 enemies. The last wave opens with a boss clone of the chosen
        // opponent Tariq, placed at x 30.
        Assert.Equal(new[] { 3, 3, 2 }, waves.Select(w => w.EnemyList.Count));
        Assert.Equal("Boss-Tariq(Clone)", waves[2].EnemyList[0].name);
        Assert.Equal(30, waves[2].EnemyList[0].transform.position.x);
        // The second wave's enemies already exist but are still inactive at this point.
        Assert.All(waves[1].EnemyList, e => Assert.False(e.activeSelf));
        Assert.False(follow.enabled);
        play.Do("wait 1");
        Assert.True(follow.enabled);
        play.Do("wait 1");
        Assert.Equal("", messages.text);
    }

    /// <summary>
    /// Each tuple is (level count, environment, section, patch). For example, count 9 shows
    /// Environment2 with Section1 and Patch1, and count 44 shows Environment1 with Section6 and
    /// Patch3. Count 46 loads neither environment and no object tagged Player.
    /// </summary>
    [Fact]
    public void LevelCountBandsPickTheEnvironmentSectionAndPatch()
    {
        using var play = Play.Menu();
        foreach (var (count, env, section, patch) in new[] { (9, 2, 1, 1), (20, 1, 5, 2), (30, 2, 7, 3), (44, 1, 6, 3) })
        {
            play.Do("set GenericVariables.userLevelChoiceCount " + count, "load gym", "wait 0.1");
            // 3 - env names the other environment: for env 2 it checks that Environment1 is
            // inactive.
            Assert.Null(GameObject.Find("Environment" + (3 - env)));
            // GetComponentsInChildren includes the root and, by default, only active children.
            // Skip(1) drops the environment itself, leaving exactly the active section and patch
            // in hierarchy order.
            var active = Play.Find("Environment" + env).GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name);
            Assert.Equal(new[] { "Section" + section, "Patch" + patch }, active);
        }
        play.Do("set GenericVariables.userLevelChoiceCount 46", "load gym", "wait 0.1");
        Assert.Null(GameObject.Find("Environment1"));
        Assert.Null(GameObject.Find("Environment2"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    /// <summary>
    /// Tapping the first finishing combo freezes the enemy and greys out the button. After about
    /// 1.6 s Bruno has walked up and played the combo, and the bar is empty. About 2 s later the
    /// enemy fights again. The bar then refills: roughly half after 6 s, and full, with the button
    /// usable, after 13 s.
    /// </summary>
    [Fact]
    public void FinishingComboFreezesWalksUpPlaysAndRecharges()
    {
        using var play = Play.Menu();
        play.Do("load gym", "wait 0.2");
        var fighter = Play.Find("Fighters/Bruno");
        // Switching Bruno off and on inside one engine step runs his disable and enable handling
        // before the combo is tapped.
        Engine.Step(() => { fighter.SetActive(false); fighter.SetActive(true); });
        var enemy = Play.Get<EnemyAI>("Opponents/Bruno");
        var button = Play.Get<Button>("Canvas/DeadCombat1Btn");
        var fill = Play.Find("ComboAttackBar/Fill").GetComponent<Image>();
        play.Do("tap DeadCombat1Btn");
        // During the combo the enemy's AI is off, its defend chance is 0 and its range is forced
        // to attack range.
        Assert.Equal((false, 0f, RANGE.ATTACKRANGE), (enemy.enableAI, enemy.defendChance, enemy.range));
        Assert.False(button.interactable);
        Assert.Equal(UNITSTATE.STANDUP, fighter.GetComponent<UnitState>().currentState);
        Assert.Equal(2.2f, enemy.GetComponentInChildren<Animator>().speed);
        play.Do("wait 0.6");
        Assert.NotNull(GameObject.Find("Capsule left"));
        Assert.True(fighter.transform.position.x < 0);
        // Only the text printed during this second is searched, because Do returns just what its
        // own commands printed.
        var said = play.Do("wait 1");
        Assert.Contains("Bruno plays DEADCOMBO1", said);
        Assert.True(Vector3.Distance(fighter.transform.position, enemy.transform.position) < 0.66f);
        Assert.Equal(0, fill.fillAmount);
        Assert.False(enemy.enableAI);
        play.Do("wait 2");
        Assert.True(enemy.enableAI);
        Assert.Equal(UNITSTATE.STANDUP, enemy.enemyState);
        Assert.Null(GameObject.Find("Capsule left"));
        Assert.NotNull(Play.Find("Canvas/TouchControls"));
        play.Do("wait 6");
        Assert.InRange(fill.fillAmount, 0.4f, 0.6f);
        Assert.False(button.interactable);
        play.Do("wait 7");
        Assert.Equal(1, fill.fillAmount);
        Assert.True(button.interactable);
    }

    /// <summary>
    /// A win from easy level 2, with level 2 as the frontier, pays 20 coins (50 becomes 70), rings
    /// the bell, moves the frontier to 3 and saves both values to PlayerPrefs. The test then checks
    /// the results buttons: Replay, Reward, NextLevel, MainMenu, and the rate-us path.
    /// </summary>
    [Fact]
    public void LevelEndPaysSavesAndItsButtonsDoTheirPart()
    {
        using var play = Play.Menu();
        // Waiting 2.1 s lets the waves fill before ClearWaves deactivates them.
        play.Do("set GenericVariables.easyModeCurrentLevel 2", "set GenericVariables.userLevelChoice 2", "set GenericVariables.userLevelChoiceCount 6", "load gym", "wait 2.1");
        var said = ClearWaves(play);
        Assert.Equal(("Level Suceeded", "X 20"), (Results.Title.text, Results.Score.text));
        Assert.Contains("Sound: BELL", said);
        Assert.Equal((70f, 3), (GenericVariables.totalCoins, GenericVariables.easyModeCurrentLevel));
        Assert.Equal((70f, 3), (PlayerPrefs.GetFloat("totalCoins"), PlayerPrefs.GetInt("easyModeCurrentLevel")));
        Assert.Equal(0.25f, Results.fillerGameProgress.fillAmount);
        Assert.Null(GameObject.Find("HUD"));
        Assert.Contains("AdMob rewarded video shown", play.Do("wait 2.1"));
        Assert.Equal(1, Results.go.transform.localScale.x);
        // Losing Bruno after the level is already won changes neither the coins nor the title.
        play.Do("off Fighters/Bruno", "wait 0.1");
        Assert.Equal((70f, "Level Suceeded"), (GenericVariables.totalCoins, Results.Title.text));

        // After a replay, losing pays 5 coins (70 becomes 75) and shows "Level Failed", and the
        // frontier stays at 3.
        Assert.Contains("Scene loaded: gym", play.Do("tap Main/Replay"));
        play.Do("wait 2.1", "off Fighters/Bruno", "wait 0.1");
        Assert.Equal(("Level Failed", "X 5"), (Results.Title.text, Results.Score.text));
        Assert.Equal((75f, 3), (GenericVariables.totalCoins, GenericVariables.easyModeCurrentLevel));
        Assert.Contains("AdMob rewarded video shown", play.Do("tap Main/Reward"));
        Assert.Contains("Scene loaded: MainMenu", play.Do("tap Main/NextLevel"));

        // Leaving a level for the menu without finishing it pays nothing, so the coins stay at 75.
        play.Do("load gym", "wait 2.1", "load MainMenu", "wait 0.1");
        Assert.Equal(75f, GenericVariables.totalCoins);
        play.Do("load gym", "wait 0.5", "tap GameLevelsManager onLevelEndGameStatus");
        Assert.Contains("Scene loaded: MainMenu", play.Do("tap Main/MainMenu"));

        // With level choice 1 the results open the rate-us dialog instead of the Main panel. Later
        // closes the dialog and starts the music within 0.4 s, and NextLevel is still found under
        // Results/Main.
        play.Do("set GenericVariables.userLevelChoice 1", "load gym", "wait 0.5", "tap GameLevelsManager onLevelEndGameStatus");
        Assert.Null(GameObject.Find("Main"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.fightinggame", play.Do("tap Results onClickRateUs"));
        Assert.Contains("Music: Music", play.Do("tap RateUs/Later", "wait 0.4"));
        Assert.Null(GameObject.Find("RateUs"));
        Assert.NotNull(Play.Find("Results/Main/NextLevel"));
    }

    /// <summary>
    /// Because levelDone is set to true, every End call below counts as a win. A win pays 20 and
    /// raises the mode's level only when the chosen level equals that level; otherwise it pays 5.
    /// The final sum traces this: 50 at the start, then 5, 20, 5, 20, 20, and 5 for the closing
    /// call with levelDone false.
    /// </summary>
    [Fact]
    public void OnlyAWinOfTheFrontierLevelAdvancesAndLevelFifteenIsWonOnce()
    {
        using var play = Play.Menu();
        play.Do("load gym", "wait 0.1", "set GenericVariables.levelDone true");
        // Sets the mode and the chosen level, then triggers the level-end handling directly.
        void End(int mode, int choice) => play.Do("set GenericVariables.currentSelectedMode " + mode, "set GenericVariables.userLevelChoice " + choice, "tap GameLevelsManager onLevelEndGameStatus");

        play.Do("set GenericVariables.easyModeCurrentLevel 3");
        End(0, 1);
        Assert.Equal(("X 5", 3, 0), (Results.Score.text, GenericVariables.easyModeCurrentLevel, GenericVariables.currentSelectedMode));
        play.Do("set GenericVariables.easyModeCurrentLevel 15");
        // Winning easy level 15 at the frontier raises it to 16 and switches the selected mode to
        // 1. Replaying 15 afterwards pays only 5.
        End(0, 15);
        Assert.Equal(("X 20", 16, 1), (Results.Score.text, GenericVariables.easyModeCurrentLevel, GenericVariables.currentSelectedMode));
        End(0, 15);
        Assert.Equal(("X 5", 16, 0), (Results.Score.text, GenericVariables.easyModeCurrentLevel, GenericVariables.currentSelectedMode));
        play.Do("set GenericVariables.mediumCurrentLevel 15");
        End(1, 15);
        Assert.Equal(("X 20", 16, 2), (Results.Score.text, GenericVariables.mediumCurrentLevel, GenericVariables.currentSelectedMode));
        play.Do("set GenericVariables.hardModeCurrentLevel 15");
        // In mode 2, the level still rises to 16, but the selected mode stays 2.
        End(2, 15);
        Assert.Equal(("X 20", 16, 2), (Results.Score.text, GenericVariables.hardModeCurrentLevel, GenericVariables.currentSelectedMode));
        play.Do("set GenericVariables.hardModeCurrentLevel 4", "set GenericVariables.levelDone false");
        End(2, 4);
        Assert.Equal(("X 5", 4), (Results.Score.text, GenericVariables.hardModeCurrentLevel));
        Assert.Equal(50 + 5 + 20 + 5 + 20 + 20 + 5, GenericVariables.totalCoins);
    }

    /// <summary>
    /// Pausing shows an interstitial, sets the ad state to OnMainMenu and stops time. Each way out
    /// of the pause menu that loads a scene leaves Time.timeScale at 1.
    /// </summary>
    [Fact]
    public void PauseMenuPausesAsksForAnAdAndItsButtonsWork()
    {
        using var play = Play.Menu();
        play.Do("load gym", "wait 0.5");
        Assert.Contains("AdMob interstitial shown", play.Do("tap HUD/Pause"));
        Assert.Equal(AdConstants.States.OnMainMenu, AdConstants.currentState);
        Assert.Equal(0, Time.timeScale);
        play.Do("tap PauseMenu/Resume");
        Assert.Equal(1, Time.timeScale);
        play.Do("tap HUD/Pause");
        Assert.Contains("AdMob rewarded video shown", play.Do("tap PauseMenu/Reward"));
        Assert.Equal(30, AdConstants.testCoins);
        play.Do("tap PauseMenu/MoreGames");
        Assert.Equal(AdConstants.States.OnGameOver, AdConstants.currentState);
        Assert.Contains("Scene loaded: gym", play.Do("tap PauseMenu/Replay"));
        Assert.Equal(1, Time.timeScale);
        // The short wait lets the reloaded gym scene run before it is paused again.
        Assert.Contains("Scene loaded: MainMenu", play.Do("wait 0.1", "tap HUD/Pause", "tap PauseMenu/MainMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// The loading bar is full with the continue prompt by about 1.3 s. The scene changes only when
    /// Space is pressed, not after more waiting.
    /// </summary>
    [Fact]
    public void LoadingScreenFillsAndWaitsForSpace()
    {
        using var play = Play.Menu();
        play.Do("load LoadingProgress", "wait 0.5");
        Assert.Equal("LOADING...", Play.Text("LoadingUI/Text"));
        play.Do("wait 0.8");
        Assert.Equal(("PRESS SPACE TO CONTINUE", 1f), (Play.Text("LoadingUI/Text"), Play.Get<Slider>("LoadingUI/Progress").value));
        play.Do("wait 1");
        Assert.Equal("LoadingProgress", Play.Scene);
        play.Do("key Space", "wait 0.1");
        Assert.Equal("LoadingSample", Play.Scene);
    }
}
