/*
 * Logs a fixed error-level message each time the object is enabled.
 */
using UnityEngine;
public class BannerManager : MonoBehaviour {

    private void OnEnable()
    {
        Debug.LogError("wiiiii3 walayn3el *******");
    }
}
