/*
 * Drives the cross-promotion features through scripted play sessions and checks the static state,
 * on-screen text and log lines they leave behind. Each test opens a session, either Play.Menu or a
 * Play given a served promo XML URL, and disposes it with using. It sends text commands through Do
 * and searches the returned log for OpenURL, analytics and banner messages. It then asserts on
 * static fields of CrossPromoAdsLoader, MainFeatureGameAdManager, AdConstants and
 * CrossPromoBackFromAppication.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests
{
    /// <summary>
    /// Joins the names in list order with bare commas, so a reordered list fails the comparison as
    /// surely as a wrong name.
    /// </summary>
    static string Names(IEnumerable<CrossPromoObject> list) => string.Join(",", list.Select(p => p.name));

    [Fact]
    public void BundledPromoListKeepsTheFirstThreeGamesWithIconsFromResources()
    {
        using var play = Play.Menu();
        // With no promo URL the bundled three-game list is used, and each store link is the Play
        // Store details URL built from the package id.
        Assert.Equal("Street Brawler,Ring Champions,Kung Fu Run", Names(CrossPromoAdsLoader.promoObjects));
        Assert.Equal(new[] { "streetbrawler", "ringchampions", "kungfurun" }, CrossPromoAdsLoader.promoObjects.Select(p => p.iconSprite.name));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.ringchampions", CrossPromoAdsLoader.promoObjects[1].url);
        // featureImageObjects is expected to be the same list, and totalfeatureimages is one less
        // than the game count: three games give 2.
        Assert.Equal(CrossPromoAdsLoader.promoObjects, CrossPromoAdsLoader.featureImageObjects);
        Assert.Equal(2, CrossPromoAdsLoader.totalfeatureimages);
    }

    [Fact]
    public void ServedPromoListReplacesTheBundledOneWithDownloadedIcons()
    {
        // The bytes of a bundled icon file are served as the icon for both games.
        var icon = File.ReadAllBytes(Path.Combine(Engine.ResourcesPath, "CrossPromo", "ninjaclash.png"));
        var xml = "<Games>" + string.Concat(new[] { "a", "b" }.Select(id =>
            $"<Game><id>{id}</id><name>Served {id}</name><icon>ICON/{id}.png</icon><package>com.served.{id}</package></Game>")) + "</Games>";
        using var server = new Server(new Dictionary<string, byte[]> { ["a.png"] = icon, ["b.png"] = icon });
        // ICON is replaced by the icon server URL without its trailing slash, so each icon path
        // becomes that server's a.png or b.png.
        var files = new Dictionary<string, byte[]> { ["promo.xml"] = Encoding.UTF8.GetBytes(xml.Replace("ICON", server.Url.TrimEnd('/'))) };
        using var promo = new Server(files);
        using var play = new Play(promo: promo.Url + "promo.xml");
        // Eleven seconds gives the downloads time to finish before the lists are read.
        play.Do("wait 11");
        Assert.Equal("Served a,Served b", Names(CrossPromoAdsLoader.promoObjects));
        Assert.Equal(new[] { "a.png", "b.png" }, CrossPromoAdsLoader.promoObjects.Select(p => p.iconSprite.name));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.served.b", CrossPromoAdsLoader.featureImageObjects[1].url);
        // Two served games give totalfeatureimages 1, again the count minus one, and fulladcounter
        // is back at 0.
        Assert.Equal(1, CrossPromoAdsLoader.totalfeatureimages);
        Assert.Equal(0, MainFeatureGameAdManager.fulladcounter);
    }

    [Fact]
    public void MoreGamesListShowsOneSlotPerGamePausesAndRestores()
    {
        using var play = Play.Menu();
        // Opening the list pauses the game by setting timeScale to 0.
        play.Do("tap MainMenu/MoreGames");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Kung Fu Run", Play.Text("List/Slot3/Name"));
        Assert.Equal("kungfurun", Play.Get<Image>("List/Slot3/Icon").sprite.name);
        // A fourth slot exists but stays inactive, since only three games are listed.
        Assert.False(Play.Find("MoreGamesList/List").transform.GetChild(3).gameObject.activeSelf);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.ringchampions", play.Do("tap List/Slot2"));
        Assert.Contains("AdMob banner shown", play.Do("tap MoreGamesList/Close", "wait 0.1"));
        Assert.Equal(1, Time.timeScale);
        // After a further 5.2 seconds the icons are still the bundled ones, because no promo URL
        // was given.
        play.Do("wait 5.2");
        Assert.Equal(new[] { "streetbrawler", "ringchampions", "kungfurun" }, CrossPromoAdsLoader.promoObjects.Select(p => p.iconSprite.name));
        Assert.Contains("AdMob banner hidden", play.Do("tap MainMenu/MoreGames"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Find("MoreGamesList/List").transform.GetChild(3).gameObject.activeSelf);
        // Escape opens the back dialog over the list, and the list still restores timeScale to 1
        // when it closes.
        play.Do("key Escape", "tap PromoGames/No", "tap MoreGamesList/Close");
        Assert.Equal(1, Time.timeScale);

        // Without internet, returning to the main menu leaves no MoreGames button.
        play.Do("set Application.internetReachability NotReachable", "tap UIManager ShowMenu PlayerSelection", "tap UIManager ShowMenu MainMenu");
        Assert.Null(GameObject.Find("MoreGames"));
    }

    [Fact]
    public void FeaturePopupShowsTheNextGameAndClosesAfterFifteenSeconds()
    {
        using var play = Play.Menu();
        // With this value set, ShowInterstitial opens the feature banner and clears
        // AdConstants.showAd.
        play.Do("set AdConstants.onMainMenuValues 11", "tap AdController(Clone) ShowInterstitial");
        Assert.Equal("Street Brawler", Play.Text("FeatureGameBannerCanvas(Clone)/Panel/Name"));
        Assert.Equal("streetbrawler", Play.Get<Image>("Panel/Logo").sprite.name);
        Assert.False(AdConstants.showAd);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.streetbrawler", play.Do("tap Panel/Feature"));
        // Each showing moves on to the next game in the list.
        play.Do("tap Panel/Close", "tap AdController(Clone) ShowInterstitial");
        Assert.Equal("Ring Champions", Play.Text("Panel/Name"));
        // Waits of 14.8 and then 0.3 seconds put the automatic close between those two times,
        // around the fifteen-second mark.
        play.Do("wait 14.8");
        Assert.NotNull(GameObject.Find("FeatureGameBannerCanvas(Clone)"));
        play.Do("wait 0.3");
        Assert.Null(GameObject.Find("FeatureGameBannerCanvas(Clone)"));
    }

    [Fact]
    public void PromoBannerShowsOnTheAdmobSideAndHidesAfterItsTime()
    {
        using var play = Play.Menu();
        // With the default ad position the banner uses its Left slot, and Mid is absent.
        Assert.Equal("Street Brawler", Play.Text("PromoBanner/Left/Name"));
        Assert.Equal("streetbrawler", Play.Get<Image>("PromoBanner/Left/Icon").sprite.name);
        Assert.Null(GameObject.Find("Mid"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.streetbrawler", play.Do("tap MainMenu/PromoBanner"));
        // Waits of 9.6 and then 0.5 seconds put the hide between 9.6 and 10.1 seconds.
        play.Do("wait 9.6");
        Assert.NotNull(GameObject.Find("Left"));
        play.Do("wait 0.5");
        Assert.Null(GameObject.Find("Left"));

        // A top AdMob position moves the banner into the Mid slot.
        play.Do("set AdmobAdListener.adposition Top", "tap UIManager ShowMenu PlayerSelection", "tap UIManager ShowMenu MainMenu");
        Assert.Equal("Street Brawler", Play.Text("PromoBanner/Mid/Name"));
    }

    [Fact]
    public void FeatureCounterWrapsAndSkipsAnInstalledGameOnAndroid()
    {
        using var play = Play.Menu();
        play.Do("set AdConstants.onMainMenuValues 11");
        var shown = new List<string>();
        // Four showings over three games wrap back to the first.
        for (int i = 0; i < 4; i++)
        {
            play.Do("tap AdController(Clone) ShowInterstitial");
            shown.Add(Play.Text("Panel/Name"));
            play.Do("tap Panel/Close");
        }
        Assert.Equal(new[] { "Street Brawler", "Ring Champions", "Kung Fu Run", "Street Brawler" }, shown);

        // The counter now points at Ring Champions, but on Android that installed package is
        // skipped and Kung Fu Run is shown.
        play.Do("set Application.platform Android", "set AndroidJavaObject.InstalledPackages com.example.ringchampions");
        play.Do("tap AdController(Clone) ShowInterstitial");
        Assert.Equal("Kung Fu Run", Play.Text("Panel/Name"));
        // The quit dialog runs its own order, and after Street Brawler it also passes over the
        // installed Ring Champions.
        play.Do("tap Panel/Close", "tap MainMenu/Quit");
        Assert.Equal("Street Brawler", Play.Text("PromoGames/Name"));
        play.Do("tap PromoGames/No", "tap MainMenu/Quit");
        Assert.Equal("Kung Fu Run", Play.Text("PromoGames/Name"));
    }

    [Fact]
    public void BackDialogButtonsReportAndRestoreTheTimeScale()
    {
        using var play = Play.Menu();
        play.Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Analytics event: MoreGameButtonMore morebutton=2", play.Do("tap PromoGames/More"));
        Assert.Contains("Analytics event: MoreGameButtonNO Nobutton=1", play.Do("tap PromoGames/No"));
        Assert.Equal(1, Time.timeScale);

        // An extra element is added here, and the Quit button is expected to leave nguiElement
        // empty and request an engine quit.
        CrossPromoBackFromAppication.nguiElement.Add(new GameObject("hidden"));
        var said = play.Do("tap MainMenu/Quit", "tap PromoGames/Quit");
        Assert.Contains("Analytics event: MoreGameButtonYes yesbutton=3", said);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(CrossPromoBackFromAppication.nguiElement);
        Assert.True(Engine.QuitRequested);
    }
}
