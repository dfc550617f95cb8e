/*
 * Attaches one public isBoss flag, set in the inspector, to an object.
 */
using UnityEngine;

public class HumanTag : MonoBehaviour {

    public bool isBoss;
	
}
