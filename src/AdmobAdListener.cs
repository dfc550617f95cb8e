/*
 * Wraps Google Mobile Ads for a banner, a static interstitial, a video interstitial and a rewarded
 * video, using the IDs held in AdConstants. Awake preloads the static interstitial and the
 * rewarded video. The banner and the video interstitial are only created the first time a show
 * call finds none loaded. Each interstitial show call displays an ad if one is loaded, clears
 * AdConstants.showAd, and then requests a new ad. Banner loads and rewards are passed on through
 * BannerCanvasScreenAdjustment, the OnLoadedBannerTrue event and the AdController on the object
 * tagged "UI".
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAdListener : MonoBehaviour
{
	private BannerView bannerView;
	/// <summary>
	/// RewardBasedVideoAd.Instance returns the same object on every reload, so this flag keeps its
	/// handlers from being subscribed more than once, which would grant one reward several times.
	/// </summary>
	bool rewardBasedEventHandlersSet = false;
	bool firstTimeBannerLoad = false;
	/// <summary>
	/// Kept so the closed handler can reload with this same request instead of building a new one.
	/// </summary>
	AdRequest rewardedAdRequest;
	InterstitialAd interstitialStatic, interstitialVideo;
	RewardBasedVideoAd rewardBasedVideo;
	public static AdPosition adposition;

	public delegate void LoadedBannerTrue();
	public static event LoadedBannerTrue OnLoadedBannerTrue;
	public delegate void LoadedBannerFalse();
	public static event LoadedBannerFalse OnLoadedBannerFalse;

	void Awake()
	{

		RequestStaticAd();
		RequestAdmobRewardedAd();
		adposition = AdPosition.TopLeft;
		
	}
	void Start()
	{
	}
	/// <summary>
	/// The two requests differ only by the "npa" extra, which is added when the "userConsent"
	/// PlayerPrefs value is 1 or has never been set (it defaults to 1).
	/// </summary>
	private AdRequest CreateAdRequest()
	{
		AdRequest request;

		if (AdConstants.userConsentFunc())
		{
			request = new AdRequest.Builder()
				.AddExtra("npa", "1")
 					.Build();
		}
		else
		{
			request = new AdRequest.Builder()
				.Build();
		}


		return request;
	}
	public void RequestBannerAd()
	{
		adposition = AdPosition.TopLeft;
		
		// ShowBannerAd only calls this when no banner exists, so normally one BannerView is
		// created.
		bannerView = new BannerView(AdConstants.admobBannerID, AdSize.SmartBanner,AdPosition.Top);
		BannerCanvasScreenAdjustment.bannerHeight = AdSize.SmartBanner.Height;
		bannerView.LoadAd(CreateAdRequest());
		bannerView.OnAdLoaded += Banner_OnAdLoaded;
	}
	public void ShowBannerAd()
	{
		if (bannerView != null) {
			bannerView.Show ();
			BannerCanvasScreenAdjustment.bannerHeight = AdSize.SmartBanner.Height;
	
		} else {
			// When no banner exists yet, this call creates and loads one instead of calling Show.
			RequestBannerAd ();
		}

	}
	public void HideBannerAd()
	{
		if(bannerView!=null){
			bannerView.Hide();
		}


	}
	void Banner_OnAdLoaded(object sender, EventArgs e)
	{
		
				// Set even with no canvas listening, so canvases enabled later use the banner layout.
				BannerCanvasScreenAdjustment.banneravailable=true;
				if (OnLoadedBannerTrue != null) {
					OnLoadedBannerTrue();

				}


	}

	private void RequestStaticAd()
	{
		interstitialStatic = new InterstitialAd(AdConstants.admobStaticID);
		interstitialStatic.OnAdClosed += Interstitial_OnAdLoaded;
		interstitialStatic.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitialStatic.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitialStatic.LoadAd(CreateAdRequest());
	}
	public void ShowStaticAd()
	{
		Debug.Log("Admob Ad static ");
		if (interstitialStatic != null && interstitialStatic.IsLoaded())
		{
			Debug.Log("Admob Ad static iINSIDE");
			interstitialStatic.Show();
			AdConstants.showAd = false;
		}
		// Runs whether or not an ad was shown, and replaces the previous interstitial object with
		// a new one.
		RequestStaticAd();
	}
	private void RequestVideoAd()
	{
		interstitialVideo = new InterstitialAd(AdConstants.admobVideoID);
		interstitialVideo.OnAdClosed += Interstitial_OnAdLoaded;
		interstitialVideo.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitialVideo.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitialVideo.LoadAd(CreateAdRequest());
	}
	public void ShowVideoAd()
	{

		if (interstitialVideo != null && interstitialVideo.IsLoaded())
		{
			interstitialVideo.Show();
			AdConstants.showAd = false;
		}
		// Awake does not preload this ad, so the first call only starts a load.
		RequestVideoAd();
	}

	void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{
	}

	void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
	}


	void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
	}
	private void RequestAdmobRewardedAd()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardedAdRequest = CreateAdRequest();
		rewardBasedVideo.LoadAd(rewardedAdRequest,AdConstants.admobRewardedID);
		if (!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedEventHandlersSet = true;
		}
	}

	public void ShowRewardedAd()
	{

		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			AdConstants.showAd = false;



			rewardBasedVideo.Show();
		}
		else
		{
			// When nothing is loaded, this call only requests an ad and nothing is shown this
			// time.
			RequestAdmobRewardedAd();
		}

	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		AdConstants.isRewardedAd = false;
		AdConstants.sawRewardedAd = true;


		// This call requires an active object tagged "UI" that has an AdController component.
		GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{

	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{

	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		if (rewardBasedVideo != null)
		{
			// Reloads the ad so that the next ShowRewardedAd has one ready. The handlers added on
			// the first request stay attached.
			rewardBasedVideo.LoadAd(rewardedAdRequest, AdConstants.admobRewardedID);
		}
	}
}
