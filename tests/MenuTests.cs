/*
 * Drives the main-menu screens from a start that has reached the menu. It covers saving fighters
 * and restoring them on the next start, the fighter shop, unlocking modes, the level grid, the
 * versus screen, UIManager screen switching, the fader and the social buttons. UI reads the
 * UIManager singleton, and LockShown reports whether a fighter button's lock image is enabled.
 * Apart from button taps, the tests use "tap" with an object, a method and an argument, such as
 * "tap UIManager ShowMenu Modes", to open screens directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static UIManager UI => GenericSingletonClass<UIManager>.Instance;
    /// <summary>
    /// Button numbers start at 1 while playerInfoList starts at 0: Fighter12 pairs with
    /// playerInfoList[11].
    /// </summary>
    static bool LockShown(int fighter) => Play.Get<Image>("FighterButtons/Fighter" + fighter + "/Lock").enabled;

    /// <summary>
    /// The first start writes each fighter as JSON into GenericVariables.playerDataN, with
    /// playerData12 matching playerInfoList[11], and fighter 2 starts locked. Buying fighter 2
    /// spends all 50 starting coins. After the wait and quit, a new start with the same prefs file
    /// restores the unlocked fighter, 0 coins, the selected index 1, easy level 6 and the medium
    /// unlock.
    /// </summary>
    [Fact]
    public void FirstStartWritesTheFightersAndANewStartRestoresTheSavedProgress()
    {
        string prefs;
        using (var play = Play.Menu())
        {
            Assert.Equal(JsonUtility.ToJson(UI.playerInfoList[11]), GenericVariables.playerData12);
            Assert.Contains("\"locked\":true", GenericVariables.playerData2);
            play.Do("set GenericVariables.easyModeCurrentLevel 6", "set GenericVariables.mediumModeLocked false");
            play.Do("tap MainMenu/Fighters", "tap FighterButtons/Fighter2", "tap PlayerSelection/Buy", "tap Confirm/Unlock", "wait 1.5", "quit");
            // The prefs file path is kept so the second start reads what the first one saved.
            prefs = play.Prefs;
        }
        using (var next = Play.Menu(prefs))
        {
            Assert.False(UI.playerInfoList[1].locked);
            Assert.True(UI.playerInfoList[2].locked);
            Assert.Equal(0, GenericVariables.totalCoins);
            Assert.Equal(1, GenericVariables.currentSelectedPlayerIndex);
            Assert.Equal(6, GenericVariables.easyModeCurrentLevel);
            Assert.False(GenericVariables.mediumModeLocked);
            next.Do("tap MainMenu/Fighters");
            Assert.False(LockShown(2));
            Assert.Equal("avatar-Kenji", Play.Get<Image>("PlayerSelection/Avatar").sprite.name);
        }
    }

    /// <summary>
    /// Fighter 3 costs 100, so a player with 50 coins gets the not-enough-coins message and stays
    /// locked, and no coins are taken. With 700 coins, buying fighter 12 leaves 150, which is also
    /// written to PlayerPrefs. After 1.5 s fighter 12 (index 11) is the selected fighter and the
    /// main menu is back.
    /// </summary>
    [Fact]
    public void FighterShopSellsOnlyWhatTheCoinsPayFor()
    {
        using var play = Play.Menu();
        play.Do("tap MainMenu/Fighters", "tap FighterButtons/Fighter3");
        Assert.Equal(("avatar-Viktor", "Russia", "3", "X 100"), (Play.Get<Image>("PlayerSelection/Avatar").sprite.name, Play.Text("PlayerSelection/Region"), Play.Text("PlayerSelection/Stars"), Play.Text("PlayerSelection/Price")));
        Assert.NotNull(Play.Find("PlayerSelection/Buy"));
        Assert.Equal(-2, Play.Find("PlayerSelection/Viktor").transform.localPosition.y);
        play.Do("tap PlayerSelection/Buy", "tap Confirm/Unlock");
        Assert.Equal("OOPS! Not Enough Coins", Play.Text("Confirm/Message"));
        Assert.True(UI.playerInfoList[2].locked);
        Assert.Equal(50, GenericVariables.totalCoins);

        // Close dismisses the failure message before fighter 12 is chosen.
        play.Do("set GenericVariables.totalCoins 700", "tap Confirm/Close", "tap FighterButtons/Fighter12", "tap PlayerSelection/Buy", "tap Confirm/Unlock");
        Assert.Equal("Congrats! You Unlocked it", Play.Text("Confirm/Message"));
        Assert.Equal(150, GenericVariables.totalCoins);
        Assert.Equal(150, PlayerPrefs.GetFloat("totalCoins"));
        Assert.False(UI.playerInfoList[11].locked);
        Assert.False(LockShown(12));
        // Only the bought fighter's lock is hidden; fighter 11 still shows its lock.
        Assert.True(LockShown(11));
        Assert.Contains("\"locked\":false", PlayerPrefs.GetString("playerData12"));
        play.Do("wait 1.5");
        Assert.Equal(11, GenericVariables.currentSelectedPlayerIndex);
        Assert.NotNull(Play.Find("Canvas/MainMenu"));
        Assert.Null(GameObject.Find("PlayerSelection"));
    }

    /// <summary>
    /// Easy level 15 unlocks medium mode and medium level 16 unlocks hard mode. Each unlock removes
    /// that mode's locker, leaves the next mode's locker in place and moves the glow. Choosing
    /// Medium sets mode 1, and Play then loads gym.
    /// </summary>
    [Fact]
    public void ModeProgressOpensTheNextModeAndPlayLoadsTheArena()
    {
        using var play = Play.Menu();
        play.Do("set GenericVariables.easyModeCurrentLevel 15", "tap MainMenu/Play", "wait 0.7");
        Assert.False(GenericVariables.mediumModeLocked);
        Assert.Null(Play.Find("Medium/Locker"));
        Assert.NotNull(Play.Find("Hard/Locker"));
        Assert.NotNull(Play.Find("Modes/MediumGlow"));
        Assert.Null(GameObject.Find("EasyGlow"));

        play.Do("set GenericVariables.mediumCurrentLevel 16", "tap UIManager ShowMenu MainMenu", "tap MainMenu/Play", "wait 0.7");
        Assert.False(GenericVariables.hardModeLocked);
        Assert.Null(Play.Find("Hard/Locker"));
        Assert.NotNull(Play.Find("Hell/Locker"));
        Assert.NotNull(Play.Find("Modes/HardGlow"));

        play.Do("tap Modes/Medium");
        Assert.Equal(1, GenericVariables.currentSelectedMode);
        play.Do("tap Modes/Play");
        Assert.Equal("gym", Play.Scene);
    }

    /// <summary>
    /// With easy level 3, levels up to 3 are open and level 4 is locked. Level 3 gets the selected
    /// sprite, and the arrow sits 20 above it. Tapping locked Level4 keeps the grid open. Tapping
    /// Level2 stores choice 2 and count 2 and opens Versus.
    /// </summary>
    [Fact]
    public void LevelGridOpensUpToTheModesLevelAndMarksIt()
    {
        using var play = Play.Menu();
        play.Do("set GenericVariables.easyModeCurrentLevel 3", "tap MainMenu/Play", "tap Modes/Levels");
        Assert.Null(Play.Find("Level3/Lock"));
        Assert.NotNull(Play.Find("Level4/Lock"));
        Assert.Equal("level-unlocked", Play.Get<Image>("LevelSelection/Level2").sprite.name);
        Assert.Equal("level-selected", Play.Get<Image>("LevelSelection/Level3").sprite.name);
        Assert.Equal(Play.Get<RectTransform>("Level3").anchoredPosition.y + 20, Play.Get<RectTransform>("LevelSelection/Arrow").anchoredPosition.y);
        play.Do("tap LevelSelection/Level4");
        Assert.NotNull(Play.Find("LevelSelection/Level4"));
        play.Do("tap LevelSelection/Level2");
        Assert.Equal((2, 2), (GenericVariables.userLevelChoice, GenericVariables.userLevelChoiceCount));
        Assert.NotNull(Play.Find("Canvas/Versus"));
        Assert.Null(GameObject.Find("LevelSelection"));
        play.Do("tap Versus/Back", "tap LevelSelection/Back");
        Assert.NotNull(Play.Find("Canvas/Modes"));
    }

    /// <summary>
    /// Each mode offsets its grid. Medium labels start at 16 and its count is the choice plus 15,
    /// so Level15 gives 30. Hard labels start at 31 and its count is the choice plus 30, so Level2
    /// gives 32; with hard level 2, Level3 stays locked. Mode 3 labels start at 1, but Level1 gives
    /// count 46.
    /// </summary>
    [Fact]
    public void EachModeNumbersItsGridAndCountsItsLevels()
    {
        using var play = Play.Menu();
        play.Do("set GenericVariables.mediumCurrentLevel 15", "set GenericVariables.currentSelectedMode 1", "tap UIManager ShowMenu LevelSelection");
        Assert.Equal(("16", 30), (Play.Text("Level1/Label"), Play.Get<LevelStatusOnMenus>("Level15").levelNo));
        play.Do("tap LevelSelection/Level15");
        Assert.Equal((15, 30), (GenericVariables.userLevelChoice, GenericVariables.userLevelChoiceCount));

        play.Do("set GenericVariables.hardModeCurrentLevel 2", "set GenericVariables.currentSelectedMode 2", "tap UIManager ShowMenu LevelSelection");
        Assert.Equal(("31", 31), (Play.Text("Level1/Label"), Play.Get<LevelStatusOnMenus>("Level1").levelNo));
        Assert.NotNull(Play.Find("Level3/Lock"));
        play.Do("tap LevelSelection/Level2");
        Assert.Equal((2, 32), (GenericVariables.userLevelChoice, GenericVariables.userLevelChoiceCount));

        play.Do("set GenericVariables.currentSelectedMode 3", "tap UIManager ShowMenu LevelSelection");
        Assert.Equal(("1", 46), (Play.Text("Level1/Label"), Play.Get<LevelStatusOnMenus>("Level1").levelNo));
        play.Do("tap LevelSelection/Level1");
        Assert.Equal((1, 46), (GenericVariables.userLevelChoice, GenericVariables.userLevelChoiceCount));
    }

    /// <summary>
    /// At level count 17 the default player Bruno meets enemy 5, Mei, whose name, stats and avatar
    /// fill the screen. The opponent also depends on the player: player index 5 at the same count
    /// gives enemy 11, Amara, and player 11 at count 23 gives Jax.
    /// </summary>
    [Fact]
    public void VersusPicksTheOpponentByLevelCountAndStartsTheFight()
    {
        using var play = Play.Menu();
        play.Do("set GenericVariables.userLevelChoiceCount 17", "tap UIManager ShowMenu Versus");
        Assert.Equal(5, GenericVariables.currentSelectedEnemy);
        Assert.Equal(new[] { "Bruno" }, Play.Find("Versus/Players").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal(new[] { "Mei" }, Play.Find("Versus/Enemies").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal(("Bruno", "Mei", "6", "6", "1", "1"), (Play.Text("PlayerName"), Play.Text("EnemyName"), Play.Text("PlayerHealth"), Play.Text("EnemyHealth"), Play.Text("PlayerPower"), Play.Text("EnemyPower")));
        Assert.Equal("avatar-Mei", Play.Get<Image>("HudEnemyAvatar").sprite.name);

        play.Do("set GenericVariables.currentSelectedPlayerIndex 5", "tap UIManager ShowMenu Versus");
        Assert.Equal(11, GenericVariables.currentSelectedEnemy);
        Assert.Equal(new[] { "Amara" }, Play.Find("Versus/Enemies").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        play.Do("set GenericVariables.currentSelectedPlayerIndex 11", "set GenericVariables.userLevelChoiceCount 23", "tap UIManager ShowMenu Versus");
        Assert.Equal(new[] { "Jax" }, Play.Find("Versus/Enemies").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));

        Assert.Contains("Scene loaded: gym", play.Do("tap Versus/Play"));
        Assert.Contains("Scene loaded: GamePlay", play.Do("load MainMenu", "tap Menus OnClick_GamePlay"));
        // Any of these four arena scene names is accepted.
        Assert.Matches("Scene loaded: (gym|dustystreet|backStage|outside)", play.Do("load MainMenu", "tap Menus onTempPauseClick"));
    }

    /// <summary>
    /// ShowMenu opens the named screen and hides the current one, while ShowMenuAfterCombats opens
    /// MainMenu without closing Modes. An unknown name logs "no menu found" and still hides the
    /// current screen, and closing an unknown name logs nothing. The fader is partly opaque at 1.2
    /// s and fully opaque at 2.4 s. Hiding it brings the alpha to 0 and disables the image within
    /// 1.5 s.
    /// </summary>
    [Fact]
    public void ScreensOpenByNameAndTheFaderFades()
    {
        using var play = Play.Menu();
        play.Do("tap UIManager ShowMenu Modes");
        Assert.NotNull(Play.Find("Canvas/Modes"));
        Assert.Null(GameObject.Find("MainMenu"));
        play.Do("tap UIManager ShowMenuAfterCombats MainMenu");
        Assert.NotNull(Play.Find("Canvas/Modes"));
        Assert.NotNull(Play.Find("Canvas/MainMenu"));
        play.Do("tap UIManager CloseMenu Modes");
        Assert.Null(GameObject.Find("Modes"));
        Assert.Contains("no menu found with name: Shop", play.Do("tap UIManager ShowMenu Shop"));
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.DoesNotContain("no menu", play.Do("tap UIManager CloseMenu Shop"));

        var fader = Play.Get<Image>("Canvas/Fader");
        play.Do("tap UIManager showFader", "wait 1.2");
        Assert.True(fader.enabled);
        Assert.InRange(fader.color.a, 0.3f, 0.6f);
        play.Do("wait 1.2");
        Assert.Equal(1, fader.color.a);
        play.Do("tap UIManager hideFader", "wait 1.5");
        Assert.Equal(0, fader.color.a);
        Assert.False(fader.enabled);
    }

    /// <summary>
    /// Each tap opens its page and hides the tapped image in favour of the other one, so the two
    /// buttons alternate; their sprites stay the same.
    /// </summary>
    [Fact]
    public void SocialButtonAlternatesYouTubeAndFacebook()
    {
        using var play = Play.Menu();
        Assert.Contains("OpenURL: https://www.youtube.com/channel/CHANNEL_ID", play.Do("tap Social/YouTube"));
        Assert.Equal((false, true), (Play.Get<Image>("Social/YouTube").enabled, Play.Get<Image>("Social/Facebook").enabled));
        Assert.Contains("OpenURL: https://www.facebook.com/examplestudio/?hc_ref=SEARCH&fref=nf", play.Do("tap Social/Facebook"));
        Assert.Equal((true, false), (Play.Get<Image>("Social/YouTube").enabled, Play.Get<Image>("Social/Facebook").enabled));
        Assert.Equal(("youtube", "facebook"), (Play.Get<Image>("Social/YouTube").sprite.name, Play.Get<Image>("Social/Facebook").sprite.name));
    }
}
