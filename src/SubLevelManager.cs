/*
 * Sets up a level scene at start from the level number in GenericVariables.userLevelChoiceCount.
 * ActiveInMin maps that number to one of two environment roots. It switches on the matching
 * sub-level object and one of three patch objects. It then calls a mode method, which activates
 * and places the selected player, the selected enemy and a display character, and sets the
 * camera's horizontal limits. Every method computes the same sub-level index, so all arrays
 * indexed by it must line up entry for entry. Numbers above 45 match no branch and activate
 * nothing.
 */
using UnityEngine;

public class SubLevelManager : MonoBehaviour
{
    /// <summary>
    /// Each camera point needs at least two children: child 0's x becomes the camera's right limit
    /// and child 1's x its left limit.
    /// </summary>
    [Header("Camera Points")]
    public GameObject[] cameraPoints;
    public GameObject camera;
    [Header("Player Spawning Points")]
    public GameObject[] playerSpawningPoints;
    /// <summary>
    /// Indexed by GenericVariables.currentSelectedPlayerIndex; enemies is indexed by
    /// GenericVariables.currentSelectedEnemy.
    /// </summary>
    public GameObject[] players;
    [Header("Enemy Spawning Points")]
    public GameObject[] enemySpawningPoints;
    public GameObject[] enemies;
    /// <summary>
    /// Indexed by the sub-level index, like the spawn, camera and levels arrays.
    /// </summary>
    [Header("Dummy Display Characters")]
    public GameObject[] displayercharacters;
    public int indexTest;

    [Header("Level 1")]
    public GameObject level1;
    [Header("Level 1")]
    public GameObject level2;

    [Header("FPS Resolution Env 1 Level")]
    public GameObject[] levels1;
    public GameObject[] patches1;
    [Header("FPS Resolution Env 2 Level")]
    public GameObject[] levels2;
    public GameObject[] patches2;
    /// <summary>
    /// Keeps the sub-level index within 0–7, which the three patch ranges in ActiveInMin cover
    /// exactly; a larger value would give indexes that switch on no patch.
    /// </summary>
    public int localPatchLevels = 8;
    public int tempLevel;
    public int tempPlayer;
    public int tempEnemy;
    void Start()
    {
        ActiveInMin();
    }
    /// <summary>
    /// Level ranges pick the environment and mode: 1–8 first environment with mode1, 9–16 second
    /// with mode2, 17–24 first with mode3, 25–40 second with mode2, 41–45 first with mode1.
    /// </summary>
    void ActiveInMin()
    {
        if (GenericVariables.userLevelChoiceCount <= 8)
        {
            mode1();
            level1.SetActive(true);
            level2.SetActive(false);
            // For example, with levelsCount above 5, level 6 gives 5 % 8 = 5, so levels1[5] and
            // patches1[2]. A level number of 0 or less gives a negative index, because C# keeps
            // the sign in %, and the array access throws.
            int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[section].gameObject.SetActive(true);
            // Sections 0–2 share patch 0, 3–4 patch 1 and 5–7 patch 2, so a section in 0–7 turns
            // on exactly one patch.
            if (section >= 0 && section <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (section >= 3 && section <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (section >= 5 && section <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 8 && GenericVariables.userLevelChoiceCount <= 16)
        {
            mode2();
            level2.SetActive(true);
            level1.SetActive(false);
            // Level 11 with levelsCount above 10 gives 10 % 8 = 2, so levels2[2] and patches2[0].
            int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels2[section].gameObject.SetActive(true);
            if (section >= 0 && section <= 2)
            {
                patches2[0].SetActive(true);
            }
            else if (section >= 3 && section <= 4)
            {
                patches2[1].SetActive(true);
            }
            else if (section >= 5 && section <= 7)
            {
                patches2[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 16 && GenericVariables.userLevelChoiceCount <= 24)
        {
            level1.SetActive(true);
            level2.SetActive(false);
            mode3();
            int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[section].gameObject.SetActive(true);
            if (section >= 0 && section <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (section >= 3 && section <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (section >= 5 && section <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 24 && GenericVariables.userLevelChoiceCount <= 40)
        {
            // This range spans sixteen numbers, so the index wraps: with levelsCount above 33,
            // levels 26 and 34 both give section 1.
            level2.SetActive(true);
            level1.SetActive(false);
            mode2();
            int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels2[section].gameObject.SetActive(true);
            if (section >= 0 && section <= 2)
            {
                patches2[0].SetActive(true);
            }
            else if (section >= 3 && section <= 4)
            {
                patches2[1].SetActive(true);
            }
            else if (section >= 5 && section <= 7)
            {
                patches2[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 40 && GenericVariables.userLevelChoiceCount <= 45)
        {
            // With levelsCount above 44, levels 41–45 give sections 0–4, so only patches1[0] or
            // patches1[1] can come on here.
            level1.SetActive(true);
            level2.SetActive(false);
            mode1();
            int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[section].gameObject.SetActive(true);
            if (section >= 0 && section <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (section >= 3 && section <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (section >= 5 && section <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Places everything for the current sub-level; mode2 and mode3 have identical bodies.
    /// </summary>
    public void mode1()
    {

        int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        // The spawn point becomes the player's position, which the display character's placement
        // below reads.
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[section].transform.position;

        //camera
        camera.SetActive(true);
        // The camera object must carry a CameraFollow component, which is looked up again for each
        // assignment.
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[section].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[section].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        // The enemy stands 5 units left of the spawn point on x.
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[section].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[section].gameObject.SetActive(true);
        // The player was just moved to the spawn point, so this puts the display character on the
        // same spot as the enemy.
        displayercharacters[section].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);

    }
    /// <summary>
    /// Same steps as mode1, used for levels 9–16 and 25–40.
    /// </summary>
    public void mode2()
    {
        int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[section].transform.position;

        //camera
        camera.SetActive(true);
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[section].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[section].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[section].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[section].gameObject.SetActive(true);
        displayercharacters[section].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);
    }
    /// <summary>
    /// Same steps as mode1, used for levels 17–24.
    /// </summary>
    public void mode3()
    {
        int section = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[section].transform.position;

        //camera
        camera.SetActive(true);
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[section].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[section].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[section].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[section].gameObject.SetActive(true);
        displayercharacters[section].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);
    }
   

}
