/*
 * Debug hooks. Enabling the object calls MainMenuManager.Instance.GameOver, and the buttons toggle
 * pause, spawn the feature banner canvas from Resources, or show the back-key promo games.
 */
using UnityEngine.UI;
using UnityEngine;
public class TESTING : MonoBehaviour
{

    void OnEnable()
    {
        MainMenuManager.Instance.GameOver();
    }
    public void onclickpause()
    {
        // Any time scale other than 1 counts as paused, so a click then resumes at 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    public void onclickADMAIN()
    {
        Instantiate(Resources.Load("CrossPromoPrefab/FeatureGameBannerCanvas"));
    }

    public void onclickBackAd()
    {
        CrossPromoBackFromAppication.Instance.promoGames.SetActive(true);
    }
}
