using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resets the attack button each time the touch controls are shown.
/// </summary>
public class TouchControls: MonoBehaviour {
	public Button btn;
	public Image btn2;
    void OnEnable()
    {
        btn.interactable = true;
        // A full fill marks the button as ready again.
        btn2.fillAmount = 1;
    }
    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}
}
