/*
 * Enables the CameraFollow component on this object three seconds after Start.
 */
using UnityEngine;

public class CameraActiver : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Invoke("activateCamera", 3);
        
	}

    private void activateCamera()
    {
        GetComponent<CameraFollow>().enabled = true;
    }
}
