/*
 * Checks start-up: the ad configuration is copied into AdConstants, the privacy dialog is handled,
 * and the game moves on to MainMenu at a set time. The ads XML can be served over HTTP, and the
 * bundled file is used when the server cannot be reached. These tests build Play directly rather
 * than with Play.Menu, so they can observe the moments before the main menu appears. Bundled holds
 * the text of the shipped AdsConfig.xml, which the served document is built from.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

public class BootTests
{
    static readonly string Bundled = File.ReadAllText(Path.Combine(Engine.ResourcesPath, "AdsConfig.xml"));

    /// <summary>
    /// The default Play prefs file already answers the privacy question, so no dialog appears. The
    /// scene is still Loading at 5.5 s and becomes MainMenu by 6.2 s, which is why Play.Menu waits
    /// 6.2 s.
    /// </summary>
    [Fact]
    public void BootFillsTheAdConfigurationAndOpensTheMainMenuAfterSixSeconds()
    {
        using var play = new Play();
        play.Do("wait 1");
        Assert.InRange(Play.Get<UnityEngine.UI.Image>("LoadingScreen/Bar").fillAmount, 0.25f, 0.35f);
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.fightinggame", "https://play.google.com/store/apps/developer?id=Example+Studio", "https://play.google.com/store/apps/details?id=com.example.promotedgame" },
            new[] { AdConstants.packageName, AdConstants.developerAccountLink, AdConstants.promotedGameLink });
        // Each entry is the per-state value list read from the configuration, compared as text.
        Assert.Equal(new[] { "1+3", "4+6+1", "1+3", "1+2+3+7", "1+5", "1", "8+10+9+20" },
            new[] { AdConstants.onBecomeActiveValues, AdConstants.onGameoverValues, AdConstants.onHalfSummaryMenuValues, AdConstants.onMainMenuValues, AdConstants.onPauseValues, AdConstants.onPlayingValues, AdConstants.onRewardedValues });
        Assert.Equal(1, AdConstants.moreGamesPreferenceItem);
        Assert.Equal(new[] { "admob-banner-placeholder", "admob-static-placeholder", "admob-video-placeholder", "admob-rewarded-placeholder", "unity-app-placeholder", "unity-video-placeholder", "unity-rewarded-placeholder", "facebook-banner-placeholder", "facebook-static-placeholder", "facebook-video-placeholder", "chartboost-app-placeholder", "chartboost-signature-placeholder" },
            new[] { AdConstants.admobBannerID, AdConstants.admobStaticID, AdConstants.admobVideoID, AdConstants.admobRewardedID, AdConstants.unityAppID, AdConstants.unityVideoID, AdConstants.unityRewardedVideoID, AdConstants.facebookBannerID, AdConstants.facebookStaticID, AdConstants.facebookVideoID, AdConstants.chartboostAppID, AdConstants.chartboostAppSignature });
        Assert.Equal((2, 15f, 1), (AdConstants.adAfterPlay, AdConstants.timeToDelayAds, AdConstants.shouldBannerShowInMatch));
        Assert.NotNull(GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>());
        Assert.Null(GameObject.Find("PrivacyPolicy"));

        play.Do("wait 4.5");
        Assert.Equal("Loading", Play.Scene);
        play.Do("wait 0.7");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.NotNull(GameObject.FindGameObjectWithTag("UI"));
    }

    /// <summary>
    /// A first start has an empty prefs file, so the dialog holds the game in the Loading scene
    /// with no UI object even after 6.5 s. Answering OK logs an event with the value 2, saves
    /// PrivacyPolicy "0" and userConsent "1", and the next start with that file skips the dialog.
    /// Answering No saves PrivacyPolicy "0" without userConsent.
    /// </summary>
    [Fact]
    public void PrivacyAnswersAreSavedAndTheDialogIsNotShownOnTheNextStart()
    {
        string prefs;
        using (var play = new Play(firstStart: true))
        {
            play.Do("wait 6.5");
            Assert.Equal("Loading", Play.Scene);
            Assert.Null(GameObject.FindGameObjectWithTag("UI"));
            var said = play.Do("tap PrivacyPolicy/Policy", "tap PrivacyPolicy/OK");
            Assert.Contains("OpenURL: https://docs.google.com/document/d/PRIVACY_POLICY_DOC_ID_2/edit?usp=sharing", said);
            Assert.Contains("Analytics event: OkButtonClickedPrivacyPolicy okButtonClickedprivacypolicy=2", said);
            Assert.Equal("MainMenu", Play.Scene);
            Assert.NotNull(GameObject.FindGameObjectWithTag("UI"));
            // SavedPrefs reads the prefs file back, mapping each key to its stored value.
            var saved = Play.SavedPrefs(play.Prefs);
            Assert.Equal(("0", "1"), (saved["PrivacyPolicy"], saved["userConsent"]));
            prefs = play.Prefs;
        }
        using (var next = new Play(prefs))
        {
            next.Do("wait 1");
            Assert.Null(GameObject.Find("PrivacyPolicy"));
            Assert.NotNull(GameObject.FindGameObjectWithTag("UI"));
        }
        using (var no = new Play(firstStart: true))
        {
            Assert.Contains("Analytics event: NoButtonClickedPrivacyPolicy", no.Do("wait 1", "tap PrivacyPolicy/No"));
            Assert.Equal("MainMenu", Play.Scene);
            var saved = Play.SavedPrefs(no.Prefs);
            Assert.Equal("0", saved["PrivacyPolicy"]);
            Assert.False(saved.ContainsKey("userConsent"));
        }
    }

    /// <summary>
    /// The served document changes two values, reverses the dict order and puts an unknown dict
    /// first. The test passes only if each dict is found by its first key wherever it sits and the
    /// unknown one is skipped. Values that were not changed, such as the developer link and the
    /// banner flag, still come through from the served copy.
    /// </summary>
    [Fact]
    public void EachPlistDictIsKnownByItsFirstKeyInAnyOrder()
    {
        var doc = new XmlDocument();
        doc.LoadXml(Bundled.Replace("admob-static-placeholder", "served-static").Replace("4+6+1", "6+4"));
        var array = doc.GetElementsByTagName("array")[0];
        // ChildNodes is a live list, so it is copied and reversed before any node is removed;
        // removing nodes while enumerating it would skip nodes.
        var dicts = array.ChildNodes.Cast<XmlNode>().Reverse().ToList();
        foreach (var d in dicts) array.RemoveChild(d);
        // AppendChild returns the node it appended, so InnerXml fills the new dict.
        array.AppendChild(doc.CreateElement("dict")).InnerXml = "<key>unknown</key><string>x</string>";
        foreach (var d in dicts) array.AppendChild(d);
        using var server = new Server(new Dictionary<string, byte[]> { ["ads.xml"] = Encoding.UTF8.GetBytes(doc.OuterXml) });
        using var play = new Play(ads: server.Url + "ads.xml");
        // 4.9 s stays below the 5 s point at which the bundled file is used instead.
        play.Do("wait 4.9");
        Assert.Equal("served-static", AdConstants.admobStaticID);
        Assert.Equal("6+4", AdConstants.onGameoverValues);
        Assert.Equal("https://play.google.com/store/apps/developer?id=Example+Studio", AdConstants.developerAccountLink);
        Assert.Equal(1, AdConstants.shouldBannerShowInMatch);
        Assert.NotNull(GameObject.FindGameObjectWithTag("UI"));
    }

    /// <summary>
    /// Server() with no files only reserves a port and listens on nothing, so the fetch fails. At
    /// 4.8 s the AdMob static ID is not yet filled and there is no UI object; by 5.2 s the bundled
    /// values are in place and the UI exists.
    /// </summary>
    [Fact]
    public void WithTheServerDownTheBundledConfigurationIsUsedAfterFiveSeconds()
    {
        using var down = new Server();
        using var play = new Play(ads: down.Url + "ads.xml");
        play.Do("wait 4.8");
        Assert.Equal("", AdConstants.admobStaticID);
        Assert.Null(GameObject.FindGameObjectWithTag("UI"));
        play.Do("wait 0.4");
        Assert.Equal("admob-static-placeholder", AdConstants.admobStaticID);
        Assert.NotNull(GameObject.FindGameObjectWithTag("UI"));
    }
}
