/*
 * Holds the game's shared state in static fields that are read and written across scenes: sound,
 * coins, mode locks, per-mode level progress, the player's choices and twelve player-data strings.
 * Static fields last through scene loads but not through an app restart. saveDataToPrefs copies
 * the fields into PlayerPrefs, and loadDataFromPrefs reads them back under keys named after each
 * field. Each load falls back to the field's current value when a key is absent, so a first run
 * keeps the initial values shown here.
 */
using UnityEngine;

public class GenericVariables {

    
    public static bool isSoundOn = true;
    /// <summary>
    /// Stored as a float with SetFloat; onLevelEndGameStatus adds 20 or 5 to it after each fight.
    /// </summary>
    public static float totalCoins = 50;
    public static bool isfirstTime = true;
    public static bool easyModeLocked = false;
    /// <summary>
    /// Only easy mode starts unlocked.
    /// </summary>
    public static bool mediumModeLocked = true;
    public static bool hardModeLocked = true;
    public static bool hellModeLocked = true;
    public static int combatVariety = 0;

    public static string playerData1;
    public static string playerData2;
    public static string playerData3;
    public static string playerData4;
    public static string playerData5;
    public static string playerData6;
    public static string playerData7;
    public static string playerData8;
    public static string playerData9;
    public static string playerData10;
    public static string playerData11;
    public static string playerData12;

    public static int currentSelectedPlayerIndex = 0;
	/// <summary>
	/// Mode index: 0 is easy, 1 medium, 2 hard and 3 hell, as the branches in GameLevelsManager and
	/// LevelWavesSystemDetails read it.
	/// </summary>
	public static int currentSelectedMode = 0;
    /// <summary>
    /// Per-mode progress is the next level not yet won; it starts at 1 and onLevelEndGameStatus
    /// caps it at levelsCount + 1.
    /// </summary>
    public static int easyModeCurrentLevel = 1;
    public static int mediumCurrentLevel = 1;
    public static int hardModeCurrentLevel = 1;
    public static int hellModeCurrentLevel = 1;
	public static int currentSelectedLevelNo = 0;
	/// <summary>
	/// Each mode holds 15 levels; end-of-fight progress stops at 16 once level 15 is won.
	/// </summary>
	public const int levelsCount = 15;
	public const int playersCount = 12;
    /// <summary>
    /// The level the player picked; when it is lower than the mode's progress, a fight counts as a
    /// replay and pays only the loss coins.
    /// </summary>
    public static int userLevelChoice = 1;
    /// <summary>
    /// Divided by 24 to fill the game-over progress bar.
    /// </summary>
    public static int userLevelChoiceCount = 1;
	public static int currentSelectedEnemy = 0;
    /// <summary>
    /// Read at fight end to choose the success or failure panel and to decide whether progress
    /// advances.
    /// </summary>
    public static bool levelDone = false;

    public static void saveDataToPrefs()
    {
		PlayerPrefs.SetString ("playerData1", playerData1);
		PlayerPrefs.SetString ("playerData2", playerData2);
		PlayerPrefs.SetString ("playerData3", playerData3);
		PlayerPrefs.SetString ("playerData4", playerData4);
		PlayerPrefs.SetString ("playerData5", playerData5);
		PlayerPrefs.SetString ("playerData6", playerData6);
		PlayerPrefs.SetString ("playerData7", playerData7);
		PlayerPrefs.SetString ("playerData8", playerData8);
		PlayerPrefs.SetString ("playerData9", playerData9);
		PlayerPrefs.SetString ("playerData10", playerData10);
		PlayerPrefs.SetString ("playerData11", playerData11);
		PlayerPrefs.SetString ("playerData12", playerData12);

		// Booleans are stored as integers: Convert.ToInt32 writes true as 1 and false as 0.
		PlayerPrefs.SetInt ("isfirstTime", System.Convert.ToInt32 (isfirstTime));
		PlayerPrefs.SetInt ("currentSelectedPlayerIndex", currentSelectedPlayerIndex);
        PlayerPrefs.SetInt("easyModeLocked", System.Convert.ToInt32(easyModeLocked));
        PlayerPrefs.SetInt("mediumModeLocked", System.Convert.ToInt32(mediumModeLocked));
        PlayerPrefs.SetInt("hardModeLocked", System.Convert.ToInt32(hardModeLocked));
        PlayerPrefs.SetInt("hellModeLocked", System.Convert.ToInt32(hellModeLocked));
       
        PlayerPrefs.SetInt("easyModeCurrentLevel", easyModeCurrentLevel);
        PlayerPrefs.SetInt("mediumCurrentLevel", mediumCurrentLevel);
        PlayerPrefs.SetInt("hardModeCurrentLevel", hardModeCurrentLevel);
       
		PlayerPrefs.SetInt ("currentSelectedLevelNo", currentSelectedLevelNo);
		currentSelectedLevelNo = PlayerPrefs.GetInt("currentSelectedLevelNo", currentSelectedLevelNo);
		PlayerPrefs.SetInt ("isSoundOn", System.Convert.ToInt32 (isSoundOn));
		PlayerPrefs.SetFloat ("totalCoins", totalCoins);
    }


