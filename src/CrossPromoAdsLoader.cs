/*
 * Loads cross-promotion game entries from XML into the static promoObjects list, first from the
 * bundled TextAsset and then from the server. Start parses the bundled file, whose icons come from
 * Resources; that first pass also starts GetServerXml, which downloads xmlLink and races it
 * against a five-second timeout. If the download arrives first, the server XML replaces the
 * entries and each icon is downloaded; when the last index finishes, triggerlate copies the list
 * into featureImageObjects. If the timeout wins, the bundled file is parsed again. The
 * waitForInternet flag lets only the first of the two outcomes act.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;

public class CrossPromoAdsLoader : MonoBehaviour
{

    public delegate void LoadXMLCrosspromoAction();
    public static event LoadXMLCrosspromoAction loadedData;

    public TextAsset CrossPromoXmlDataFile;

    public string xmlLink;

    /// <summary>
    /// Walks the Android PackageManager's installed package list through JNI and returns true at
    /// the first package name equal to the argument, false after the whole list; it relies on
    /// Android Java classes, so it works only on that platform.
    /// </summary>
    public static bool checkIfPackageAppIsPresent(string package)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int numOfPackages = packages.Call<int>("size");
        for (int i = 0; i < numOfPackages; i++)
        {
            AndroidJavaObject appInfo = packages.Call<AndroidJavaObject>("get", i);
            string appPackageName = appInfo.Get<string>("packageName");
            if (appPackageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shared by all instances and replaced by each parse that finds Game elements.
    /// </summary>
    public static List<CrossPromoObject> promoObjects = new List<CrossPromoObject>();

    public static List<CrossPromoObject> featureImageObjects = new List<CrossPromoObject>();


    public static int totalfeatureimages = 2;
    private string url = string.Empty;
    private WWW www;
    private bool waitForInternet;


    public int realxmlcount = 5;

    public bool localfirsttime = false;
    private int count;
    private int timeToWieghtForLoading = 5;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        loadXML(string.Empty);
    }

    IEnumerator GetServerXml()
    {
        // Set before the download and the timer start; whichever path sees it true first clears
        // it, so the other path does nothing.
        waitForInternet = true;
        www = new WWW(xmlLink);

        StartCoroutine(checkInternetFile((isConnected) =>
        {
            if (isConnected && waitForInternet == true)
            {
                waitForInternet = false;
                loadXML(www.text);
            }
        }));


        // A download that completes after this point is ignored, since the flag is already false.
        yield return new WaitForSeconds(timeToWieghtForLoading);
        if (waitForInternet)
        {
            waitForInternet = false;
            loadXML(string.Empty);
        }
    }


    IEnumerator checkInternetFile(Action<bool> action)
    {
        // Yielding the WWW waits until the request ends; a non-null error means it failed.
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    public void loadXML(string text)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, DTDs or external entities referenced by the XML are not fetched.
        xmlDoc.XmlResolver = null;
        bool usexmlfromserver = false;
        // An empty string selects the bundled file; any other text is parsed as server XML.
        if (text.Equals(string.Empty))
        {
            xmlDoc.LoadXml(CrossPromoXmlDataFile.text);
        }
        else
        {

            usexmlfromserver = true;
            xmlDoc.LoadXml(text);
        }


        XmlNodeList gameList = xmlDoc.GetElementsByTagName("Game");

        if (gameList.Count > 0)
        {
            // realxmlcount is the last entry index: six Game elements give 5, which later serves
            // as the loop bound (count + 1) and as the index that signals completion.
            realxmlcount = gameList.Count - 1;

            MainFeatureGameAdManager.fulladcounter = realxmlcount;
        }

        // A document with no Game elements leaves the previous entries untouched.
        if (gameList.Count > 0)
        {
            promoObjects.Clear();
        }

        for (int i = 0; i < gameList.Count; i++)
        {
            // Child nodes are read by position, not by tag: id, name, icon URL and package id, so
            // each Game needs these four in this order.
            XmlNodeList game = gameList[i].ChildNodes;
            CrossPromoObject promoObject = new CrossPromoObject();
            promoObject.id = game[0].InnerText;
            promoObject.name = game[1].InnerText;
            promoObject.iconurl = game[2].InnerText;
            // The fourth child is a package id appended to the Play Store details URL.
            promoObject.url = "https://play.google.com/store/apps/details?id=" + game[3].InnerText;

            if (gameList.Count > 0)
            {
                if (gameList.Count <= promoObjects.Count)
                {
                    promoObjects[i] = promoObject;
                }
                else
                {
                    promoObjects.Add(promoObject);
                }
            }
        }

        if (gameList.Count > 0)
        {
            // Server data gets its icons from the web, bundled data from Resources.
            if (usexmlfromserver)
            {
                LoadAll(realxmlcount);
            }
            else
            {
                LoadAllFromResources(realxmlcount);
            }
        }
    }

    /// <summary>
    /// Keeps only the first three entries, so the bundled file needs at least three games or
    /// RemoveRange throws. Icons come from Resources/CrossPromo/&lt;id&gt;. The rest runs once per
    /// component (localfirsttime), so a reload after the server timeout starts no second fetch.
    /// </summary>
    void LoadAllFromResources(int count)
    {
        for (int i = 0; i < count + 1; i++)
        {
            if (i < 3)
            {
                Sprite sprite = Resources.Load<Sprite>("CrossPromo/" + promoObjects[i].id);
                promoObjects[i].iconSprite = sprite;
            }
        }

        promoObjects.RemoveRange(3, promoObjects.Count - 3);

        if (localfirsttime == false)
        {
            localfirsttime = true;

            // The new list copies references, so both lists share the same entry objects; after
            // the trim to three, totalfeatureimages becomes 2.
            featureImageObjects = new List<CrossPromoObject>(promoObjects);
            totalfeatureimages = promoObjects.Count - 1;

            StartCoroutine(GetServerXml());
        }
    }

    public void LoadAll(int count)
    {
        for (int i = 0; i < count + 1; i++)
        {
            // All downloads start at once and may finish in any order.
            StartCoroutine(LoadImageIcon(i));
        }
    }

    IEnumerator LoadImageIcon(int index)
    {
        Texture2D web_texture;
        var www = new WWW(promoObjects[index].iconurl);
        yield return www;
        web_texture = www.texture;
        Sprite mySprite = Sprite.Create(web_texture, new Rect(0, 0, web_texture.width, web_texture.height), new Vector2(0.5f, 0.5f));
        promoObjects[index].iconSprite = mySprite;

        // Completion is tied to the download for the last index finishing, not to every download.
        if (index == realxmlcount)
        {
            triggerlate();
        }

    }

    /// <summary>
    /// Works like LoadImageIcon but for featureImageObjects, resizing the texture to 1024x768 and
    /// building the sprite at one pixel per unit.
    /// </summary>
    IEnumerator LoadImageFullAd(int index)
    {
        Texture2D web_texture;
        var www = new WWW(featureImageObjects[index].iconurl);

        yield return www;

        www.texture.Resize(1024, 768);

        web_texture = www.texture;

        Sprite mySprite = Sprite.Create(web_texture, new Rect(0, 0, web_texture.width, web_texture.height), new Vector2(0.5f, 0.5f), 1.0f);
        featureImageObjects[index].iconSprite = mySprite;

        if (index == realxmlcount)
        {
            triggerlate();
        }

    }


    void triggerlate()
    {
        // The totalfeatureimages value set from the list size is replaced by realxmlcount two
        // statements later, so realxmlcount is what remains; fulladcounter returns to 0.
        featureImageObjects = new List<CrossPromoObject>(promoObjects);
        totalfeatureimages = promoObjects.Count - 1;
        Debug.Log("LOADED...");




        totalfeatureimages = realxmlcount;
        MainFeatureGameAdManager.fulladcounter = 0;
    }
}
