/*
 * Drives the level grid for the selected difficulty mode, reading shared progress from
 * GenericVariables. Each time the panel is enabled it shows the chosen player's avatar, region and
 * stars. It then resets every button to locked, unlocks those up to the mode's current level,
 * marks the furthest one and places the arrow above it. A button press checks the level against
 * the same progress, stores the choice and a running level count across modes, and swaps this
 * panel for the versus selection panel. Modes are compared as 0 easy, 1 medium, 2 hard and 3 hell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelectionMenuManager : MonoBehaviour {

    [Header("Current Selected Player Specs")]
    public Image avatar;
    public Text Region, stars;

    /// <summary>
    /// Swapped onto each button's base image: locked on every button first, unlocked on reached
    /// levels, and selected on the furthest reached one.
    /// </summary>
    [Header("Sprites")]
    public Sprite locked;
    public Sprite unlocked;
    public Sprite selected;
    /// <summary>
    /// Moved to sit 20 units above the furthest unlocked button; it stays where it was when no
    /// level is unlocked.
    /// </summary>
    public GameObject arrow;


    /// <summary>
    /// Buttons in grid order, where index i stands for the i-th level of the current mode, so the
    /// array needs at least levelsCount entries, each with a LevelStatusOnMenus and a child Text.
    /// </summary>
    [Header("Levels BTNs")]
    public GameObject[] level;

    //=================   default  ===================================
    void assign()
    {
    }
    /// <summary>
    /// Runs on every activation, so the player panel and grid are rebuilt from current progress
    /// each time the menu is shown; the interstitial request comes after the grid is set up.
    /// </summary>
    void OnEnable()
    {
        Invoke("assign", 0.5f);
        playerDataShowCase();

        lockUnLockedLevels();

        MainMenuManager.Instance.ShowInterstitial();

    }
    






    //===============   To lunch a level   =============

    public void OnClickLevelBTN(int levelno)
    {
        
        // The sound plays even when the pressed level is still locked and nothing else happens.
        GlobalAudioPlayer.PlaySFX("CharSelect");

        //=====  easy =====
        if (GenericVariables.currentSelectedMode == 0)
        {
            // levelno is 1-based within the mode and is accepted while it does not exceed the
            // levels reached; e.g. with easyModeCurrentLevel 3, levels 1 to 3 open and level 4 is
            // ignored.
            if (levelno <= GenericVariables.easyModeCurrentLevel)
            {
                GenericVariables.userLevelChoice = levelno;
                GenericVariables.userLevelChoiceCount=levelno;
                GenericSingletonClass<UIManager>.Instance.VersusSelectionMenu.UI_Gameobject.SetActive(true);   //reached the last character selection menu
                GenericSingletonClass<UIManager>.Instance.LevelSelectionMenu.UI_Gameobject.SetActive(false);
            }

        }

        //===== medium =====
        else if (GenericVariables.currentSelectedMode == 1)
        {
            if (levelno <= GenericVariables.mediumCurrentLevel)
            {
                GenericVariables.userLevelChoice = levelno;
                // The count adds one block of levelsCount for each mode before this one; e.g. with
                // levelsCount 15, medium level 4 gives 19, hard adds 30 and hell adds 45.
                GenericVariables.userLevelChoiceCount = levelno+GenericVariables.levelsCount;

                GenericSingletonClass<UIManager>.Instance.VersusSelectionMenu.UI_Gameobject.SetActive(true);   //reached the last character selection menu
                GenericSingletonClass<UIManager>.Instance.LevelSelectionMenu.UI_Gameobject.SetActive(false);
            }
        }
        //===== hard =====
        else if (GenericVariables.currentSelectedMode == 2)
        {
            if (levelno <= GenericVariables.hardModeCurrentLevel)
            {
                GenericVariables.userLevelChoice = levelno;
                GenericVariables.userLevelChoiceCount = levelno+2*GenericVariables.levelsCount;

                GenericSingletonClass<UIManager>.Instance.VersusSelectionMenu.UI_Gameobject.SetActive(true);   //reached the last character selection menu
                GenericSingletonClass<UIManager>.Instance.LevelSelectionMenu.UI_Gameobject.SetActive(false);
            }
        }

        //===== hell =====
        else if (GenericVariables.currentSelectedMode == 3)
        {
            if (levelno <= GenericVariables.hellModeCurrentLevel)
            {
                GenericVariables.userLevelChoice = levelno;
                GenericVariables.userLevelChoiceCount = levelno+3*GenericVariables.levelsCount;
                GenericSingletonClass<UIManager>.Instance.VersusSelectionMenu.UI_Gameobject.SetActive(true);   //reached the last character selection menu
                GenericSingletonClass<UIManager>.Instance.LevelSelectionMenu.UI_Gameobject.SetActive(false);
            }
        }


      
    }








    //======================= Lock them first =========================
    void lockThem()
    {
        // Puts every button in the locked look before any unlocking, so buttons opened for another
        // mode or earlier progress don't stay open.
        for (int i = 0; i < GenericVariables.levelsCount; i++)
        {
            level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = locked;
            level[i].GetComponent<LevelStatusOnMenus>().lockIMG.gameObject.SetActive(true);
            

        }
    }


    /// <summary>
    /// Both checks run for each button: indices below the current level unlock, and the one at
    /// current level minus one also gets the selected sprite and the arrow. E.g. current level 3
    /// unlocks indices 0 to 2 and marks index 2, while a current level of 0 unlocks nothing and
    /// moves no arrow.
    /// </summary>
    void lockUnLockedLevels()
    {

        lockThem();

        //======================== EASY ========================
        if (GenericVariables.currentSelectedMode == 0)
        {
            //freeing the ones given
            for (int i = 0; i < GenericVariables.levelsCount; i++)
            {
                // The label and levelNo are 1-based while i is 0-based.
                level[i].GetComponentInChildren<Text>().text = (i + 1) + "";
                level[i].GetComponent<LevelStatusOnMenus>().levelNo = i + 1;

                if (i < GenericVariables.easyModeCurrentLevel)
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = unlocked;
                    level[i].GetComponent<LevelStatusOnMenus>().lockIMG.gameObject.SetActive(false);
                }
                if (i == (GenericVariables.easyModeCurrentLevel - 1))
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = selected;
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(level[i].GetComponent<RectTransform>().anchoredPosition.x, level[i].GetComponent<RectTransform>().anchoredPosition.y + 20);
                    
                }
            }



        }
        //======================= MEDIUM =========================
        else if (GenericVariables.currentSelectedMode == 1)
        {
            for (int i = 0; i < GenericVariables.levelsCount; i++)
            {
                Debug.Log("Coming: " + GenericVariables.mediumCurrentLevel);


                // Medium labels and numbers continue after easy's, starting at levelsCount + 1.
                level[i].GetComponentInChildren<Text>().text = (GenericVariables.levelsCount + (i + 1)) + "";
                level[i].GetComponent<LevelStatusOnMenus>().levelNo = (GenericVariables.levelsCount + (i + 1));

                if (i < GenericVariables.mediumCurrentLevel)
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = unlocked;
                    level[i].GetComponent<LevelStatusOnMenus>().lockIMG.gameObject.SetActive(false);
                }
                if (i == (GenericVariables.mediumCurrentLevel - 1))
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = selected;
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(level[i].GetComponent<RectTransform>().anchoredPosition.x, level[i].GetComponent<RectTransform>().anchoredPosition.y + 20);
                }
            }

        }
        //======================= HARD =========================
        else if (GenericVariables.currentSelectedMode == 2)
        {
            for (int i = 0; i < GenericVariables.levelsCount; i++)
            {
                // Hard shows labels 31 to 45 and stores them as levelNo.
                level[i].GetComponentInChildren<Text>().text = (30+(i + 1)) + "";
                level[i].GetComponent<LevelStatusOnMenus>().levelNo = (30 + (i + 1));

                if (i < GenericVariables.hardModeCurrentLevel)
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = unlocked;
                    level[i].GetComponent<LevelStatusOnMenus>().lockIMG.gameObject.SetActive(false);
                }
                if (i == (GenericVariables.hardModeCurrentLevel - 1))
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = selected;
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(level[i].GetComponent<RectTransform>().anchoredPosition.x, level[i].GetComponent<RectTransform>().anchoredPosition.y + 20);
                }
            }
        }
        //======================= HELL =========================
        else if (GenericVariables.currentSelectedMode == 3)
        {
            for (int i = 0; i < GenericVariables.levelsCount; i++)
            {
                level[i].GetComponentInChildren<Text>().text = (i+1) + "";
                // Hell's label restarts at 1 while its levelNo starts at 46.
                level[i].GetComponent<LevelStatusOnMenus>().levelNo = (45 + (i + 1));

                if (i < GenericVariables.hellModeCurrentLevel)
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = unlocked;
                    level[i].GetComponent<LevelStatusOnMenus>().lockIMG.gameObject.SetActive(false);
                }
                if (i == (GenericVariables.hellModeCurrentLevel - 1))
                {
                    level[i].GetComponent<LevelStatusOnMenus>().baseImg.sprite = selected;
                    arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(level[i].GetComponent<RectTransform>().anchoredPosition.x, level[i].GetComponent<RectTransform>().anchoredPosition.y + 20);
                }
            }
        }

}





	void Start () {
		
	}
	
	
	void Update () {
		
	}

     /// <summary>
     /// Looks up the avatar and stats by currentSelectedPlayerIndex, which must be a valid index
     /// into both UIManager lists; concatenating with an empty string turns region and stars into
     /// text.
     /// </summary>
     void playerDataShowCase()
    {
        avatar.sprite = GenericSingletonClass<UIManager>.Instance.playersAvatars[GenericVariables.currentSelectedPlayerIndex];
        Region.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].region;
        stars.text = "" + GenericSingletonClass<UIManager>.Instance.playerInfoList[GenericVariables.currentSelectedPlayerIndex].stars;
    }
    
}
