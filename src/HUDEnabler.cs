/*
 * While enabled, shows the UserEnemyMessages panel for one second and hides the touch controls.
 * When a banner is available it switches the canvas to full layout, and on disable it restores the
 * banner layout.
 */
using UnityEngine;

public class HUDEnabler : MonoBehaviour {

    void OnEnable()
    {
		GenericSingletonClass<UIManager>.Instance.UserEnemyMessages.SetActive (true);
		GenericSingletonClass<UIManager>.Instance.TouchControls.SetActive (false);

		if (BannerCanvasScreenAdjustment.banneravailable) {
			GenericSingletonClass<UIManager>.Instance.gameObject.GetComponentInChildren<BannerCanvasScreenAdjustment>().AdjustCanvasfull ();
		}
		Invoke("off",1.0f);

    }

	void off() {
		GenericSingletonClass<UIManager>.Instance.UserEnemyMessages.SetActive (false);
	}

	void OnDisable() {
	if (BannerCanvasScreenAdjustment.banneravailable) {
		GenericSingletonClass<UIManager>.Instance.gameObject.GetComponentInChildren<BannerCanvasScreenAdjustment>().AdjustCanvas ();
	}
	}

    // Update is called once per frame
    void Update () {
	
	}
}
