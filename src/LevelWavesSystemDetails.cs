/*
 * Fills the level's enemy waves when the component starts. It takes the EnemyWaveSystem on the
 * same object, spawns the selected boss inactive at bossPOS and appends it to the last wave. It
 * then spawns army soldiers for the current mode's progress level and spreads them over the first
 * waves. Prefabs come from the GameLevelsManager singleton, indexed by
 * GenericVariables.currentSelectedEnemy, so that index must be valid for both its enemy and
 * Enemyarmy arrays. EnemySpawn enables this component two seconds after its own Start, and Start
 * runs only once the component is enabled.
 */
using UnityEngine;

public class LevelWavesSystemDetails : MonoBehaviour {

    /// <summary>
    /// Overwritten in Start with the EnemyWaveSystem on this object, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public EnemyWaveSystem enemyWaveSystem;

    [Header("Boss Position in Game Level")]
    public GameObject bossPOS;
    [Header("Army POS")]
    public GameObject[] enemyArmyPOS;

    // Use this for initialization
    void Start () {
        // Must run before both add methods, since both write into this system's EnemyWaves.
        enemyWaveSystem = GetComponent<EnemyWaveSystem>();
        
        addBossOnList();
        addEnemyArmyOnList();
        
    }

    public void addBossOnList()
    {
        GameObject boss = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.enemy[GenericVariables.currentSelectedEnemy]);
        boss.transform.position = bossPOS.transform.position;
        boss.SetActive(false);
        // The boss joins the final wave; when there are exactly three waves, that is the same wave
        // as soldier 6.
        enemyWaveSystem.EnemyWaves[enemyWaveSystem.EnemyWaves.Length - 1].EnemyList.Add(boss);
               
    }
    public void addEnemyArmyOnList()
    {
        // Picks the progress for the current mode; any mode other than 0 to 3 adds no army.
        if (GenericVariables.currentSelectedMode == 0)
        {
            addArmyEnemiesOnLevel(GenericVariables.easyModeCurrentLevel);
        }
        else if (GenericVariables.currentSelectedMode == 1)
        {
            addArmyEnemiesOnLevel(GenericVariables.mediumCurrentLevel);
        }
        else if (GenericVariables.currentSelectedMode == 2)
        {
            addArmyEnemiesOnLevel(GenericVariables.hardModeCurrentLevel);
        }
        else if (GenericVariables.currentSelectedMode == 3)
        {
            addArmyEnemiesOnLevel(GenericVariables.hellModeCurrentLevel);
        }
    }
    
    /// <summary>
    /// Levels 1 to 10 all run the same placement, one copy per pair. Any other level, including 11
    /// to 15 and the capped 16, adds no soldiers.
    /// </summary>
    void addArmyEnemiesOnLevel(int level)
    {
        if (level == 1 || level == 2)
        {
            int wave = 0;
            // Seven soldiers per level use wave indexes 0 to 2, so EnemyWaves needs at least three
            // entries.
            for(int soldierIndex = 0; soldierIndex < 7; soldierIndex++)
            {
                // The wave rises at soldiers 3 and 6: soldiers 0 to 2 go to wave 0, 3 to 5 to wave 1,
                // and 6 to wave 2.
                if (soldierIndex == 3)
                {
                    wave++;
                }else if(soldierIndex==6)
                {
                    wave++;
                }
            
                GameObject soldier = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.Enemyarmy[GenericVariables.currentSelectedEnemy]);
                soldier.transform.position = enemyArmyPOS[soldierIndex].transform.position;
                // Every soldier starts inactive except soldier 0, which is live from the start;
                // the rest stay inactive in their wave lists.
                soldier.SetActive(false);
                if (soldierIndex == 0)
                {
                    soldier.SetActive(true);
                }
                // Resulting counts: 3 soldiers in wave 0, 3 in wave 1 and 1 in wave 2.
                enemyWaveSystem.EnemyWaves[wave].EnemyList.Add(soldier);
            }
        }
        else if (level == 3 || level == 4)
        {
            // Same wave split and activation as levels 1 and 2.
            int wave = 0;

            for (int soldierIndex = 0; soldierIndex < 7; soldierIndex++)
            {
                if (soldierIndex == 3)
                {
                    wave++;
                }
                else if (soldierIndex == 6)
                {
                    wave++;
                }

                GameObject soldier = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.Enemyarmy[GenericVariables.currentSelectedEnemy]);
                soldier.transform.position = enemyArmyPOS[soldierIndex].transform.position;
                soldier.SetActive(false);
                if (soldierIndex == 0)
                {
                    soldier.SetActive(true);
                }
                enemyWaveSystem.EnemyWaves[wave].EnemyList.Add(soldier);
            }
        }
        else if (level == 5 || level == 6)
        {
            int wave = 0;

            for (int soldierIndex = 0; soldierIndex < 7; soldierIndex++)
            {
                if (soldierIndex == 3)
                {
                    wave++;
                }
                else if (soldierIndex == 6)
                {
                    wave++;
                }

                GameObject soldier = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.Enemyarmy[GenericVariables.currentSelectedEnemy]);
                soldier.transform.position = enemyArmyPOS[soldierIndex].transform.position;
                soldier.SetActive(false);
                if (soldierIndex == 0)
                {
                    soldier.SetActive(true);
                }
                enemyWaveSystem.EnemyWaves[wave].EnemyList.Add(soldier);
            }
        }
        else if (level == 7 || level == 8)
        {
            int wave = 0;

            for (int soldierIndex = 0; soldierIndex < 7; soldierIndex++)
            {
                if (soldierIndex == 3)
                {
                    wave++;
                }
                else if (soldierIndex == 6)
                {
                    wave++;
                }

                GameObject soldier = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.Enemyarmy[GenericVariables.currentSelectedEnemy]);
                soldier.transform.position = enemyArmyPOS[soldierIndex].transform.position;
                soldier.SetActive(false);
                if (soldierIndex == 0)
                {
                    soldier.SetActive(true);
                }
                enemyWaveSystem.EnemyWaves[wave].EnemyList.Add(soldier);
            }
        }
        else if (level == 9 || level == 10)
        {
            int wave = 0;

            for (int soldierIndex = 0; soldierIndex < 7; soldierIndex++)
            {
                if (soldierIndex == 3)
                {
                    wave++;
                }
                else if (soldierIndex == 6)
                {
                    wave++;
                }

                GameObject soldier = Instantiate(GenericSingletonClass<GameLevelsManager>.Instance.Enemyarmy[GenericVariables.currentSelectedEnemy]);
                soldier.transform.position = enemyArmyPOS[soldierIndex].transform.position;
                soldier.SetActive(false);
                if (soldierIndex == 0)
                {
                    soldier.SetActive(true);
                }
                enemyWaveSystem.EnemyWaves[wave].EnemyList.Add(soldier);
            }
        }
    }
  
    public void addBossAndArmyFeaturesByLevelModes()
    {
        if (GenericVariables.currentSelectedMode == 0)
        {
          
        }
        else if (GenericVariables.currentSelectedMode == 1)
        {
        }
        else if (GenericVariables.currentSelectedMode == 2)
        {
        }
        else if (GenericVariables.currentSelectedMode == 3)
        {
        }
    }
}
