/*
 * Singleton quit flow. Escape shows the promo games object. The No and Quit handlers restore the
 * time scale from FeatureImage.alreadytimescale, then send an analytics event. Quit also clears
 * the shared nguiElement list and exits the application.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;
public class CrossPromoBackFromAppication : GenericSingletonClass<CrossPromoBackFromAppication>
{

    public GameObject promoGames;
   /// <summary>
   /// Shared list of objects that ActiveLate re-enables and then clears when it is disabled.
   /// </summary>
   public static List<GameObject> nguiElement = new List<GameObject>();

    void Update()
    {
        // The back key opens the quit dialog's promo games.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            promoGames.SetActive(true);
        }
    }
    public void NoButtonClicked()
    {
        // Stays paused if FeatureImage recorded that the game was already paused before its pop-up
        // paused it; otherwise the game resumes at normal speed.
        if (FeatureImage.alreadytimescale)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        var content1 = new Dictionary<string, object>

            {
                { "Nobutton",1 }
            };

        Analytics.CustomEvent("MoreGameButtonNO", content1);
    }

    public void MoreButtonClicked()
    {
        var content1 = new Dictionary<string, object>

            {
                { "morebutton",2 }
            };

        Analytics.CustomEvent("MoreGameButtonMore", content1);
    }

    public void onClickQuit()
    {
        if (FeatureImage.alreadytimescale)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        var content1 = new Dictionary<string, object>

            {
                { "yesbutton",3 }
            };

        Analytics.CustomEvent("MoreGameButtonYes", content1);
        nguiElement.Clear();
        Application.Quit();

    }
}
