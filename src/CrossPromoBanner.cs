/*
 * Shows one local cross-promo banner whose anchor matches the current ad position (top, top-left
 * or top-right). The banner is filled with the name and icon of the promo entry at the shared
 * fulladcounter index. All three banners are hidden after a configured delay. A click opens the
 * URL of the entry at the counter.
 */
using UnityEngine;
using UnityEngine.UI;
public class CrossPromoBanner : MonoBehaviour
{
    void OnEnable()
    {
        // Wraps the shared counter as the feature pop-ups do: the loader leaves it at the last
        // index of the untrimmed list.
        MainFeatureGameAdManager.fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;
        // With no promo entries nothing is shown, but Hide is still scheduled. Any ad position
        // other than the three checked also shows no banner.
        if (CrossPromoAdsLoader.promoObjects.Count>0)
        {


            if (AdmobAdListener.adposition == GoogleMobileAds.Api.AdPosition.Top)
            {
                midLocalbannerOject.SetActive(true);
                midLocalbannerOject.GetComponentInChildren<Text>().text = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
                // GetComponentsInChildren includes an Image on the banner object itself, and index
                // 1 takes the second Image in hierarchy order, so the icon must sit in that slot.
                midLocalbannerOject.GetComponentsInChildren<Image>()[1].sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            }
            else if (AdmobAdListener.adposition == GoogleMobileAds.Api.AdPosition.TopLeft)
            {
                leftLocalbannerOject.SetActive(true);
                leftLocalbannerOject.GetComponentInChildren<Text>().text = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
                leftLocalbannerOject.GetComponentsInChildren<Image>()[1].sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            }
            else if (AdmobAdListener.adposition == GoogleMobileAds.Api.AdPosition.TopRight)
            {
                rightLocalbannerOject.SetActive(true);
                rightLocalbannerOject.GetComponentInChildren<Text>().text = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
                rightLocalbannerOject.GetComponentsInChildren<Image>()[1].sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            }
        }
        
        // The delay comes from AdConstants; Hide turns every local banner off again.
        Invoke("Hide", AdConstants.crossbannertimefromxml);
    }
    void Hide()
    {
        leftLocalbannerOject.SetActive(false);
        rightLocalbannerOject.SetActive(false);
        midLocalbannerOject.SetActive(false);
    }
    public void onClick()
    {
        // The counter is read at click time, so if it changes after the banner is shown, the click
        // opens a different entry.
        Application.OpenURL(CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url);
    }
    public GameObject leftLocalbannerOject;
    public GameObject rightLocalbannerOject;
    public GameObject midLocalbannerOject;
}
