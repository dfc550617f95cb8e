/*
 * Pause and game-over menu buttons: enabling the menu freezes time and may show an interstitial,
 * and each button restores time, switches menu panels, loads a scene or asks MainMenuManager for
 * an ad.
 */
using UnityEngine;

public class PauseMenuManager : MonoBehaviour {

	public GameObject UI;

	void OnEnable (){
		// Setting timeScale to 0 freezes the game while this menu is open; onPlay, replay and the
		// main menu set it back to 1.
		Time.timeScale = 0;
		// UI caches the object tagged "UI"; the ad calls here and in onClickMoreGames run only
		// when it was found.
		UI = GameObject.FindGameObjectWithTag ("UI");
		if(UI != null)
			MainMenuManager.Instance.ShowInterstitial();
	}
	
	public void onClickMoreGames(){
		if(UI != null)
			MainMenuManager.Instance.GameOver ();
	}

	public void onClickMainMenu(){
		Time.timeScale = 1;
		GenericSingletonClass <UIManager>.Instance.GameOverMenu .UI_Gameobject.SetActive(false);
		GenericSingletonClass <UIManager>.Instance.MainMenu.UI_Gameobject.SetActive (true);
		Application.LoadLevel("MainMenu");
	}
	
	public void onclickReplay(){
		// Time.timeScale carries over into the reloaded scene, so it is reset before LoadLevel.
		Time.timeScale = 1;
		GenericSingletonClass <UIManager>.Instance.GameOverMenu. UI_Gameobject.SetActive(false);
		Application.LoadLevel(Application.loadedLevel);
		MainMenuManager.Instance.ShowInterstitial();
	}

	public void onclickNextLevel(){
		MainMenuManager.Instance.ShowInterstitial ();	
	}

	public void onClickRewardVideo(){
		MainMenuManager.Instance.ShowRewardAd ();
	}

	public void onPlay(){
		Time.timeScale = 1;	
	}




}
