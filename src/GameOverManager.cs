/*
 * Drives the end-of-fight panel. Enabling it silences the Music object's audio source, rings the
 * bell effect and hides the touch controls and HUD. It grows the panel in with iTween and sets the
 * progress bar from GenericVariables.userLevelChoiceCount. On level 1 it shows the rate-us prompt;
 * otherwise, when an object tagged UI exists, it schedules a reward ad two seconds later. The four
 * navigation handlers reset the time scale, swap panels on the UIManager singleton and load a
 * scene, and three of them show an interstitial first.
 */
using UnityEngine;
using UnityEngine.UI;
using BeatEmUpTemplate;

public class GameOverManager : MonoBehaviour {
	public Text Title, Score;
	public Image fillerGameProgress;
	public GameObject go;
	GameObject UI;
	public GameObject rateus;
	public GameObject main;

    void OnEnable()
    {
        
       GameObject.Find("Music").GetComponent<AudioSource>().enabled=false;
        FindObjectOfType<AudioPlayer>().playSFX("BELL");
        GenericSingletonClass<UIManager>.Instance.TouchControls.SetActive(false);
		GenericSingletonClass<UIManager>.Instance.hud.SetActive (false);
		// Starts the panel at zero scale so iTween can grow it to full size over two seconds.
		go.transform.localScale = new Vector3 (0, 0, 1);

		iTween.ScaleTo(go.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0f, "time", 2f));
		// Example: a userLevelChoiceCount of 6 fills a quarter of the bar.
		fillerGameProgress.fillAmount = (GenericVariables.userLevelChoiceCount)/24f;

		// On level 1 the rate-us prompt replaces the main panel, and RateIgnore later schedules
		// the ad that this branch skips.
		if (GenericVariables.userLevelChoice == 1) {
			main.SetActive (false);
			rateus.SetActive (true);
		}else{
		UI = GameObject.FindGameObjectWithTag ("UI");


		// UI is kept for onClickRewardVideo, which shows an ad only when this lookup found an
		// object tagged UI.
		if (UI!=null)
		{
			Invoke ("waitAndAd", 2f);
		}
		}
        // Requires SubLevelManager.displayercharacters to hold at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            FindObjectOfType<SubLevelManager>().displayercharacters[i].SetActive(false);
        }
    }

    void progress()
    {
    }

  
	void waitAndAd(){
		FindObjectOfType<AudioPlayer>().playMusic("Music");
		MainMenuManager.Instance.ShowRewardAd ();
	}
	
    public void onClickMainMenu()
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
        // Time scale is static and outlives a scene load, so it is set back to 1 before leaving
        // the panel.
        Time.timeScale = 1f;
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.SetActive(false);
        GenericSingletonClass<UIManager>.Instance.MainMenu.UI_Gameobject.SetActive(true);
        MainMenuManager.Instance.ShowInterstitial();
        Application.LoadLevel("MainMenu");
    
    }
    public void onClickPlayerSelection()
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
        Time.timeScale = 1f;
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.SetActive(false);
        GenericSingletonClass<UIManager>.Instance.MainMenu.UI_Gameobject.SetActive(false);
        GenericSingletonClass<UIManager>.Instance.PlayerSelectionMenu.UI_Gameobject.SetActive(true);
        Application.LoadLevel("MainMenu");
    }
    public void onclickReplay()
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
        Time.timeScale = 1f;
		ScreenMessages.termCount = 0;
        GlobalAudioPlayer.PlaySFX("ButtonStart");
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.SetActive(false);
        GenericSingletonClass<UIManager>.Instance.ShowMenu("HUD");
        MainMenuManager.Instance.ShowInterstitial();
        // Reloads the current scene index, replaying the same fight.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void onclickNextLevel()
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
        Time.timeScale = 1f;
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.SetActive(false);
        GenericSingletonClass<UIManager>.Instance.LevelSelectionMenu.UI_Gameobject.SetActive(true);
        // Writes shared state to PlayerPrefs before returning to the menu.
        saveData();
       ScreenMessages.termCount = 0;
        MainMenuManager.Instance.ShowInterstitial();
        Application.LoadLevel("MainMenu");
    }
    public void onClickRewardVideo()
    {
        Time.timeScale = 1f;
        if (UI!=null) {
			MainMenuManager.Instance.ShowRewardAd ();
	}
	}
	public void onClickRateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightinggame");
	}
	public void RateIgnore() {
		UI = GameObject.FindGameObjectWithTag ("UI");
	
		if (UI != null) {
			Invoke ("waitAndAd", 0.3f);

		}
	}
	public void saveData()
    {
        GenericVariables.saveDataToPrefs();
    }
}
