using UnityEngine;

/// <summary>
/// Runs once at Start. It turns on the scenery section, its patch and the characters for
/// GenericVariables.userLevelChoiceCount, so those objects should start inactive in the scene.
/// </summary>
public class SubLevelManager : MonoBehaviour
{
    [Header("Camera Points")]
    public GameObject[] cameraPoints;
    public GameObject camera;
    [Header("Player Spawning Points")]
    public GameObject[] playerSpawningPoints;
    public GameObject[] players;
    [Header("Enemy Spawning Points")]
    public GameObject[] enemySpawningPoints;
    public GameObject[] enemies;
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
    /// This is the divisor for the section index. Levels, spawn points, camera points and display
    /// figures are all indexed by the result, so each array needs at least this many entries.
    /// </summary>
    public int localPatchLevels = 8;
    public int tempLevel;
    public int tempPlayer;
    public int tempEnemy;
    void Start()
    {
        ActiveInMin();
    }
    void ActiveInMin()
    {
        // Counts map to bands: 1–8 use environment 1 with mode1, 9–16 environment 2 with mode2,
        // 17–24 environment 1 with mode3, 25–40 environment 2 with mode2, and 41–45 environment 1
        // with mode1. Counts above 45 set nothing up.
        if (GenericVariables.userLevelChoiceCount <= 8)
        {
            mode1();
            level1.SetActive(true);
            level2.SetActive(false);
            // Section index is (count − 1) % 15 % localPatchLevels, so with the default 8 it runs
            // 0–7. Example: count 20 gives 19 % 15 = 4, then 4 % 8 = 4, which is section 4 with
            // patch 1.
            int a = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[a].gameObject.SetActive(true);
            // Sections 0–2 share patch 0, 3–4 use patch 1 and 5–7 use patch 2. An index of 8 or
            // more can only occur if localPatchLevels is raised, and it turns on no patch.
            if (a >= 0 && a <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (a >= 3 && a <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (a >= 5 && a <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 8 && GenericVariables.userLevelChoiceCount <= 16)
        {
            mode2();
            level2.SetActive(true);
            level1.SetActive(false);
            int b = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels2[b].gameObject.SetActive(true);
            if (b >= 0 && b <= 2)
            {
                patches2[0].SetActive(true);
            }
            else if (b >= 3 && b <= 4)
            {
                patches2[1].SetActive(true);
            }
            else if (b >= 5 && b <= 7)
            {
                patches2[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 16 && GenericVariables.userLevelChoiceCount <= 24)
        {
            level1.SetActive(true);
            level2.SetActive(false);
            mode3();
            int c = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[c].gameObject.SetActive(true);
            if (c >= 0 && c <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (c >= 3 && c <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (c >= 5 && c <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 24 && GenericVariables.userLevelChoiceCount <= 40)
        {
            level2.SetActive(true);
            level1.SetActive(false);
            mode2();
            int d = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels2[d].gameObject.SetActive(true);
            if (d >= 0 && d <= 2)
            {
                patches2[0].SetActive(true);
            }
            else if (d >= 3 && d <= 4)
            {
                patches2[1].SetActive(true);
            }
            else if (d >= 5 && d <= 7)
            {
                patches2[2].SetActive(true);
            }
        }
        else if (GenericVariables.userLevelChoiceCount > 40 && GenericVariables.userLevelChoiceCount <= 45)
        {
            level1.SetActive(true);
            level2.SetActive(false);
            mode1();
            int e = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
            levels1[e].gameObject.SetActive(true);
            if (e >= 0 && e <= 2)
            {
                patches1[0].SetActive(true);
            }
            else if (e >= 3 && e <= 4)
            {
                patches1[1].SetActive(true);
            }
            else if (e >= 5 && e <= 7)
            {
                patches1[2].SetActive(true);
            }
        }
    }
    /// <summary>
    /// mode1, mode2 and mode3 do the same work. They place the chosen fighter on the section's
    /// spawn point, set the camera limits, then put the opponent and the display figure 5 units to
    /// the fighter's left.
    /// </summary>
    public void mode1()
    {

        int a = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[a].transform.position;

        //camera
        camera.SetActive(true);
        // Child 0 of the section's camera point gives the right limit and child 1 gives the left,
        // so that child order must be kept in the scene.
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[a].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[a].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[a].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[a].gameObject.SetActive(true);
        // This reads the fighter's position set above, so it must run after that move. It lands on
        // spawn + (−5, 0, 0), the same spot as the opponent.
        displayercharacters[a].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);

    }
    public void mode2()
    {
        int a = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[a].transform.position;

        //camera
        camera.SetActive(true);
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[a].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[a].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[a].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[a].gameObject.SetActive(true);
        displayercharacters[a].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);
    }
    public void mode3()
    {
        int a = (GenericVariables.userLevelChoiceCount - 1) % GenericVariables.levelsCount % localPatchLevels;
        //Instantiate char
        players[GenericVariables.currentSelectedPlayerIndex].SetActive(true);
        players[GenericVariables.currentSelectedPlayerIndex].transform.position = playerSpawningPoints[a].transform.position;

        //camera
        camera.SetActive(true);
        camera.GetComponent<CameraFollow>().MaxRight = cameraPoints[a].transform.GetChild(0).transform.position.x;
        camera.GetComponent<CameraFollow>().MinLeft = cameraPoints[a].transform.GetChild(1).transform.position.x;


        //enemy
        enemies[GenericVariables.currentSelectedEnemy].SetActive(true);
        enemies[GenericVariables.currentSelectedEnemy].transform.position = playerSpawningPoints[a].transform.position + new Vector3(-5, 0, 0);

        //Display
        displayercharacters[a].gameObject.SetActive(true);
        displayercharacters[a].transform.position = players[GenericVariables.currentSelectedPlayerIndex].transform.position + new Vector3(-5, 0, 0);
    }
   

}
