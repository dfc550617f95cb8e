/*
 * Chooses which gameplay scene to load and settles the result of each fight. GenerateGameLevel
 * always loads the gym scene, while GenerateEnvironment maps userLevelChoice to a scene in pairs.
 * At fight end, onLevelEndGameStatus opens the success or failure panel and works out coins from
 * levelDone and the current mode's stored progress. On a first-time win it also advances that
 * progress. It then adds the coins to the total and saves all shared state through
 * GenericVariables. Scene names and menus come from the UIManager singleton, and
 * LevelWavesSystemDetails reads the enemy prefab arrays held here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameLevelsManager : GenericSingletonClass<GameLevelsManager> {

    [Header("Players in GamePlay")]
    public GameObject[] player;
    [Header("Enemies in GamePlay")]
    public GameObject[] enemy;
    [Header("Army of Ememies")]
    public GameObject[] Enemyarmy;
    [Header("Level Ememies")]
    public GameObject[] levelEnemies;

    /// <summary>
    /// Paid for a first-time win; lossCoins is paid for any loss and for any replay of a level
    /// already passed.
    /// </summary>
    private int winCoins = 20;
    private int lossCoins = 5;

    /// <summary>
    /// Entry point for starting a fight; it goes through the gym-only loader, not through
    /// GenerateEnvironment.
    /// </summary>
    public void GenerateGameLevel()
    {
        GenerateEnvironmentForWrestlingBattle();
    }

    void GenerateEnvironmentForWrestlingBattle()
    {
        Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.gym);
    }

    void GenerateEnvironment()
    {
        // A choice outside 1 to 10 matches no case and loads no scene, but the invoke below is
        // still scheduled.
        switch (GenericVariables.userLevelChoice)
        {
            case 1:
            case 2:
				Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.gym);

                break;
            case 3:
            case 4:
                Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.dustystreet);

                break;
            case 5:
            case 6:
				Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.backStage);

                break;
            case 7:
            case 8:
				Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.outside);

                break;
            case 9:
            case 10:
				Application.LoadLevel(GenericSingletonClass<UIManager>.Instance.dustystreet);

                break;
        }

        Invoke("showTargetedEnemiesArmy", 3f);

    }

    public void showTargetedEnemiesArmy()
    {
  
    }
    //Levels Buttons functions
    public void easyModeLevel()
    {
    }
    public void mediumModeLevel()
    {
    }
    public void hardModeLevel()
    {
    }
    public void hellModeLevel()
    {
    }


    //Game End
    public void onLevelEndGameStatus()
    {

        if (GenericVariables.levelDone)
        {
            GenericSingletonClass<UIManager>.Instance.GameSuccessMenu.UI_Gameobject.SetActive(true);
            GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.GetComponent<GameOverManager>().Title.text = "Level Suceeded";

        }
        else
        {
            GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.SetActive(true);
            
            GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.GetComponent<GameOverManager>().Title.text = "Level Failed";
        }
        ScreenMessages.termCount = 0;

        // Starts at the loss payout; only a win at or beyond the mode's stored progress raises it
        // to winCoins.
        int coinsEarned = lossCoins;

        // Example: mode 0, easy progress 3, choice 3 and levelDone true gives progress 4, 20 coins
        // and currentSelectedLevelNo up by one. Choice 2 with the same progress counts as a replay
        // and pays 5 even when won.
        if (GenericVariables.currentSelectedMode == 0)
        {
            if (GenericVariables.userLevelChoice < GenericVariables.easyModeCurrentLevel)
            {
                coinsEarned = lossCoins;
            }
            else if (GenericVariables.levelDone)
            {
                GenericVariables.easyModeCurrentLevel++;
                coinsEarned = winCoins;
                GenericVariables.currentSelectedLevelNo++;
            }
            else
            {
                coinsEarned = lossCoins;
            }


            // Winning level 15 leaves easy progress at 16, past the last level, so later fights of
            // level 15 are replays; only that win moves the player on to mode 1.
            if (GenericVariables.easyModeCurrentLevel > GenericVariables.levelsCount && coinsEarned == winCoins)
            {
                GenericVariables.easyModeCurrentLevel = GenericVariables.levelsCount + 1;
                GenericVariables.currentSelectedMode = 1;
            }
        }
        else if (GenericVariables.currentSelectedMode == 1)
        {
            Debug.Log("mode " + GenericVariables.currentSelectedMode);
            Debug.Log("meduim: " + GenericVariables.mediumCurrentLevel);
            Debug.Log("user: " + GenericVariables.userLevelChoice);
            // Same replay, win and loss rule as easy mode, checked against medium progress.
            if (GenericVariables.userLevelChoice < GenericVariables.mediumCurrentLevel)
            {
                coinsEarned = lossCoins;
            }
            else if (GenericVariables.levelDone)
            {
                Debug.Log("Done " + GenericVariables.levelDone);
                GenericVariables.mediumCurrentLevel++;
                coinsEarned = winCoins;
                GenericVariables.currentSelectedLevelNo++;
            }
            else
            {
                coinsEarned = lossCoins;
            }


            // Medium likewise stops at 16, and only the win of level 15 moves the player on to mode 2.
            if (GenericVariables.mediumCurrentLevel > GenericVariables.levelsCount && coinsEarned == winCoins)
            {
                GenericVariables.mediumCurrentLevel = GenericVariables.levelsCount + 1;
                GenericVariables.currentSelectedMode = 2;
            }
        }
        else if (GenericVariables.currentSelectedMode == 2)
        {
            // Same rule again for hard progress. The cap below runs without the coinsEarned test,
            // so it also clamps after a loss.
            if (GenericVariables.userLevelChoice < GenericVariables.hardModeCurrentLevel)
            {
                coinsEarned = lossCoins;
            }
            else if (GenericVariables.levelDone)
            {
                GenericVariables.hardModeCurrentLevel++;
                coinsEarned = winCoins;
                GenericVariables.currentSelectedLevelNo++;
            }
            else
            {
                coinsEarned = lossCoins;

            }


            // Hard progress also stops at 16; mode stays 2 here.
            if (GenericVariables.hardModeCurrentLevel > GenericVariables.levelsCount)
            {

                GenericVariables.hardModeCurrentLevel = GenericVariables.levelsCount + 1;
                GenericVariables.currentSelectedMode = 2;
            }
        }


        // Shows the payout, for example "X 20", then banks it and saves so that progress and coins
        // are written to PlayerPrefs.
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.GetComponent<GameOverManager>().Score.text = "X " + coinsEarned;

        GenericVariables.totalCoins += coinsEarned;
        GenericVariables.saveDataToPrefs();

    }
    /// <summary>
    /// Counts the score text up from 0 to scores, waiting 1/scores seconds per step so the count
    /// takes about a second; scores 20 gives 21 steps of 0.05 s. It then sets the final value and
    /// adds scores to totalCoins.
    /// </summary>
    IEnumerator scoreDisplay(int scores)
    {
        for (int i = 0; i <=scores; )
        {
            GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.GetComponent<GameOverManager>().Score.text = "X " + i++;
            yield return new WaitForSeconds(1f/scores);
        }
        GenericSingletonClass<UIManager>.Instance.GameOverMenu.UI_Gameobject.GetComponent<GameOverManager>().Score.text = "X " + scores;
        GenericVariables.totalCoins += scores;
    }
}
