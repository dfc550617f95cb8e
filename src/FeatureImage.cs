/*
 * Fills a feature-game pop-up from the shared MainFeatureGameAdManager.fulladcounter index, using
 * the same selection as MainFeatureGameAdManager. The counter is wrapped, and on Android one entry
 * whose package is installed is skipped. The promo entry is used when it has an icon, otherwise
 * the feature image entry. The counter then advances for the next pop-up. Finally the game is
 * paused, and a static flag records whether it was already paused; CrossPromoBackFromAppication
 * reads that flag when resuming.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class FeatureImage : MonoBehaviour
{
    public GameObject itsparent;
    public Button featureButton;
    public GameObject mainImage, logoImage;
    public Text gameName;
    public static bool alreadytimescale;
    void OnEnable()
    {
        // The modulus is totalfeatureimages + 1, so with 4 the counter cycles through 0..4; for
        // example, 5 wraps to 0.
        MainFeatureGameAdManager.fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;
        #region install check
        if (Application.platform == RuntimePlatform.Android)
        {
            string idSubstring = "id=";
            // Takes everything after the first "id=" in the store URL as the package name. If
            // there is no "id=", IndexOf returns -1, so the text from index 2 onward is used.
            string packageName = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url.Substring(CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url.IndexOf(idSubstring) + idSubstring.Length);
            // Only one installed entry is skipped; the entry it moves to is shown without being
            // checked.
            if (CrossPromoAdsLoader.checkIfPackageAppIsPresent(packageName))
            {
                // package is present, skip it.
                MainFeatureGameAdManager.fulladcounter++;
                MainFeatureGameAdManager.fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;
            }
        }

        #endregion
        if (CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite != null)
        {
            gameName.text = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            string adurl = CrossPromoAdsLoader.promoObjects[MainFeatureGameAdManager.fulladcounter].url;
            featureButton.onClick.RemoveAllListeners();
            featureButton.onClick.AddListener(() => HandleClick(adurl));
        }
        else
        {
            gameName.text = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].iconSprite;
            string adurl = CrossPromoAdsLoader.featureImageObjects[MainFeatureGameAdManager.fulladcounter].url;
            featureButton.onClick.RemoveAllListeners();
            featureButton.onClick.AddListener(() => HandleClick(adurl));
        }
        MainFeatureGameAdManager.fulladcounter++;

        if (Time.timeScale == 0)
        {
            alreadytimescale = true;
        }
        else
        {
            alreadytimescale = false;
        }

        Time.timeScale = 0;

    }

    void OnDisable()
    {
        
    }
    void HandleClick(string str)
    {
        Application.OpenURL(str);
    }
    public static bool tk = true;

}
