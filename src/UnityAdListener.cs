/*
 * Shows Unity Ads placements whose IDs come from AdConstants, one for plain video and one for
 * rewarded video. Each show call first checks that its placement is ready, clears
 * AdConstants.showAd after showing, and only logs a warning when not ready. Only the rewarded call
 * registers HandleShowResult, which grants the reward through the AdController tagged "UI".
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdListener : MonoBehaviour
{
    private bool testMode = false;
    // Use this for initialization
    void Start()
    {
    }

    void OnGUIss()
    {
        Rect buttonRect = new Rect(10, 10, 150, 50);

        bool isShown = Advertisement.IsReady();
        string label = isShown ? "Show Ad" : "Waiting...";
        if (GUI.Button(buttonRect, label))
        {
            ShowVideoAd();
        }
    }

    public void ShowVideoAd()
    {
        if (Advertisement.IsReady(AdConstants.unityVideoID))
        {
            Advertisement.Show(AdConstants.unityVideoID);
            AdConstants.showAd = false;
        }
        else
        {
            Debug.LogWarning("Unable to show ad. The ad placement zone {0} is not ready.");
        }
    }

    public void ShowRewardedVideoAd()
    {
        if (Advertisement.IsReady(AdConstants.unityRewardedVideoID))
        {
            // The callback fires with the result once the ad ends.
            Advertisement.Show(AdConstants.unityRewardedVideoID, new ShowOptions { resultCallback = HandleShowResult });
            AdConstants.showAd = false;
        }
        else
        {
            Debug.LogWarning("Unable to show ad. The ad placement zone {0} is not ready.");
        }
    }

    /// <summary>
    /// Static, so it works without this instance; a finished ad rewards only when isRewardedAd is
    /// still set, while skipped or failed ads only log.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (AdConstants.isRewardedAd)
                {
                    AdConstants.sawRewardedAd = true;
                    AdConstants.isRewardedAd = false;
                    GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();
                }
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogWarning("The ad was failed to load.");
                break;
        }
    }
}
