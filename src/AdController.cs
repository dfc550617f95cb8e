/*
 * Chooses and shows ads according to the game state in AdConstants. ChangeState gates on
 * AdConstants.shoudDisplayAds (except for the rewarded and more-games states), sets showAd, and
 * passes that state's configured value string on. DecideandCallAd splits the string on '+' and
 * calls ShowAd for each numeric code in order, but only while showAd stays true. ShowAd maps each
 * code to a listener component on the object tagged "UI".
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class AdController : MonoBehaviour {

	int try3Times = 0;
	bool isShowCrossPromoAd = false;
	void Start () 
	{
		StartCoroutine("Hold");
	}



	IEnumerator Hold() 
	{
		yield return new WaitForSeconds(2);
	}

	public void ChangeState() {
		// The rewarded and more-games states skip the display gate. Every other state returns here
		// when AdConstants disallows ads.
		if (AdConstants.currentState == AdConstants.States.OnRewarded){
			//deciding ad won't work here beacause there is dependency of user relying. He will click on no thank you button.
		}else if(AdConstants.currentState != AdConstants.States.OnMoreGames){
			if (AdConstants.shoudDisplayAds() == false) {
				return;
			} 
		}

		// This must be set before DecideAd, because DecideandCallAd's loop runs only while showAd
		// is true. Code 20 in ShowAd clears it to cut the chain short.
		AdConstants.showAd = true;
		switch (AdConstants.currentState) {
		case AdConstants.States.OnGameOver:
			DecideAd (AdConstants.onGameoverValues);
			break;
		case AdConstants.States.OnHalfSummaryMenu:
			DecideAd (AdConstants.onHalfSummaryMenuValues);
			break;
		case AdConstants.States.OnPause:
			DecideAd (AdConstants.onPauseValues);
			break;
		case AdConstants.States.OnPlaying:
			DecideAd (AdConstants.onPlayingValues);
			break;
		case AdConstants.States.OnMainMenu:
			DecideAd (AdConstants.onMainMenuValues);
			break;
		case AdConstants.States.OnBecomeActive:
			DecideAd (AdConstants.onBecomeActiveValues);
			break;
		case AdConstants.States.OnRewarded:
			// This flag lets code 20 in ShowAd tell that the current chain came from a rewarded
			// request.
			AdConstants.isRewardedAd = true;
			DecideAd (AdConstants.onRewardedValues);
			break;
		case AdConstants.States.OnMoreGames:
			MoreGames ();
			break;
		}
	}

	void DecideAd(String value){
		DecideandCallAd (value);
	}

	public void MoreGames() { 
		ShowMoreGames();
	}

	public void RequestBannerAd() {
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().RequestBannerAd  ();
	}

	public void ShowBannerAd() {
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().ShowBannerAd ();
	}

	public void HideBannerAd()
	{
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().HideBannerAd ();

	}

	public void ShowMoreGames() { //Displays MoreGames Preference specified by the developer
		// Value 0 opens nothing, 1 opens the developer account link, and 2 opens the promoted game
		// link. Any other value does nothing.
		switch (AdConstants.moreGamesPreferenceItem) {
		case 0:
			//Do nothing
			break;
		case 1:
			Application.OpenURL (AdConstants.developerAccountLink);
			break;
		case 2:
			Application.OpenURL (AdConstants.promotedGameLink);
			break;
		}
	}

	public void DecideandCallAd(String value){
		// For example, "8+10+20" calls ShowAd(8), ShowAd(10) and then ShowAd(20). An empty or
		// non-numeric piece, such as one left by a trailing '+', makes Int32.Parse throw.
		string[] adsValues = value.Split ('+');
		for(int adIterator=0;AdConstants.showAd && adIterator < adsValues.Length ;adIterator++){ 
			ShowAd(Int32.Parse(adsValues [adIterator]));
		}
	}

	public void ShowAd(int value) {
		Debug.Log ("///////////// the decide ad case is . "+value);
		// Codes 1 to 11 pick a provider and ad kind, and 20 is the rewarded fallback. Unlisted
		// codes do nothing.
		switch (value) {
		case 1:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().ShowStaticAd ();
			break;

		case 2:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<FacebookAdListener> ().ShowStaticAd ();
			break;

		case 3:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<ChartboostAdListener> ().ShowInterstitalAd ();
			break;

		case 4:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().ShowVideoAd ();
			break;

		case 5:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<FacebookAdListener> ().ShowVideoAd ();
			break;

		case 6:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<ChartboostAdListener> ().ShowVideoAd ();
			break;

		case 7:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<UnityAdListener> ().ShowVideoAd ();
			break;

		case 8:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdmobAdListener> ().ShowRewardedAd ();
			break;

		case 9:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<ChartboostAdListener> ().ShowRewardedVideoAd ();
			break;

		case 10:
			GameObject.FindGameObjectWithTag ("UI").GetComponent<UnityAdListener> ().ShowRewardedVideoAd ();
			break;
		case 11:
			Instantiate(Resources.Load("CrossPromoPrefab/FeatureGameBannerCanvas"));
			Debug.Log (" hello tester "); break;
		// Code 20 acts only during a rewarded chain. It clears both flags, so the loop in
		// DecideandCallAd stops, and it shows the no-video alert. In any other chain it is
		// ignored.
		case 20:
			if (AdConstants.isRewardedAd) {
				AdConstants.isRewardedAd = false;
				AdConstants.showAd = false;
				NoRewardedAdAvailable ();
			}
			break;
		}
	}

	public void NoRewardedAdAvailable (){
		// A second alert is not created while an object tagged NoAdsAlert exists.
		if (GameObject.FindGameObjectWithTag ("NoAdsAlert") == null) {
			NoVideoAlertDialogManager.descriptionText = "No video ad available at this time.";
			Instantiate (Resources.Load ("Menus/NoVideoAlert"));
		}
	}

	public void GaveReward(){
		// The flag makes each rewarded view pay once. The first call adds 20 test coins and clears
		// it, so later calls add nothing until the flag is set again.
		if (AdConstants.sawRewardedAd) {
			AdConstants.sawRewardedAd = false;
			AdConstants.testCoins = AdConstants.testCoins+20;
			if (GameObject.FindGameObjectWithTag ("Header") != null) {
			}
		}
	}
}
