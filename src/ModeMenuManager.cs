/*
 * Runs the difficulty mode menu. Each activation highlights the first mode image, shows the
 * selected player's details and unlocks medium or hard once the previous mode's levels are all
 * reached. It then hides the locker over each unlocked mode one after another. Pressing a mode
 * stores its index for the level menu, and the confirm button shows the loading screen and loads
 * the gym scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
public class ModeMenuManager : MonoBehaviour {

    [Header("Modes Lockers")]
    public GameObject mediumLocker;
    public GameObject hardLocker;
    public GameObject hellLocker;

    public Image[] img;

    [Header("Current Selected Player Specs")]
    public Image avatar;
    public Text Region, stars;

    GameObject UI;
    //============== coins ====================
    public void onClickRewardCoins()
    { 
        MainMenuManager.Instance.GameOver();
    }
    //======================= common ============
    void assign()
    {

        // Reaching levelsCount in easy unlocks medium, and reaching it in medium unlocks hard;
        // when both hold, the highlight ends on hard because UpdateStatus(2) runs last.
        if (GenericVariables.easyModeCurrentLevel >= GenericVariables.levelsCount)
        {
            GenericVariables.mediumModeLocked=false;
            UpdateStatus(1);
        }
        if (GenericVariables.mediumCurrentLevel >= GenericVariables.levelsCount)
        {
            GenericVariables.hardModeLocked= false;
            UpdateStatus(2);
        }
    }
    /// <summary>
    /// Shows and animates only img[index], hiding and stopping the others; the loop covers three
    /// images, so img needs at least that many.
    /// </summary>
    public void UpdateStatus(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == index)
            {
                img[i].gameObject.SetActive(true);
                img[i].GetComponent<Animator>().enabled = true;
            }
            else
            {
                img[i].gameObject.SetActive(false);
                img[i].GetComponent<Animator>().enabled = false;
            }

        }
    }
    void OnEnable()
    {
        UpdateStatus(0);
        
        UI = GameObject.FindGameObjectWithTag("UI");
        
        // Invoke defers assign instead of calling it here, so the highlight set by UpdateStatus(0)
        // can move afterwards; the coroutine's first check waits 0.2 seconds, by which time the
        // flags set by assign can be seen.
        Invoke("assign",0);
        StartCoroutine(MenusLockingUnLocking2());
        playerDataShowCase();
    }

    void MenusLockingUnLocking()
    {
        if (!GenericVariables.mediumModeLocked)
        {
            mediumLocker.SetActive(false);
        }
        if (!GenericVariables.hardModeLocked)
        {
            hardLocker.SetActive(false);
        }
        if (!GenericVariables.hellModeLocked)
        {
            hellLocker.SetActive(false);
        }
    }

    IEnumerator MenusLockingUnLocking2()
    {
        // Lockers disappear 0.2 seconds apart and are only hidden here, never shown again.
        yield return new WaitForSeconds(0.2f);
        if (!GenericVariables.mediumModeLocked)
        {
            mediumLocker.SetActive(false);
        }
        yield return new WaitForSeconds(0.2f);
       
        if (!GenericVariables.hardModeLocked)
        {
            hardLocker.SetActive(false);
        }
        yield return new WaitForSeconds(0.2f);
       
        if (!GenericVariables.hellModeLocked)
        {
            hellLocker.SetActive(false);
        }
    }


    //===================  more games  ================
    public void onClickMoreGames()
    {

        // Acts only when an object tagged UI was found during OnEnable.
        if (UI != null)
        {
            MainMenuManager.Instance.GameOver();
        }
    }

    void playerDataShowCase()
    {
        avatar.sprite = GenericSingletonClass<UIManager>.Instance.playersAvatars[GenericVariables.currentSelectedPlayerIndex];
        Region.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].region;
        stars.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].stars;
    }

    //====================== identifying modes ===============
    public void OnClickModeClick(int mode)
    {
        GlobalAudioPlayer.PlaySFX("CharSelect");
        // Stored as 0 to 3 and read by the level menu to pick which progress and numbering to use.
        GenericVariables.currentSelectedMode = mode;
    }
    public void onClickMode()
    {
        //loading Screen
        GenericSingletonClass<UIManager>.Instance.loadingscreeen.SetActive(true);

        GlobalAudioPlayer.PlaySFX("CharSelect");
        SceneManager.LoadScene(GenericSingletonClass<UIManager>.Instance.gym);

    }
}
