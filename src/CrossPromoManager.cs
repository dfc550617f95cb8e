/*
 * Fills a grid of promo cells from this object's direct children. On enable it hides every child
 * and fills one child per promo entry in order. It then hides the banner ad through the
 * AdController on the object tagged UI and pauses the game. Disabling shows the banner again and
 * restores the earlier time scale.
 */
using UnityEngine;
using UnityEngine.UI;
public class CrossPromoManager : MonoBehaviour {

    public GameObject[] allchildren; 
    private bool alreadytimescale;
	void OnEnable () {
        // The array is rebuilt on each enable, so its size always equals the current direct child
        // count.
        allchildren = new GameObject[transform.childCount];
        int i = 0;

        foreach (Transform child in transform)
        {
            allchildren[i] = child.gameObject;
            allchildren[i].SetActive(false);
            i++;
            
        }
        putData();
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
       
        // The prior pause state is kept so OnDisable restores it rather than always resuming.
        alreadytimescale = Time.timeScale == 0;
        Time.timeScale = 0;
        
    }
    void OnDisable()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();

        if (alreadytimescale)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    private void putData()
    {
        for (int i=0;i< CrossPromoAdsLoader.promoObjects.Count; i++)
        {
            // Promo entries beyond the child count are ignored.
            if(i< allchildren.Length)
            {
                allchildren[i].SetActive(true);
                allchildren[i].GetComponentInChildren<Text>().text = CrossPromoAdsLoader.promoObjects[i].name;
                
                if (CrossPromoAdsLoader.promoObjects[i].iconSprite!= null)
                {
                    allchildren[i].GetComponentsInChildren<Image>()[1].sprite = CrossPromoAdsLoader.promoObjects[i].iconSprite;
                }
                else
                {
                    // For the first three entries, a missing icon falls back to the feature image
                    // at the same index, and the cell stays visible even if that image is also
                    // missing. From index 3 on, a cell without an icon is hidden.
                    if (i<3)
                    {
                        if (CrossPromoAdsLoader.featureImageObjects[i].iconSprite != null)
                        {
                            allchildren[i].GetComponentsInChildren<Image>()[1].sprite = CrossPromoAdsLoader.featureImageObjects[i].iconSprite;
                        }
                    }
                    else
                    {
                        if (CrossPromoAdsLoader.promoObjects[i].iconSprite == null)
                        {
                            allchildren[i].SetActive(false);
                        }
                    }
                }

                    

                // Copied into a local so each listener keeps its own URL. RemoveAllListeners stops
                // handlers piling up across repeated enables.
                string url = CrossPromoAdsLoader.promoObjects[i].url;
                allchildren[i].GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                allchildren[i].GetComponentInChildren<Button>().onClick.AddListener(() => HandleClick(url));
            }
        }
    }

    private void HandleClick(string str)
    {
        Application.OpenURL(str);
    }
}
