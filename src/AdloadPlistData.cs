/*
 * Loads ad configuration from plist-style XML, either the bundled TextAsset or a file downloaded
 * from androidLinkXML, and copies the values into AdConstants statics. For a remote load, the
 * download callback races a timeout of timeToWieghtForLoading seconds. The shared waitForInternet
 * flag lets whichever finishes first call loadXML. After parsing, loadXML either spawns the
 * AdController prefab or shows the privacy policy dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;
using UnityEngine.SceneManagement;

public class AdloadPlistData:MonoBehaviour {
	private bool isServerFileAvailable;
	public TextAsset androidXmlDataFile;
	public  TextAsset iosXmlDataFile;
	public string iosLinkXML,androidLinkXML;
	public bool isLocalXML;
	string url = string.Empty;
	WWW www;
	public  int timeToWieghtForLoading = 5;
	bool waitForInternet = false;
	public  GameObject privacypolicyDialog;
	AsyncOperation sceneAO;
	const float LOAD_READY_PERCENTAGE = 0.9f;

	void Awake(){
		// The object survives scene loads, so its coroutines keep running across them.
		DontDestroyOnLoad (this);
	}

	void Start(){
		if (isLocalXML) {
			loadXML(string.Empty);
		} else {
			// checkInternetFile yields on this shared WWW instance.
			www = new WWW (androidLinkXML);
			StartCoroutine (GetServerXml ());
		}
	}

	IEnumerator GetServerXml()
	{
		// Whichever side sees this flag still true clears it and loads. With a 5 second timeout
		// and a download done at 2 seconds, the callback loads the server text, and at 5 seconds
		// the flag is false, so the fallback is skipped.
		waitForInternet = true;
		StartCoroutine(checkInternetFile((isConnected) => {                
			if (isConnected && waitForInternet) {
				waitForInternet = false;
				loadXML(www.text);
			}
		}));
		yield return new WaitForSeconds(timeToWieghtForLoading);
		if (waitForInternet) {
			waitForInternet = false;
			loadXML(string.Empty);
		}
	}

	IEnumerator checkInternetFile(System.Action<bool> action)
	{
		yield return www;
		// On an error the callback does nothing, so the timeout later loads the bundled file.
		if (www.error != null) {
			action(false);
		}else{
			action(true);
		}
	}

	void loadXML(string text){
		XmlDocument xmlDoc = new XmlDocument();	
		// A null XmlResolver stops XmlDocument from resolving external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		// Empty text means fall back to the bundled Android file.
		if(text.Equals(string.Empty)){
			xmlDoc.LoadXml(androidXmlDataFile.text);	
		}else{
			xmlDoc.LoadXml(text);
		}

		// Each dict is classified by the text of its first child. The assigners read only odd
		// indices, each value following its key, so entry order inside a dict matters.
		XmlNodeList dictNodes = xmlDoc.GetElementsByTagName ("dict");
		for (int j = 0; j < dictNodes.Count; j++) {
			XmlNode dct = dictNodes [j];
			XmlNodeList _list = dct.ChildNodes;

			if (_list [0].InnerText == "appLink") {
				AssignGameSpecs (_list);
			} else if (_list [0].InnerText == "onBecomeActive") {
				AssignAdsPriority (_list);
			} else if (_list [0].InnerText == "admobBanner") {
				AssignAdsKeys (_list);
			}else if(_list [0].InnerText == "adAfterPlay") {
				AssignAdsSpecs (_list);
			}

		}
		// This branch runs only after every dict has been applied, so AdConstants is populated
		// before either path.
		if (!AdConstants.shoudDisplayPolicies ()) {
			Instantiate (Resources.Load ("AdController"));
		} else {
			privacypolicyDialog.SetActive (true);
			Debug.Log ("privacy policy");
		}
	}

	IEnumerator LoadingSceneRealProgress(string sceneName){
		Debug.Log ("coming 1");
		Debug.Log ("coming 2");
		sceneAO = SceneManager.LoadSceneAsync (sceneName);
		sceneAO.allowSceneActivation = false;

		Debug.Log ("coming 3");
		// With activation held off, progress stops at 0.9. Switching it on there lets the scene
		// activate and isDone become true.
		while(sceneAO.isDone == false){
			Debug.Log ("coming 4");
			if (sceneAO.progress >= LOAD_READY_PERCENTAGE) {
				Debug.Log ("coming 5 true");
				sceneAO.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	private void AssignGameSpecs(XmlNodeList values){
		AdConstants.packageName = values [1].InnerText;
		AdConstants.developerAccountLink = values [3].InnerText;
		AdConstants.promotedGameLink = values [5].InnerText;
	}

	private void AssignAdsSpecs(XmlNodeList values){
		// int.Parse throws on a non-integer value.
		AdConstants.adAfterPlay = int.Parse(values [1].InnerText);
		AdConstants.timeToDelayAds = int.Parse(values [3].InnerText);
		AdConstants.shouldBannerShowInMatch = int.Parse(values [5].InnerText);
	}

	private void AssignAdsPriority(XmlNodeList values) {
		AdConstants.onBecomeActiveValues = values [1].InnerText;
		AdConstants.onGameoverValues = values [3].InnerText;
		AdConstants.onHalfSummaryMenuValues = values [5].InnerText;
		AdConstants.onMainMenuValues = values [7].InnerText;
		AdConstants.onPauseValues = values [9].InnerText;
		AdConstants.onPlayingValues = values [11].InnerText;
		AdConstants.onRewardedValues = values [13].InnerText;
		// This value selects the case in AdController.ShowMoreGames.
		AdConstants.moreGamesPreferenceItem = int.Parse(values [15].InnerText);
	}

	private void AssignAdsKeys(XmlNodeList values) {
		// Twelve values are read from indices 1 to 23, so the dict needs at least 24 children.
		AdConstants.admobBannerID = values [1].InnerText;
		AdConstants.admobStaticID = values [3].InnerText;
		AdConstants.admobVideoID = values [5].InnerText;
		AdConstants.admobRewardedID = values [7].InnerText;
		AdConstants.unityAppID = values [9].InnerText;
		AdConstants.unityVideoID = values [11].InnerText;
		AdConstants.unityRewardedVideoID = values [13].InnerText;
		AdConstants.facebookBannerID = values [15].InnerText;
		AdConstants.facebookStaticID = values [17].InnerText;
		AdConstants.facebookVideoID = values [19].InnerText;
		AdConstants.chartboostAppID = values [21].InnerText;
		AdConstants.chartboostAppSignature = values [23].InnerText;
	}
}
