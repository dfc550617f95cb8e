/*
 * On enable, starts a countdown with zero wait alongside an animation coroutine that waits about
 * six seconds. After that, unless policies must be shown or privacy was already accepted, it loads
 * the next scene by build index and hides uipanel two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class LoadingScreen : MonoBehaviour
{
    public GameObject uipanel;
    public static bool privacyok = false;
    public bool countdownRunning = false;

    void OnEnable()
    {
        StartCoroutine(CountDown(0));
    }
    IEnumerator CountDown(float time)
    {
        countdownRunning = true;
        StartCoroutine("CountDownAnimation", time); //start the fake animation


        yield return new WaitForSeconds(time); //Wait until the countdown is finished

        if (countdownRunning)
        {
            countdownRunning = false;
        }
    }
    IEnumerator CountDownAnimation(float time)
    {
        float x = 0;
        // The loop counts Time.deltaTime, which is scaled time, so it never finishes while
        // timeScale is 0.
        while (x < (6))
        {
            x += Time.deltaTime;
            yield return null;
        }
        if (!AdConstants.shoudDisplayPolicies() && !privacyok)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
            Invoke("offpanel", 2f);
        }
    }
    void offpanel()
    {
        uipanel.SetActive(false);
    }
}
