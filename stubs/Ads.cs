// Plain stand-ins for the ad and analytics services the game calls: Unity Analytics, Unity Ads
// (UnityEngine.Advertisements), Google AdMob (GoogleMobileAds.Api), Chartboost (ChartboostSDK) and
// Facebook Audience Network (AudienceNetwork). No network is reached: an ad whose id is empty
// never fills, one with an id loads on a later frame, and showing one prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Prints the event instead of sending it, and returns nothing, where Unity's
        /// Analytics.CustomEvent returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Print("Analytics event: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
namespace UnityEngine.EventSystems { public class EventSystem : MonoBehaviour { } }

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, bool> placements = new Dictionary<string, bool>();

        /// <summary>A placement with an id is ready from the frame after it is first asked for.</summary>
        public static bool IsReady(string placementId = "")
        {
            // In Unity Ads, IsReady without an id checks the default placement; in this stub an
            // empty id is never ready.
            if (string.IsNullOrEmpty(placementId)) return false;
            if (placements.TryGetValue(placementId, out var ready)) return ready;
            placements[placementId] = false;
            Engine.nextFrame.Add(() => placements[placementId] = true);
            return false;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Engine.Print("Unity Ads shown: " + placementId);
            placements.Remove(placementId);
            // The result is always Finished and is reported at once here, while Unity Ads reports
            // it when the ad closes, and it can also be Skipped or Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public int Height { get; }
        AdSize(int height) { Height = height; }
        /// <summary>
        /// The height is fixed at 50 here; AdMob's smart banner height depends on the device's
        /// screen.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize(50);
    }

    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class Reward : EventArgs { }

    /// <summary>Shared load behaviour of the AdMob stand-ins.</summary>
    public abstract class AdMobAd
    {
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load(string adUnitId)
        {
            loaded = false;
            Engine.nextFrame.Add(() =>
            {
                if (string.IsNullOrEmpty(adUnitId)) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }); return; }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        protected void Closed() => OnAdClosed?.Invoke(this, EventArgs.Empty);
        public bool IsLoaded() => loaded;
    }

    public class BannerView : AdMobAd
    {
        readonly string id;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; OnAdLoaded += (s, e) => Show(); }
        public void LoadAd(AdRequest request) => Load(id);
        public void Show() { if (loaded) Engine.Print("AdMob banner shown: " + id); }
        public void Hide() => Engine.Print("AdMob banner hidden");
    }

    public class InterstitialAd : AdMobAd
    {
        readonly string id;
        public InterstitialAd(string adUnitId) { id = adUnitId; }
        public void LoadAd(AdRequest request) => Load(id);

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("AdMob interstitial shown: " + id);
            Closed();
        }
    }

    public class RewardBasedVideoAd : AdMobAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        string id;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { id = adUnitId; Load(adUnitId); }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("AdMob rewarded video shown: " + id);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            Closed();
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() => name;
    }

    public class CBInPlay
    {
        internal CBLocation location;
        public void show() => Engine.Print("Chartboost in-play video shown: " + location);
    }

    /// <summary>Caching a location makes its ad available from a later frame.</summary>
    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation> didCloseInterstitial;

        static readonly HashSet<string> cached = new HashSet<string>();

        static void Cache(string kind, CBLocation location, Action loaded = null) =>
            Engine.nextFrame.Add(() => { cached.Add(kind + location); loaded?.Invoke(); });

        static bool Take(string kind, CBLocation location) => cached.Remove(kind + location);

        public static void cacheInterstitial(CBLocation location) => Cache("interstitial", location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains("interstitial" + location);

        public static void showInterstitial(CBLocation location)
        {
            if (!Take("interstitial", location)) return;
            Engine.Print("Chartboost interstitial shown: " + location);
            didCloseInterstitial?.Invoke(location);
        }

        public static void cacheRewardedVideo(CBLocation location) => Cache("rewarded", location, () => didCacheRewardedVideo?.Invoke(location));
        public static bool hasRewardedVideo(CBLocation location) => cached.Contains("rewarded" + location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!Take("rewarded", location)) return;
            Engine.Print("Chartboost rewarded video shown: " + location);
            // The reward amount is always 1 here, where Chartboost reports the amount set for the
            // location.
            didCompleteRewardedVideo?.Invoke(location, 1);
            didCloseRewardedVideo?.Invoke(location);
        }

        public static void cacheInPlay(CBLocation location) => Cache("inplay", location);
        public static CBInPlay getInPlay(CBLocation location) => Take("inplay", location) ? new CBInPlay { location = location } : null;
    }
}

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        readonly string placementId;
        bool loaded;

        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void LoadAd()
        {
            if (!string.IsNullOrEmpty(placementId)) Engine.nextFrame.Add(() => loaded = true);
        }

        public bool IsValid() => loaded;

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Engine.Print("Audience Network interstitial shown: " + placementId);
            return true;
        }
    }
}
