/*
 * Keeps the game's menu screens and player roster in step with a set of shared string slots. Start
 * shows the main menu, then either saves the first twelve roster entries as JSON into
 * GenericVariables.playerData1 to playerData12, or reloads them from there if the first slot
 * already holds text. updatePlayerData unlocks one roster entry and saves the whole roster again.
 * The menu methods look up screens by name in UIMenus and turn their GameObjects on or off.
 * ShowMenu can first hide every screen, so only the requested one stays visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : GenericSingletonClass<UIManager>
{
    public GameObject DeadCombat1Btn;
    public UIFader UI_fader;
    /// <summary>
    /// Lookup table for ShowMenu, ShowMenuAfterCombats, CloseMenu and DisableAllScreens; a screen
    /// missing from this array can't be reached by name, even if it is also assigned to one of the
    /// named fields below.
    /// </summary>
    public UI_Screen[] UIMenus;
    public GameObject UserEnemyMessages;

    [Header("Main Menu")]
    public UI_Screen MainMenu;
    [Header("Pause Menu")]
    public UI_Screen PauseMenu;
    [Header("Player Selection Menu")]
    public UI_Screen PlayerSelectionMenu;
    [Header("Level Selection Menu")]
    public UI_Screen LevelSelectionMenu;
    [Header("Modes Selection Menu")]
    public UI_Screen ModesSelectionMenu;
    [Header("Versus Menu")]
    public UI_Screen VersusSelectionMenu;
    public GameObject hud;
    [Header("GameOver Menu")]
    public UI_Screen GameOverMenu;
    [Header("GameSuccess Menu")]
    public UI_Screen GameSuccessMenu;
    public GameObject TouchControls;

    [Header("All Scene Names")]
    public string backStage;
    public string dustystreet;
    public string gym;
    public string outside;
    public GameObject CombBTn;
    
    [Header("Drag All players Avatars")]
    public Sprite[] playersAvatars;
    public Image ComboAttackBar;
    public GameObject loadingscreeen;

    [Header("Players Data")]
    public List<PlayerInfo> playerInfoList = new List<PlayerInfo>();
    private void Awake()
    {
       
    }

    // Start is called before the first frame update
    void Start()
    {
        MainMenu.UI_Gameobject.SetActive(true);
        // Only the first slot is checked; if it equals string.Empty the roster is treated as never
        // saved and is written out, otherwise every slot is read back into the list.
        if (GenericVariables.playerData1 == string.Empty)
        {
            // The if-chain maps index x to slot x+1, e.g. x = 3 writes playerData4; with fewer
            // than twelve entries, the higher slots are left as they were.
            for (int x = 0; x < playerInfoList.Count; x++)
            {
                if (x==0)
                {
                    GenericVariables.playerData1 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 1)
                {
                    GenericVariables.playerData2 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 2)
                {
                    GenericVariables.playerData3 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 3)
                {
                    GenericVariables.playerData4 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 4)
                {
                    GenericVariables.playerData5 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 5)
                {
                    GenericVariables.playerData6 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 6)
                {
                    GenericVariables.playerData7 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 7)
                {
                    GenericVariables.playerData8 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 8)
                {
                    GenericVariables.playerData9 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 9)
                {
                    GenericVariables.playerData10 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 10)
                {
                    GenericVariables.playerData11 = JsonUtility.ToJson(playerInfoList[x]);
                }
                else if (x == 11)
                {
                    GenericVariables.playerData12 = JsonUtility.ToJson(playerInfoList[x]);
                }

                
            }
        }
        else
        {
            // Each entry in the list is replaced by a new PlayerInfo parsed from its slot, so
            // edits made in the Inspector are overwritten by the saved values.
            for (int x = 0; x < playerInfoList.Count; x++)
            {
                if (x == 0)
                {
                    playerInfoList[x]=JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData1);
                    
                }
                else if (x == 1)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData2);
                }
                else if (x == 2)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData3);
                }
                else if (x == 3)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData4);
                }
                else if (x == 4)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData5);
                }
                else if (x == 5)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData6);
                }
                else if (x == 6)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData7);
                }
                else if (x == 7)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData8);
                }
                else if (x == 8)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData9);
                }
                else if (x == 9)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData10);
                }
                else if (x == 10)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData11);
                }
                else if (x == 11)
                {
                    playerInfoList[x] = JsonUtility.FromJson<PlayerInfo>(GenericVariables.playerData12);
                }

            }
        }
        
    }
    /// <summary>
    /// Unlocks the entry at index and saves the roster again. An index outside the list throws
    /// before any slot is written.
    /// </summary>
    public void updatePlayerData(int index)
    {
        playerInfoList[index].locked = false;
        // Every entry is saved again, not only the unlocked one, using the same index-to-slot
        // mapping as Start.
        for (int x = 0; x < playerInfoList.Count; x++)
        {
            if (x == 0)
            {
                GenericVariables.playerData1 = JsonUtility.ToJson(playerInfoList[x]); 
            }
            else if (x == 1)
            {
                GenericVariables.playerData2 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 2)
            {
                GenericVariables.playerData3 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 3)
            {
                GenericVariables.playerData4 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 4)
            {
                GenericVariables.playerData5 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 5)
            {
                GenericVariables.playerData6 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 6)
            {
                GenericVariables.playerData7 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 7)
            {
                GenericVariables.playerData8 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 8)
            {
                GenericVariables.playerData9 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 9)
            {
                GenericVariables.playerData10 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 10)
            {
                GenericVariables.playerData11 = JsonUtility.ToJson(playerInfoList[x]);
            }
            else if (x == 11)
            {
                GenericVariables.playerData12 = JsonUtility.ToJson(playerInfoList[x]);
            }


        }
    }

    /// <summary>
    /// Activates the screen whose UI_Name equals name; with disableAllScreens true, all screens are
    /// hidden first, so it becomes the only one shown.
    /// </summary>
    public void ShowMenu(string name,bool disableAllScreens)
    {
        if (disableAllScreens)
        {
            DisableAllScreens();


        }
        GameObject menu = null;

        // The loop has no break, so if two screens share a name, the last one in UIMenus is the
        // one shown.
        foreach (UI_Screen screen in UIMenus)
        {
            if (screen.UI_Name == name)
            {
                menu = screen.UI_Gameobject;
            }
        }

        // menu also stays null when the matching screen has no GameObject assigned, which logs the
        // same message as an unknown name.
        if (menu != null)
            menu.SetActive(true);

        else
            Debug.Log("no menu found with name: " + name);


    }
    /// <summary>
    /// Both fader methods call UI_fader.Fade with the same final argument; they differ in the FADE
    /// direction and the middle argument, 2 for showing and 1 for hiding.
    /// </summary>
    public  void showFader()
    {
        UI_fader.Fade(UIFader.FADE.FadeIn, 2, .3f);
    }
    public void hideFader()
    {
        UI_fader.Fade(UIFader.FADE.FadeOut, 1, .3f);
    }

    /// <summary>
    /// Same lookup as ShowMenu, but nothing is hidden first, so the found screen opens on top of
    /// whatever is already active.
    /// </summary>
    public void ShowMenuAfterCombats(string name)
    {
        GameObject menu = null;

        foreach (UI_Screen screen in UIMenus)
        {
            if (screen.UI_Name == name)
            {
                menu = screen.UI_Gameobject;
            }
        }

        if (menu != null)
            menu.SetActive(true);

        else
            Debug.Log("no menu found with name: " + name);


    }

    /// <summary>
    /// Single-argument form used when only one screen should remain visible; same as ShowMenu(name,
    /// true).
    /// </summary>
    public void ShowMenu(string name)
    {
        ShowMenu(name, true);
    }
    /// <summary>
    /// Deactivates every screen with this name, not just the first; an unknown name does nothing
    /// and logs nothing.
    /// </summary>
    public void CloseMenu(string name)
    {
        foreach (UI_Screen screen in UIMenus)
        {
            if (screen.UI_Name == name)
            {
                screen.UI_Gameobject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Entries with no GameObject are logged by name and skipped, so one missing reference does not
    /// stop the other screens from being hidden.
    /// </summary>
    public void DisableAllScreens()
    {
        foreach (UI_Screen screen in UIMenus)
        {
            if(screen.UI_Gameobject != null)
            screen.UI_Gameobject.SetActive(false);

            else
                Debug.Log("Null ref found in UI with name: " + screen.UI_Name);
        }
    }
}

/// <summary>
/// Serializable so each name-to-GameObject pair can be set in the Inspector as an element of
/// UIMenus; UI_Name is the key matched by the menu methods.
/// </summary>
[System.Serializable]
public class UI_Screen
{
    public string UI_Name;
    public GameObject UI_Gameobject;
}
