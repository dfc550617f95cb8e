using System.Xml.XPath;
using UnityEngine;
using UnityEngine.UI;

#if UNITY_ADS
	using UnityEngine.Advertisements;
#endif


public class AdConstants
{
	public enum States { OnGameOver, OnPlaying, OnBecomeActive, OnPause, OnMainMenu, OnMoreGames ,OnHalfSummaryMenu, Default, OnRewarded }
	// Each value is the ShowAd code of its network; the last three have no case in ShowAd.
	public enum AdType { AdmobAd = 1, FacebookAd = 2, ChartboostAd = 3, UnityAd = 7, FeatureAd = 11, VungleAd = 21, AdcolonyAd = 22, HeyzapAd = 23 }

	public static int[] localAdShow = { 1, 1, 1 };
	public static int crossbannertimefromxml = 10;
	public static string admobBannerID = string.Empty;
	public static string admobStaticID = string.Empty;
	public static string admobVideoID = string.Empty;
	public static string admobRewardedID = string.Empty;
	public static string unityAppID = string.Empty;
	public static string unityVideoID = string.Empty;
	public static string unityRewardedVideoID = string.Empty;
	public static string facebookBannerID = string.Empty;
	public static string facebookStaticID = string.Empty;
	public static string facebookVideoID = string.Empty;
	public static string chartboostAppID = string.Empty;
	public static string chartboostAppSignature = string.Empty;
	public static int testCoins = 10;
	public static States currentState;
	public static int adGlobalPriority = 0;
	public static string packageName = string.Empty;
	public static int adAfterPlay = 0;
	public static float timeToDelayAds = 15f;
	public static float timeWhenLastAdShowed = 0f;
	public static int moreGamesPreferenceItem = 0;
	public static string promotedGameLink = string.Empty;
	public static string developerAccountLink = string.Empty;
	public static bool isfirstTime = true;
	public static bool userConsent = false;
	public static int adPriorityNumber = 0;
	public static bool showAd = false;
	public static bool isRewardedAd = false;
	public static bool sawRewardedAd = false;
	public static bool shouldBannerAdDisplay = false;
	public static string onBecomeActiveValues = string.Empty;
	public static string onMainMenuValues = string.Empty;
	public static string onPlayingValues = string.Empty;
	public static string onPauseValues = string.Empty;
	public static string onHalfSummaryMenuValues = string.Empty;
	public static string onGameoverValues = string.Empty;
	public static string onRewardedValues = string.Empty;
	public static string onMoreGamesValues = string.Empty;
	public static int onGameoverIsGlobalPriorityOn = 0;
	public static int shouldBannerShowInMatch = 0;
	public static string[] crossPromoArray = {string.Empty, string.Empty,string.Empty, string.Empty};
	public static string[] crosspromogamenamesArray= {string.Empty, string.Empty,string.Empty, string.Empty};
	

	public static bool userConsentFunc(){
		if(PlayerPrefs.GetInt ("userConsent", 1) == 1)
			return true;
		else 
			return false;
	}

	public static bool shoudDisplayPolicies(){
		if (PlayerPrefs.GetInt ("PrivacyPolicy", 1) == 1)
			return true;
		else
			return false;
	}

	public static bool shoudDisplayAds(){
		if (PlayerPrefs.GetInt ("ADS_KEY", 1) == 1)
			return true;
		else 
			return false;
	}

	public static void disableAds(){
		PlayerPrefs.SetInt ("ADS_KEY", 0);
		PlayerPrefs.Save ();
	}
}
