/*
 * Fills a loading image from empty, adding 0.1 every 0.3 seconds, and restarts from zero each time
 * the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreenInCode : MonoBehaviour {

    public Image img;


    void OnEnable()
    {
        img.fillAmount = 0;
        StartCoroutine(spin());
    }

    IEnumerator spin()
    {
        while (img.fillAmount != 1)
        {
            yield return new WaitForSeconds(0.3f);
            img.fillAmount = img.fillAmount + 0.1f;
        }
    }
}
