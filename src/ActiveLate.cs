/*
 * Drives a more-games panel. Enabling it shows the background, and disabling it re-enables and
 * clears every object in CrossPromoBackFromAppication.nguiElement. Active hides two objects, and
 * three seconds later delayActive shows go only when carrier data or a local network is reachable.
 * FeatureGameOpen opens the URL of the feature entry at the shared
 * MainFeatureGameAdManager.fulladcounter index, and the click handlers hide the list.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
public class ActiveLate : MonoBehaviour
{
    public GameObject goHide;
    public GameObject go;
    public Button moreGames;
    public int index = 0;
    public Text featureGameName;
    public GameObject BG;
    public GameObject ListGO;
    void OnEnable()
    {
        BG.SetActive(true);
 
    }
    void OnDisable()
    {
        // Re-enables each object held in the static list, then clears the list so the same objects
        // are not handled again on a later disable.
        foreach (GameObject g in CrossPromoBackFromAppication.nguiElement)
        {
            g.gameObject.SetActive(true);
        }
        CrossPromoBackFromAppication.nguiElement.Clear();
    }



    void Start()
    {
    }



    void Active()
    {

        goHide.SetActive(false);
        go.SetActive(false);
        // delayActive is invoked by name, so renaming that method stops go from ever being shown
        // again here.
        Invoke("delayActive", 3f);
 }



    void delayActive()


    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            go.SetActive(true);
        }
        else
        {
            go.SetActive(false);
        }
    }
    public void FeatureGameOpen()
    {
        if (CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite != null)
        {
           
            Application.OpenURL(CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].url);
        }
    }

    public void EnableOrDisableMoreGame()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            go.SetActive(true);
        }
    }
    public void onClickMOREGAMES()
    {
        
        ListGO.SetActive(false);
    }
    void onClickCancelMOREGAMES()
    {
        BG.SetActive(false);
        ListGO.SetActive(false);
    }
}
