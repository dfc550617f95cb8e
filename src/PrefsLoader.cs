/*
 * On Awake, loads saved values into GenericVariables from prefs.
 */
using UnityEngine;

public class PrefsLoader : MonoBehaviour {

	void Awake () {

		GenericVariables.loadDataFromPrefs();

	}
}
