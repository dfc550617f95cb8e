/*
 * Drives the game through the Play helper and checks the ad flow from outside. It looks at which
 * ad network's "shown" line is printed, which AdConstants state and coin count result, and which
 * dialogs and canvases appear. Each test opens a fresh menu session with Play.Menu inside a using,
 * so the session is disposed when the test ends. play.Do runs text commands (tap, wait, set, load,
 * gui, off) and returns the printed output that the asserts search.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    [Fact]
    public void ScreensAskForTheirSituationsAd()
    {
        using var play = Play.Menu();
        // From a fresh menu the first Levels visit must show AdMob with its placeholder id while
        // the state stays OnMainMenu, and no Audience Network ad may appear.
        var said = play.Do("tap MainMenu/Play", "tap Modes/Levels");
        Assert.Contains("AdMob interstitial shown: admob-static-placeholder", said);
        Assert.Equal(AdConstants.States.OnMainMenu, AdConstants.currentState);
        Assert.DoesNotContain("Audience Network", said);

        play.Do("set AdConstants.admobStaticID");
        Assert.Contains("AdMob interstitial shown", play.Do("wait 0.1", "tap UIManager ShowMenu Modes", "tap Modes/Levels"));
        // After the id is set, the first repeat of the same taps expects AdMob, but the second
        // identical repeat expects Audience Network instead, so the result depends on what ran
        // before.
        said = play.Do("wait 0.1", "tap UIManager ShowMenu Modes", "tap Modes/Levels");
        Assert.DoesNotContain("AdMob interstitial shown", said);
        Assert.Contains("Audience Network interstitial shown: facebook-static-placeholder", said);
        Assert.DoesNotContain("decide ad case is . 3", said);

        said = play.Do("tap UIManager ShowMenu Modes", "tap Modes/MoreGames");
        Assert.Equal(AdConstants.States.OnGameOver, AdConstants.currentState);
        Assert.Contains("the decide ad case is . 4", said);
    }

    [Fact]
    public void AdListStopsAtTheFirstAdShownAndCode20ActsOnlyOnRewardedRequests()
    {
        using var play = Play.Menu();
        // The value lists are plus-joined codes; with 6+20+1 on the main menu, AdMob is expected
        // and the NoAdsAlert dialog must stay closed.
        play.Do("set AdConstants.onMainMenuValues 6+20+1");
        var said = play.Do("wait 0.1", "tap AdController(Clone) ShowInterstitial");
        Assert.Contains("AdMob interstitial shown", said);
        Assert.Null(GameObject.FindGameObjectWithTag("NoAdsAlert"));

        play.Do("set AdConstants.onRewardedValues 21+20+8");
        // Two rewarded taps with 21+20+8 show no video, yet exactly one no-video dialog may exist,
        // and closing it removes the NoAdsAlert-tagged object.
        said = play.Do("wait 0.1", "tap AdController(Clone) ShowRewardAd", "tap AdController(Clone) ShowRewardAd");
        Assert.DoesNotContain("rewarded video shown", said);
        Assert.Single(Object.FindObjectsOfType<NoVideoAlertDialogManager>());
        Assert.Equal("No video ad available at this time.", Play.Text("NoVideoAlert(Clone)/Description"));
        play.Do("tap NoVideoAlert(Clone)/Close");
        Assert.Null(GameObject.FindGameObjectWithTag("NoAdsAlert"));

        // The list 11 alone is expected to bring up the feature-game banner canvas.
        play.Do("set AdConstants.onMainMenuValues 11");
        play.Do("tap AdController(Clone) ShowInterstitial");
        Assert.NotNull(GameObject.Find("FeatureGameBannerCanvas(Clone)"));
    }

    [Fact]
    public void AdsKeyOffStopsAllButRewardedAndMoreGames()
    {
        using var play = Play.Menu();
        // With ads switched off, interstitial and game-over requests print no ad-case line, but a
        // rewarded request still shows AdMob.
        AdConstants.disableAds();
        var said = play.Do("tap AdController(Clone) ShowInterstitial", "tap AdController(Clone) GameOver");
        Assert.DoesNotContain("decide ad case", said);
        Assert.Contains("AdMob rewarded video shown", play.Do("tap AdController(Clone) ShowRewardAd"));

        AdConstants.currentState = AdConstants.States.OnMoreGames;
        // In the OnMoreGames state the preference item picks the link: the default opens the
        // developer page, 2 opens one game's page, and 0 opens nothing.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", play.Do("tap AdController(Clone) ChangeState"));
        play.Do("set AdConstants.moreGamesPreferenceItem 2");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.promotedgame", play.Do("tap AdController(Clone) ChangeState"));
        play.Do("set AdConstants.moreGamesPreferenceItem 0");
        Assert.DoesNotContain("OpenURL", play.Do("tap AdController(Clone) ChangeState"));
    }

    [Fact]
    public void EachNetworksRewardedVideoPaysTwentyCoinsOnce()
    {
        // Coins go 10 to 30 after one rewarded video; a second GaveReward tap must not pay again,
        // so the reward is paid once per video.
        using var play = Play.Menu();
        Assert.Equal(10, AdConstants.testCoins);
        play.Do("tap AdController(Clone) ShowRewardAd");
        Assert.Equal(30, AdConstants.testCoins);
        play.Do("tap AdController(Clone) GaveReward");
        Assert.Equal(30, AdConstants.testCoins);

        // With list 10 the first tap pays nothing (still 30); after a 0.1 s wait Unity Ads shows
        // and pays 20, giving 50, and Chartboost likewise takes it to 70.
        play.Do("set AdConstants.onRewardedValues 10");
        play.Do("tap AdController(Clone) ShowRewardAd");
        Assert.Equal(30, AdConstants.testCoins);
        Assert.Contains("Unity Ads shown: unity-rewarded-placeholder", play.Do("wait 0.1", "tap AdController(Clone) ShowRewardAd"));
        Assert.Equal(50, AdConstants.testCoins);

        play.Do("set AdConstants.onRewardedValues 9", "tap AdController(Clone) ShowRewardAd");
        Assert.Contains("Chartboost rewarded video shown", play.Do("wait 0.1", "tap AdController(Clone) ShowRewardAd"));
        Assert.Equal(70, AdConstants.testCoins);
    }

    [Fact]
    public void BannerLoadsAndCanvasesFollowIt()
    {
        using var play = Play.Menu();
        var canvas = Play.Get<CanvasScaler>("UIManager/Canvas");
        Assert.Equal(768, canvas.referenceResolution.y);
        // The canvas reference height starts at 768 and becomes 840 once the banner has loaded.
        Assert.Contains("AdMob banner shown: admob-banner-placeholder", play.Do("tap MainMenu/MoreGames", "tap MoreGamesList/Close", "wait 0.1"));
        Assert.Equal(840, canvas.referenceResolution.y);
        Assert.True(BannerCanvasScreenAdjustment.banneravailable);

        // Loading the gym scene gives a canvas back at 768, and turning the HUD off brings 840
        // again while the banner is still available.
        play.Do("load gym", "wait 0.1");
        canvas = Play.Get<CanvasScaler>("UIManager/Canvas");
        Assert.Equal(768, canvas.referenceResolution.y);
        play.Do("off HUD");
        Assert.Equal(840, canvas.referenceResolution.y);
    }

    [Fact]
    public void AdTestScreenButtonsShowTheirNetworks()
    {
        using var play = Play.Menu();
        play.Do("load AdTest");
        Assert.Contains("AdMob interstitial shown", play.Do("gui Admob"));
        Assert.Contains("Audience Network interstitial shown", play.Do("gui Facebook"));
        // These three test-screen labels print no "shown" line and leave the state at OnPlaying.
        var said = play.Do("gui Vungle", "gui ad colony", "gui heyzap");
        Assert.DoesNotContain("shown", said);
        Assert.Equal(AdConstants.States.OnPlaying, AdConstants.currentState);
        play.Do("gui feature ads");
        Assert.NotNull(GameObject.Find("FeatureGameBannerCanvas(Clone)"));

        // Pause toggles Time.timeScale between 0 and 1, and FeatureAd adds a second
        // MainFeatureGameAdManager.
        play.Do("tap AdTest/Pause");
        Assert.Equal(0, Time.timeScale);
        play.Do("tap AdTest/Pause");
        Assert.Equal(1, Time.timeScale);
        play.Do("tap AdTest/FeatureAd");
        Assert.Equal(2, Object.FindObjectsOfType<MainFeatureGameAdManager>().Length);
        play.Do("tap AdTest/BackAd");
        Assert.NotNull(Play.Find("BackDialog/PromoGames"));
    }
}
