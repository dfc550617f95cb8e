using UnityEngine;

/// <summary>
/// Entry point of the screens into the ad layer: each call names the situation in
/// AdConstants.currentState and lets the AdController beside it decide the ad.
/// </summary>
public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager Instance;

	void Awake () {
		Instance = this;
	}

	public void ShowInterstitial () {
		AdConstants.currentState = AdConstants.States.OnMainMenu;
		GetComponent<AdController> ().ChangeState ();
	}

	public void ShowRewardAd () {
		AdConstants.currentState = AdConstants.States.OnRewarded;
		GetComponent<AdController> ().ChangeState ();
	}

	public void GameOver () {
		AdConstants.currentState = AdConstants.States.OnGameOver;
		GetComponent<AdController> ().ChangeState ();
	}
}
