/*
 * Empties this object's Text component four seconds after Start, leaving it blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearTextAfter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("clearAfter",4);
	}

    void clearAfter()
    {
        GetComponent<Text>().text = string.Empty;
    }
 
}
