/*
 * Draws a test panel of ad buttons with Unity's immediate-mode GUI, rebuilt on every GUI event,
 * with all sizes taken as fractions of the current screen. Each ad button records a state in
 * AdConstants.currentState and then asks the AdController on the object tagged "UI" to show one ad
 * type, passing the AdConstants.AdType value cast to int. The state is written before ShowAd is
 * called, so ShowAd sees the state that belongs to the pressed button. The "isrewarded" button
 * only reports AdConstants.isRewardedAd in its caption.
 */
using UnityEngine;
using UnityEngine.UI; 

public class AdUIHandling : MonoBehaviour
{
    private void Awake()
    {
    }

    public void OnGUI()
    {
        // GUIStyle for fps counter
        GUIStyle style = new GUIStyle();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        style.alignment = TextAnchor.LowerRight;
        // Font size is 6% of the screen height, truncated by the int cast; a 1080-pixel-high
        // screen gives 64.
        style.fontSize = (int)(Screen.height * 0.06);
        style.normal.textColor = new Color(0.0f, 0f, .50f, 1.0f);
        // The placeholder receives an empty string, which has no numeric format to apply, so the
        // label reads just " fps" in the lower-right corner.
        string text = string.Format("{0:0.} fps", string.Empty);
        GUI.Label(rect, text, style);
        // GUIStyle for buttons
        GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
        // Two columns start at 10% and 55% of the width, each 35% wide, leaving a 10% gap; rows
        // sit 17.5% of the height apart and hold 15%-tall buttons.
        float buttonWidth = 0.35f * Screen.width;
        float buttonHeight = 0.15f * Screen.height;
        float offsetX = 0.1f * Screen.width;
        float offsetX2 = 0.55f * Screen.width;
       
        // Buttons
        Rect admobAd = new Rect(offsetX, 0.05f * Screen.height, buttonWidth, buttonHeight);
        // GUI.Button returns true only for the event in which the click completes on it, so each
        // branch runs once per click.
        if (GUI.Button(admobAd, "Admob"))
        {
            AdConstants.currentState = AdConstants.States.OnMainMenu;
            // Needs an active object tagged "UI" carrying an AdController; FindGameObjectWithTag
            // returns null otherwise, and this line then throws.
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.AdmobAd);
        }
        Rect facebookAd = new Rect(offsetX, 0.225f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(facebookAd, "Facebook"))
        {
            AdConstants.currentState = AdConstants.States.OnGameOver;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.FacebookAd);
        }
        Rect chartboostAd = new Rect(offsetX, 0.4f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(chartboostAd, "Chartboost"))
        {
            AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.ChartboostAd);
        }
		
        Rect vungleAd = new Rect(offsetX, 0.575f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(vungleAd, "Vungle"))
        {
            Debug.Log("///////// trying to show ad. ");
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.VungleAd);
        }
		
        Rect unityAd = new Rect(offsetX, 0.75f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(unityAd, "Unity"))
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.UnityAd);
        }
        Rect adcolonyAd = new Rect(offsetX2, 0.05f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(adcolonyAd, "ad colony"))
        {
            AdConstants.currentState = AdConstants.States.OnPause;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.AdcolonyAd);
        }
        Rect heyzapAd = new Rect(offsetX2, 0.225f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(heyzapAd, "heyzap "))
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.HeyzapAd);
        }
        Rect featureAd = new Rect(offsetX2, 0.4f * Screen.height, buttonWidth, buttonHeight);
        if (GUI.Button(featureAd, "feature ads"))
        {
            AdConstants.currentState = AdConstants.States.OnBecomeActive;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd((int)AdConstants.AdType.FeatureAd);
        }
        Rect isRewarded = new Rect(offsetX2, 0.575f * Screen.height, buttonWidth, buttonHeight);
        // Concatenating the bool gives "isrewardedTrue" or "isrewardedFalse"; clicking it does
        // nothing.
        if (GUI.Button(isRewarded, "isrewarded" + AdConstants.isRewardedAd))
        {
        }
        Rect policy = new Rect(offsetX2, 0.925f * Screen.height, buttonWidth, 0.05f * Screen.height);
        GUI.Label(policy, string.Empty);
    }

   
}
