using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "no video" alert; the text to show is set in descriptionText before the alert is created.
/// </summary>
public class NoVideoAlertDialogManager : MonoBehaviour {

	public static string descriptionText;
	public Text description;

	void OnEnable () {
		description.text = descriptionText;
	}
}
