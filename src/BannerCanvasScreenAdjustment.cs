/*
 * Sets the reference resolution of every CanvasScaler found at enable time: 1024x840 when the
 * static banneravailable flag is set, otherwise 1024x768. While this component is enabled, it
 * switches to the 1024x840 layout whenever AdmobAdListener raises OnLoadedBannerTrue.
 */
using UnityEngine;
using UnityEngine.UI;


    public class BannerCanvasScreenAdjustment : MonoBehaviour
    {
        CanvasScaler[] scalers;
        public static bool banneravailable = false;
     public static int bannerHeight = 0;
    public static string statusString;
    void OnEnable()
        {
        // The scalers are found once per enable, so scalers created later are not adjusted by
        // AdjustCanvas.
        scalers = GameObject.FindObjectsOfType<CanvasScaler>();
            if (banneravailable)
            {
                AdjustCanvas();
            }
            else
            {
            AdjustCanvasfull();
            }
        AdmobAdListener.OnLoadedBannerTrue += AdjustCanvas;
    }
        void OnDisable()
        {
        AdmobAdListener.OnLoadedBannerTrue -= AdjustCanvas;
        }
        public void AdjustCanvas()
        {

            foreach (CanvasScaler scaler in scalers)
            {
                scaler.referenceResolution = new Vector2(1024f,840f);
            }
            

        }
    public void AdjustCanvasfull()
    {

        foreach (CanvasScaler scaler in scalers)
        {
            scaler.referenceResolution = new Vector2(1024f, 768f);
        }


    }
}
