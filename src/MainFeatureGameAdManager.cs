/*
 * Owns the static fulladcounter that picks which cross-promo entry a feature pop-up shows;
 * FeatureImage, CrossPromoBanner and ActiveLate read the same counter. On enable it wraps the
 * counter into 0..totalfeatureimages and skips one installed app on Android. It fills the name,
 * logo and main image from the promo entry, or from the feature image entry when the promo entry
 * has no icon, and then advances the counter. It also sets AdConstants.showAd to false and
 * destroys itsparent after 15 seconds or on close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class MainFeatureGameAdManager : MonoBehaviour
{
    public GameObject itsparent;
    public Button featureButton;
    public static int fulladcounter = 0;
    public GameObject mainImage, logoImage;
    public Text gameName;
    void OnEnable()
    {




        fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;
        #region install check
        if (Application.platform == RuntimePlatform.Android)
        {
            string idSubstring = "id=";
            string packageName = CrossPromoAdsLoader.promoObjects[fulladcounter].url.Substring(CrossPromoAdsLoader.promoObjects[fulladcounter].url.IndexOf(idSubstring) + idSubstring.Length);
            if (CrossPromoAdsLoader.checkIfPackageAppIsPresent(packageName))
            {
                // package is present, skip it.
                fulladcounter++;
                fulladcounter %= CrossPromoAdsLoader.totalfeatureimages + 1;
            }
        }

        #endregion
        // Both lists are indexed with the same counter, so each must hold at least
        // totalfeatureimages + 1 entries or this indexing throws.
        if (CrossPromoAdsLoader.promoObjects[fulladcounter].iconSprite != null)
        {
            gameName.text = CrossPromoAdsLoader.promoObjects[fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.promoObjects[fulladcounter].iconSprite;
            string adurl = CrossPromoAdsLoader.promoObjects[fulladcounter].url;
            featureButton.onClick.RemoveAllListeners();
            featureButton.onClick.AddListener(() => HandleClick(adurl));
        }
        else
        {
            gameName.text = CrossPromoAdsLoader.featureImageObjects[fulladcounter].name;
            logoImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[fulladcounter].iconSprite;
            mainImage.GetComponent<Image>().sprite = CrossPromoAdsLoader.featureImageObjects[fulladcounter].iconSprite;
            string adurl = CrossPromoAdsLoader.featureImageObjects[fulladcounter].url;
            featureButton.onClick.RemoveAllListeners();
            featureButton.onClick.AddListener(() => HandleClick(adurl));
        }
        // The counter advances after use, so the next pop-up starts at the following entry. For
        // example, with totalfeatureimages 2, showing index 2 leaves 3, which the next wrap turns
        // into 0.
        fulladcounter++;
        AdConstants.showAd = false;
        Invoke("DisableMe", 15f);
    }
    void DisableMe()
    {
        Destroy(itsparent.gameObject);
    }
     void HandleClick(string str)
    {
        Application.OpenURL(str);
    }
    public void onClick_Close()
    {
        Destroy(itsparent.gameObject);

    }
}