    public static void loadDataFromPrefs()
    {
		// Each GetString passes the current field as its default, so a missing key leaves the
		// field unchanged.
		playerData1 = PlayerPrefs.GetString ("playerData1", playerData1);
		playerData2 =PlayerPrefs.GetString ("playerData2", playerData2);
		playerData3 = PlayerPrefs.GetString ("playerData3", playerData3);
		playerData4 = PlayerPrefs.GetString ("playerData4", playerData4);
		playerData5 = PlayerPrefs.GetString ("playerData5", playerData5);
		playerData6 = PlayerPrefs.GetString ("playerData6", playerData6);
		playerData7 = PlayerPrefs.GetString ("playerData7", playerData7);
		playerData8 = PlayerPrefs.GetString ("playerData8", playerData8);
		playerData9 = PlayerPrefs.GetString ("playerData9", playerData9);
		playerData10 = PlayerPrefs.GetString ("playerData10", playerData10);
		playerData11 = PlayerPrefs.GetString ("playerData11", playerData11);
		playerData12 = PlayerPrefs.GetString ("playerData12", playerData12);
		// Convert.ToBoolean turns any nonzero stored integer back into true.
		isfirstTime = System.Convert.ToBoolean(PlayerPrefs.GetInt("isfirstTime", System.Convert.ToInt32(isfirstTime)));
		currentSelectedPlayerIndex = PlayerPrefs.GetInt ("currentSelectedPlayerIndex", currentSelectedPlayerIndex);
        easyModeLocked = System.Convert.ToBoolean(PlayerPrefs.GetInt("easyModeLocked", System.Convert.ToInt32(easyModeLocked)));
        mediumModeLocked = System.Convert.ToBoolean(PlayerPrefs.GetInt("mediumModeLocked", System.Convert.ToInt32(mediumModeLocked)));
        hardModeLocked = System.Convert.ToBoolean(PlayerPrefs.GetInt("hardModeLocked", System.Convert.ToInt32(hardModeLocked)));
        hellModeLocked = System.Convert.ToBoolean(PlayerPrefs.GetInt("hellModeLocked", System.Convert.ToInt32(hellModeLocked)));
       
	
		easyModeCurrentLevel = PlayerPrefs.GetInt("easyModeCurrentLevel", easyModeCurrentLevel);
		mediumCurrentLevel = PlayerPrefs.GetInt("mediumCurrentLevel", mediumCurrentLevel);
		hardModeCurrentLevel = PlayerPrefs.GetInt("hardModeCurrentLevel", hardModeCurrentLevel);
		hellModeCurrentLevel= PlayerPrefs.GetInt("hellModeCurrentLevel", hellModeCurrentLevel);
		currentSelectedLevelNo = PlayerPrefs.GetInt("currentSelectedLevelNo", currentSelectedLevelNo);
		isSoundOn = System.Convert.ToBoolean(PlayerPrefs.GetInt("isSoundOn", System.Convert.ToInt32(isSoundOn)));
		totalCoins = PlayerPrefs.GetFloat("totalCoins", totalCoins);

    }
}
