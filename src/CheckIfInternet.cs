/*
 * On enable, keeps its GameObject active only when carrier data or a local network is reachable,
 * and deactivates it otherwise.
 */
using UnityEngine;

public class CheckIfInternet : MonoBehaviour {

	void OnEnable () {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
