/*
 * Wraps the Chartboost SDK at its default location for interstitials, rewarded videos and in-play
 * videos, and listens to its static events while the component is enabled. Each show method shows
 * only what is already cached, clears AdConstants.showAd when it does show, and requests another
 * cache. Reward handling sets sawRewardedAd, clears isRewardedAd and calls GaveReward on the
 * AdController tagged "UI".
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostAdListener : MonoBehaviour
{
	private CBInPlay skippableVideoAd;
	private CBInPlay unskippableVideoAd;

    void Start()
    {
	}

    void OnEnable()
    {
        // Handlers are attached here and detached in OnDisable in matching pairs, so a disabled or
        // destroyed listener stops receiving the SDK's static events.
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
    }

    void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
    }

    public void LoadInterstitalAd()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void ShowInterstitalAd()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            AdConstants.showAd = false;
        }
		// Caching runs whether or not an ad was shown, so a later call can find one ready.
		LoadInterstitalAd();
    }

    public void LoadRewardedVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    public void ShowRewardedVideoAd()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            AdConstants.showAd = false;
            Chartboost.showRewardedVideo(CBLocation.Default); 
        }
        else
        {
            // When nothing is cached this only requests one; nothing is shown on this call, and
            // the caller has to call again.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
    }

    //called when you finish watching a rewarded video ad from Charboost
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        // Completing a rewarded video grants the reward without checking isRewardedAd.
        AdConstants.sawRewardedAd = true;
            AdConstants.isRewardedAd = false;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();

    }

    void didCloseRewardedVideo(CBLocation obj)
    {
        Debug.Log("/////////// charboost rewarded ad closed. ");
    }

    void didCacheRewardedVideo(CBLocation obj)
    {
        Debug.Log("/////////// charboost rewarded ad loaded. ");
    }

    public void LoadVideoAd()
    {
        Chartboost.cacheInPlay(CBLocation.Default);
    }

    public void ShowVideoAd()
    {
        skippableVideoAd = Chartboost.getInPlay(CBLocation.Default);
        // getInPlay yields null when no in-play ad is cached, in which case only a new cache
        // request is made.
        if (skippableVideoAd != null)
        {
            AdConstants.showAd = false;
            skippableVideoAd.show();
        }
        LoadVideoAd();
    }
    void didCloseInterstitial(CBLocation location)
    {
        // A closed interstitial counts as a reward only when isRewardedAd was set before it was
        // shown.
        if (AdConstants.isRewardedAd)
        {
            AdConstants.sawRewardedAd = true;
            AdConstants.isRewardedAd = false;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();
        }
    }
}
