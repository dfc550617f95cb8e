/*
 * Two seconds after Start, enables LevelWavesSystemDetails and then EnemyWaveSystem on this
 * object, so wave setup begins late.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Invoke("activateEnemySystem", 2);
	}

    private void activateEnemySystem()
    {
        GetComponent<LevelWavesSystemDetails>().enabled = true;
        GetComponent<EnemyWaveSystem>().enabled = true;
    }

}
