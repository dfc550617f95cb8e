/*
 * Runs the consent screen, deactivating itself on Awake when AdConstants says policies need not be
 * shown. Accepting or declining both set LoadingScreen.privacyok, log an analytics event and
 * instantiate the AdController prefab from Resources. Both then load the next scene by build
 * index, store PrivacyPolicy as 0 and hide the loading screen three seconds later. Only accepting
 * stores userConsent as 1. The privacy button opens the policy page chosen by the serialized
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
public class PrivacyPolicyManager : MonoBehaviour
{
    public GameObject loadingScreen;
    /// <summary>
    /// The flags are checked in order, FinalPunchPP then FightingArenaPP; with neither set,
    /// ZalbeVelUrl is opened.
    /// </summary>
    [Header("Check only one of them")]
    public bool FinalPunchPP;
    public bool FightingArenaPP;
    public bool ZalbeVelPP;

    string FinalPunchUrl = "https://docs.google.com/document/d/PRIVACY_POLICY_DOC_ID_1/edit?usp=sharing";
    string FightingArenaUrl = "https://docs.google.com/document/d/PRIVACY_POLICY_DOC_ID_2/edit?usp=sharing";
    string ZalbeVelUrl = "https://docs.google.com/document/d/PRIVACY_POLICY_DOC_ID_3/edit";
    void Awake()
    {
        if (!AdConstants.shoudDisplayPolicies())
        {
            gameObject.SetActive(false);
        }
    }

        // Update is called once per frame
    void Update()
    {

    }
    void disablePolicies()
    {
        PlayerPrefs.SetInt("PrivacyPolicy", 0);
        PlayerPrefs.Save();
    }
    public void okButtonClicked()
    {
        // Set before loading so that LoadingScreen's countdown, if it ends later, does not load
        // the next scene a second time.
        LoadingScreen.privacyok = true;

        var content1 = new Dictionary<string, object>

            {
                { "okButtonClickedprivacypolicy",2 }
            };

        Analytics.CustomEvent("OkButtonClickedPrivacyPolicy", content1);
        Instantiate(Resources.Load("AdController"));
        Application.LoadLevel(Application.loadedLevel + 1);
        gameObject.SetActive(false);
        disablePolicies();
        // Written after disablePolicies has already saved, so the second Save is what persists the
        // consent value.
        PlayerPrefs.SetInt("userConsent", 1);
        PlayerPrefs.Save();
        Invoke("waitoff", 3f);
    }
   public void noButtonClicked()
    {
        LoadingScreen.privacyok = true;

        var content1 = new Dictionary<string, object>

            {
                { "noButtonClickedprivacypolicy",1 }
            };

        Analytics.CustomEvent("NoButtonClickedPrivacyPolicy", content1);
        Instantiate(Resources.Load("AdController"));
        Application.LoadLevel(Application.loadedLevel + 1);
        gameObject.SetActive(false);
        disablePolicies();
        Invoke("waitoff", 3f);
    }
    void waitoff()
    {
        loadingScreen.SetActive(false);
    }
    public void privacyButtonClicked()
    {

        var content1 = new Dictionary<string, object>

            {
                { "privacypolicyClickedprivacypolicy",3 }
            };

        Analytics.CustomEvent("PrivacyPolicyButtonClicked", content1);
        if (FinalPunchPP)
        {
            Application.OpenURL(FinalPunchUrl);
        }
        else if (FightingArenaPP)
        {
            Application.OpenURL(FightingArenaUrl);
        }
        else
        {
            Application.OpenURL(ZalbeVelUrl);
        }
    } 
}
