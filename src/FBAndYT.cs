/*
 * Toggles between two social buttons whose state lives in a static int shared by all instances.
 * Enabling shows only the image of the button that matches the state and assigns both sprites.
 * Clicking flips the state, swaps which image is visible and opens one of two fixed pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBAndYT : MonoBehaviour {

    public static int FB_YT_Switch_Button_0_1 = 0;

    public Sprite FB_Sprite;
    public Sprite YT_Sprite;

    void OnEnable()
    {
        // YT = 0 and FB = 1

        if (FB_YT_Switch_Button_0_1 == 0)
        {

            // Indices follow GetComponentsInChildren order, so the first Button in the hierarchy
            // gets YT_Sprite and the second gets FB_Sprite.
            GetComponentsInChildren<Button>()[0].image.enabled = true;
            GetComponentsInChildren<Button>()[1].image.enabled = false;

        }
        else
        {

            GetComponentsInChildren<Button>()[1].image.enabled = true;
            GetComponentsInChildren<Button>()[0].image.enabled = false;
        }

        GetComponentsInChildren<Button>()[0].image.sprite = YT_Sprite;
        GetComponentsInChildren<Button>()[1].image.sprite = FB_Sprite;
    }


    public void onClick_FB_YT_Switch_Button()
    {
        // Tracing from state 0: the state becomes 1, the second button's image shows, and
        // onClick_YT's page opens.
        if (FB_YT_Switch_Button_0_1 == 0)
        {
            FB_YT_Switch_Button_0_1 = 1;

            GetComponentsInChildren<Button>()[0].image.enabled = false;
            GetComponentsInChildren<Button>()[1].image.enabled = true;

            onClick_YT();
        }
        else
        {
            FB_YT_Switch_Button_0_1 = 0;

            GetComponentsInChildren<Button>()[1].image.enabled = false;
            GetComponentsInChildren<Button>()[0].image.enabled = true;

            onClick_FB();
        }

    }

    void onClick_YT()
    {
        Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
    }
    void onClick_FB()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/?hc_ref=SEARCH&fref=nf");
    }
}
