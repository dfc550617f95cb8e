/*
 * Drives the fighter selection screen. A button click shows that fighter's model, avatar, region,
 * stars and price, and swaps between buy and select buttons by its lock flag. Selecting stores the
 * index in GenericVariables and saves prefs. Buying opens a confirmation dialog whose unlock
 * spends coins and updates UIManager's data and lock markers. It then closes the dialog, selects
 * the fighter and returns to the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerSelectionMenuManager : MonoBehaviour {
	
	[Header("Drag All players Here")]
	public GameObject[] players;
	[Header("Drag All players Avatars")]
	public Sprite[] playersAvatars;
	[Header("Players Avatars placement and Data")]
	public GameObject playerAvatarPlacement,regionPlacement,starsplacement;
	public GameObject buyBTN,selectBTN,ConfirmationDialog;
	public Text messageTOUser;
	public GameObject unlockBTN;

	public Text mainValue,dialogValue;
	/// <summary>
	/// Index being previewed; onClickSelectBTN and onClickUnLockPlayer act on it.
	/// </summary>
	public int temprarySelectedPlayer;
	public float temporaryPricePlayer = 200.0f ;

	private GameObject UI;

	void OnEnable () {
		hideAllPlayers();
		// Opening the screen previews the fighter already saved as selected.
		playerIMGBTNClicked(GenericVariables.currentSelectedPlayerIndex);
	}

	public void hideAllPlayers(){
		foreach(GameObject go in players)
		{	
			go.SetActive(false);
		}
	}

	public void onClickPlayerBTNs(int playerIndex){

		GlobalAudioPlayer.PlaySFX ("CharSelect");

		// Buttons pass 1-based numbers: button 1 previews index 0.
		temprarySelectedPlayer = playerIndex-1;

		hideAllPlayers();

		temporaryPricePlayer = GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].price ;

		playerIMGBTNClicked(temprarySelectedPlayer);
	}

	public void onClickSelectBTN(){

		GlobalAudioPlayer.PlaySFX ("CharSelect");

		GenericVariables.currentSelectedPlayerIndex  = temprarySelectedPlayer;

		selectBTN.GetComponentInChildren<Text>().text = "SELECTED";

		GenericVariables.saveDataToPrefs();

	}

	public void onClickBuyBTN(){

		GlobalAudioPlayer.PlaySFX ("CharSelect");

		ConfirmationDialog.SetActive(true);
		unlockBTN.SetActive(true);

	}

	public void onClickUnLockPlayer(){

		GlobalAudioPlayer.PlaySFX ("CharSelect");

		// Both checks must pass: enough coins and a fighter that is still locked. For example, 500
		// coins and a price of 200 leave 300.
		if (GenericVariables.totalCoins >= GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].price && GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].locked) {

			GenericVariables.totalCoins -= GenericSingletonClass <UIManager>.Instance.playerInfoList [temprarySelectedPlayer].price;
			messageTOUser.text = "Congrats! You Unlocked it";
            GenericSingletonClass<UIManager>.Instance.updatePlayerData(temprarySelectedPlayer);
			unlockBTN.SetActive(false);
			playerIMGBTNClicked (temprarySelectedPlayer);
			// Requires a PlayerLockStatus on this same object; it refreshes the lock markers after
			// the unlock.
			GetComponent<PlayerLockStatus>().UpdateStatus();
			GenericVariables.saveDataToPrefs ();
			StartCoroutine(waitandOff());
		} else {
			messageTOUser.text ="OOPS! Not Enough Coins";
		}
	}

	/// <summary>
	/// Staggers the close: the dialog goes off after 0.5 s and the selection follows 0.3 s later.
	/// After another 0.3 s this screen turns off and the main menu turns on.
	/// </summary>
	IEnumerator waitandOff(){
		yield return new WaitForSeconds(0.5f);
		ConfirmationDialog.SetActive (false);
		yield return new WaitForSeconds(0.3f);
		onClickSelectBTN ();
		yield return new WaitForSeconds(0.3f);
		this.gameObject.SetActive(false);
		GenericSingletonClass <UIManager>.Instance.MainMenu.UI_Gameobject.SetActive(true);
	}

	public void onClickRewardCoins(){
		UI = GameObject.FindGameObjectWithTag ("UI");
		if(UI != null)
			MainMenuManager.Instance.GameOver ();
	}

	private void playerIMGBTNClicked(int temprarySelectedPlayer){

		// The parameter shadows the field, so callers choose which index is shown. players and
		// UIManager's avatar and info lists must share one order.
		players[temprarySelectedPlayer].SetActive(true);
		playerAvatarPlacement.GetComponent<Image>().sprite = GenericSingletonClass <UIManager>.Instance.playersAvatars[temprarySelectedPlayer];
		regionPlacement.GetComponent<Text>().text =  GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].region;
		starsplacement.GetComponent<Text>().text =    GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].stars.ToString ();

		mainValue.text = "X " + GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].price + "";
		dialogValue.text = "X " + GenericSingletonClass <UIManager>.Instance.playerInfoList[temprarySelectedPlayer].price + "";

		if (GenericSingletonClass <UIManager>.Instance.playerInfoList [temprarySelectedPlayer].locked) {
			buyBTN.SetActive(true);
			selectBTN.SetActive(false);
		} else
		{
			buyBTN.SetActive(false);
			selectBTN.SetActive(true);
			// An unlocked fighter reads SELECTED only when it is the saved selection.
			if(GenericVariables.currentSelectedPlayerIndex == temprarySelectedPlayer)
			{
				selectBTN.GetComponentInChildren<Text>().text  = "SELECTED";
			}
			else
			{
				selectBTN.GetComponentInChildren<Text>().text  = "SELECT";
			}
		}
	}

}
