/*
 * Sets up the versus screen before a fight. It shows the selected player model and an opponent
 * chosen from the level count, fills the HUD and spec panel from UIManager's avatar and info
 * lists, and requests a reward ad. The play button then shows the loading screen, resets
 * ScreenMessages.termCount and has GameLevelsManager generate the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class VsMenuManager : MonoBehaviour {

	[Header("Vs Players")]
	public GameObject[] players;

	[Header("Vs Enemies")]
	public GameObject[] enemies;

	[Header("Player Avatar in HUD")]
	public Image hudAvatar;
	public Image hudEnemyAvatar;

	[Header("Current Selected Player Specs")]
	public Image avatar;
	public Text Region,stars,playername,enemyname,playerpower,enemypower,playerhealth,enemyhealth;

	void OnEnable () {

		hideAllPlayers();

		// hideAllPlayers runs first, so only the chosen player and enemy are active afterwards.
		players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
		GenericSingletonClass <UIManager>.Instance.CloseMenu("Hud");

        // The opponent cycles with the level count: for example, userLevelChoiceCount 7 and
        // playersCount 5 give enemy index 2.
        GenericVariables.currentSelectedEnemy = (GenericVariables.userLevelChoiceCount % GenericVariables.playersCount);

        // If that opponent is the same fighter as the player, the last enemy in the array is used
        // instead (the one before it when the player is the last), so the player never faces itself.
        if (players[GenericVariables.currentSelectedPlayerIndex].name == enemies[GenericVariables.currentSelectedEnemy].name)
        {
            // Example with five enemies: the fallback is index 4, or index 3 when the player
            // shares the name of enemy 4.
            GenericVariables.currentSelectedEnemy = enemies.Length - (players[GenericVariables.currentSelectedPlayerIndex].name == enemies[enemies.Length - 1].name ? 2 : 1);
            enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        }
        else
        {
            GenericVariables.currentSelectedEnemy = (GenericVariables.userLevelChoiceCount % GenericVariables.playersCount);
            enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        }

        hudAvatar.sprite = GenericSingletonClass<UIManager>.Instance.playersAvatars[GenericVariables.currentSelectedPlayerIndex];
        // The enemy index is also used for playersAvatars and playerInfoList, so the enemies array
        // must follow the same order as those lists.
        hudEnemyAvatar.sprite = GenericSingletonClass<UIManager>.Instance.playersAvatars[GenericVariables.currentSelectedEnemy];

        playerDataShowCase();

        playername.text = GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].name + "";
        enemyname.text = GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedEnemy].name + "";

        MainMenuManager.Instance.ShowRewardAd();
	}


	private void playerDataShowCase(){

        // Health shown is stars + 5 and power is stars, so a 3-star fighter reads 8 and 3.
        playerhealth.text = (GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].stars + 5) + "";
        enemyhealth.text = (GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedEnemy].stars + 5) + "";

        playerpower.text = GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].stars + "";
        enemypower.text = GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedEnemy].stars + "";

        avatar.sprite = GenericSingletonClass<UIManager>.Instance.playersAvatars[GenericVariables.currentSelectedPlayerIndex];
        Region.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].region;
        stars.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].stars;

	}

	public void hideAllPlayers(){
		foreach(GameObject go in players)
		{
			go.SetActive(false);
		}

		foreach(GameObject go in enemies)
		{
			go.SetActive(false);
		}
	}



	public void onClickMPlayGame()
	{
        GenericSingletonClass<UIManager>.Instance.loadingscreeen.SetActive(true);
        ScreenMessages.termCount = 0;

		GlobalAudioPlayer.PlaySFX ("CharSelect");
		// The interstitial is requested only when an object tagged UI exists.
		GenericSingletonClass<GameLevelsManager>.Instance.GenerateGameLevel();

		if(GameObject.FindGameObjectWithTag ("UI") != null )
			MainMenuManager.Instance.ShowInterstitial();
	}


}
