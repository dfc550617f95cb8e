/*
 * Keeps one static and one video AudienceNetwork interstitial loaded from Awake on. Each Show
 * method shows its ad only when it is non-null and valid, clears AdConstants.showAd when it does,
 * and then replaces it with a newly loaded one.
 */
using UnityEngine;
using AudienceNetwork;

public class FacebookAdListener : MonoBehaviour
{
	InterstitialAd interstitialStatic, interstitialVideo;

	void Awake()
	{
		RequestStaticAd();
		RequestVideoAd();
	}

	private void RequestStaticAd()
	{
		interstitialStatic = new InterstitialAd(AdConstants.facebookStaticID);
		interstitialStatic.LoadAd();
	}

	public void ShowStaticAd()
	{
		if (interstitialStatic != null && interstitialStatic.IsValid())
		{
			interstitialStatic.Show();
			AdConstants.showAd = false;
		}
		// A fresh interstitial is requested after every call, shown or not.
		RequestStaticAd();
	}

	private void RequestVideoAd()
	{
		interstitialVideo = new InterstitialAd(AdConstants.facebookVideoID);
		interstitialVideo.LoadAd();
	}

	public void ShowVideoAd()
	{
		if (interstitialVideo != null && interstitialVideo.IsValid())
		{
			interstitialVideo.Show();
			AdConstants.showAd = false;
		}
		RequestVideoAd();
	}
}
