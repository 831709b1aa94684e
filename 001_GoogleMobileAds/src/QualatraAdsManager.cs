/*
 * Picks which banner ad network to show and keeps rotating through them at runtime. Once a global
 * settings object holds an app name, a non-premium app posts that object's query string to a
 * server URL built from the app name. It parses the reply into a list of provider codes, or falls
 * back to a built-in per-platform order. Update then polls the active banner each frame: on
 * failure it steps to the next code in the list, and on success it re-downloads the list every
 * secondsToWaitCheck seconds. Offline or in test mode it shows a house ad instead. Banners are
 * shown and hidden through child adapter components cached in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QualatraWeb;

public class QualatraAdsManager : MonoBehaviour
{
    /// <summary>
    /// Built-in provider orders used when the downloaded list yields no codes. Codes are 1-based:
    /// checkAds subtracts one, so code 1 is Admob and code 7 is ADX.
    /// </summary>
    private int[] priorityAdsProviderCodeArrayAndroid = {1,2,3,4,5,6,7};
    private int[] priorityAdsProviderCodeArrayIOS = {4,1,2,3,5,6,7};
    private int[] priorityAdsProviderCodeArrayWP8 = {6,1,2,4,5,3,7};
    [Space(20)]
    public bool debug = false;
    public bool printDebugLog = false;//print out the debug in the log
	public bool printDebugStreamer  = false;//print out the debug in the visual debug Streamer
	public bool testNoNetwork  = false;//Test the Ads as No Network, view the status on the visual debug Streamer
	public bool showTestGUIButtons  = false;//Show buttons to test Ads
    public GameObject GlobalVariables;
    private float waitTimeToChangeAd;
    private string myProdName;
    /// <summary>
    /// The placeholder token is replaced with the normalised app name on the first download. Later
    /// calls find no token and reuse the same URL.
    /// </summary>
    public string myCheckUrl = "http://§§§.android.adserver.example/android/ad/pread/unity_ad.pl";
    private string myAppNativeInfos;
    private string myAppName = string.Empty;
    private string postQuery;
    private bool premiumApp = false;
    private bool listReceived = false;
    public string[] priorityAdsProviderNameArray;
	public int[] priorityAdsProviderCodeArray;
	                                                        	
    private int actualPriorityBannerPosition;
    //ADS - Start
    [Space(20)]
    public bool activateWindowsAds = true;
    public bool activateAdmob = true;
    public bool activateIAd = true;
    public bool activateQualatra = true;
    public bool activateHouseAd = true;
    public bool activateAdx = true;

    private QualatraAdMobAndroidIOSAdapter adMobBannerAndroidScript;
    private QualatraAdMobAndroidIOSAdapter adMobBannerIOSScript;
	private QualatraAdxAdapter adxBannerScript;
    private QualatraBanner QualatraBannerScript;
    private QualatraHouseAd QualatraHouseAdScript;
    private QualatraWindowsPhoneAdapter MicrosoftBannerScript;
    private string myAdsPriorityList = string.Empty;
	/// <summary>
	/// Frames StartLater waits while the first scene (level 0) is still loaded, before it checks
	/// for the global settings object.
	/// </summary>
	private int waitFramesBeforeActivating = 10; // With this option one could remove the empty space that shows up in apps
    //ADS - End

    private string myAppVersion;
    private string myBundleIdentifierAndroid;
    private string myBundleIdentifierIphone;
    private string myBundleIdentifierWP;
    private string myBundleVersion;
    /// <summary>
    /// Index into localAdsPriorityList of the provider now being tried; Update moves it forward one
    /// step for each failing provider.
    /// </summary>
    private int myBundleVersionCode = 0;
    private int activeBanner;
    private bool showHouseAdBanner = false;
    [HideInInspector]
    public bool forceDontShowBannerInPlayVideoModus = false;
    [Space(20)]
    public List<int> dontShowBannerOnLevel;
    /// <summary>
    /// Starts true, so entering a no-ads state only calls removeAllAds when banners were allowed on
    /// the previous frame, not on every frame.
    /// </summary>
    private bool levelNoAds = true;
    public bool dontShowBannerNow;
    [Space(20)]
    public float secondsToWaitCheck = 60f;
    /// <summary>
    /// Deadline for an "adNotOK" banner; 0 means no grace period is running.
    /// </summary>
    private float giveTheAdSomeTime = 0f;

    private List<int> localAdsPriorityList;

    private bool readyToShowAds = false;



    void Awake()
    {
        //Check if there are 2 or more instances of THIS gameobject
        UnityEngine.Object[] qualatraAdsManager = FindObjectsOfType(GetType());
        if (qualatraAdsManager.Length >= 2)
        {
            Destroy(gameObject);
        }

        // Cache a references to this component's game objects.
        MicrosoftBannerScript = transform.FindChild("WindowsBanner").GetComponent<QualatraWindowsPhoneAdapter>();
        QualatraBannerScript = transform.FindChild("QualatraBanner").GetComponent<QualatraBanner>();
        QualatraHouseAdScript = transform.FindChild("QualatraHouseAd").GetComponent<QualatraHouseAd>();
        adMobBannerAndroidScript = transform.FindChild("AdMobBanner Android IOS").GetComponent<QualatraAdMobAndroidIOSAdapter>();
        // The same adapter serves both Android and iOS, so both fields point to one component.
        adMobBannerIOSScript = adMobBannerAndroidScript;
		adxBannerScript = transform.FindChild("AdxBanner").GetComponent<QualatraAdxAdapter>();
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the manager and its child banners alive across scene loads. If the global object
        // is missing at Start, StartLater is never started and no ads run.
        DontDestroyOnLoad(gameObject);
        GameObject globalVariables = GameObject.Find("_KC Global Variable - do not destroy");
        if (globalVariables)
        {
            StartCoroutine(StartLater());
        }
    }
    IEnumerator StartLater()
    {
        // Waits at most waitFramesBeforeActivating frames, and stops early as soon as a scene
        // other than level 0 is loaded.
        for (int i = waitFramesBeforeActivating; i > 0 && Application.loadedLevel == 0; i--)
            yield return new WaitForEndOfFrame();

        while (!GameObject.Find("_KC Global Variable - do not destroy"))
            yield return new WaitForEndOfFrame();

        // The app name is the signal that the global settings are filled in. The premium flag and
        // query string are read only after it is non-empty.
        while (GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name == string.Empty)
            yield return new WaitForEndOfFrame();
        
        premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
        postQuery = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
        myAppName = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name;
        // Premium apps never start the priority download, so readyToShowAds stays false and Update
        // does nothing.
        if (!premiumApp)
            StartCoroutine(GetMyAdsPriorityList());
    }

    /// <summary>
    /// Builds localAdsPriorityList and shows its first entry. It downloads only when listReceived
    /// is false; otherwise it re-parses the cached myAdsPriorityList. Update also calls it when the
    /// list is used up, and activateAds calls it after clearing listReceived to force a fresh
    /// download.
    /// </summary>
    IEnumerator GetMyAdsPriorityList()
    {
        debugger("GetMyAdsPriorityList - 1 started the priority list download");
        readyToShowAds = false;
        if (!listReceived)
        {
            myAppName = myAppName.ToLower();
            // Example: "My App 2" becomes "myapp", which is the value put into the URL.
            myAppName = Regex.Replace(myAppName, "[^a-z]+", string.Empty);  // ignore all except lowerd a-z
            myCheckUrl = myCheckUrl.Replace("§§§", myAppName);
            
            WWWForm form = new WWWForm();
            // The query string "a=1&b=2" becomes form fields a=1 and b=2. An empty segment, such
            // as after a trailing '&', is skipped by the empty-key check.
            string[] postArray = postQuery.Split('&');
            foreach (string parameter in postArray)
            {
                string[] parameterSplit = parameter.Split('=');
                if (parameterSplit[0] != string.Empty)
                    form.AddField(parameterSplit[0], parameterSplit[1]);
            }
            listReceived = false;

            debugger("GetMyAdsPriorityList - 2 myCheckUrl ===> " + myCheckUrl);
            KCWeb myWeb = KCWeb.Instance;
            myWeb.retrieveText(myCheckUrl, form, 5, 15, true);
            // Polls the request once per frame until its status is set; the error field then tells
            // success from failure.
            while (!myWeb.status)
                yield return null;
            if (myWeb.error == null)
            {
                debugger("GetMyAdsPriorityList - 3 APPLIST==>> " + myWeb.textResult);
                myAdsPriorityList = myWeb.textResult;
                listReceived = true;
            }
            else
            {
                debugger("GetMyAdsPriorityList - 4 xxxxxxxxxxxxxx Connection Problem! Load Level => " + myWeb.error);
                listReceived = false;
            }
            myWeb.destroyInstance();
        }
        localAdsPriorityList = new List<int>();
        if (listReceived)
        {
            // A reply "x=4&y=1" yields [4, 1]. Entries with no value or a non-numeric value are
            // dropped, and their order is the showing order.
            string[] tempArray = myAdsPriorityList.Split('&');
            foreach (string parameter in tempArray)
            {
                string[] parameterSplit = parameter.Split('=');
                int providerCode;
                if (parameterSplit[0] != string.Empty && parameterSplit.Length > 1 && int.TryParse(parameterSplit[1], out providerCode))
                {
                    localAdsPriorityList.Add(providerCode);
                }
            }
        }
        // An empty list, from a failed download or a reply with no usable codes, falls back to the
        // platform order. On a platform other than the three checked, the inspector value of
        // priorityAdsProviderCodeArray is used. listReceived becomes true, so the next cycle
        // re-parses the cached text instead of downloading.
        if (localAdsPriorityList.Count == 0)
        {
            //if priority is false, add local platform depending settings
            if (Application.platform == RuntimePlatform.Android)
            {
                priorityAdsProviderCodeArray = priorityAdsProviderCodeArrayAndroid;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                priorityAdsProviderCodeArray = priorityAdsProviderCodeArrayIOS;
            }
            else if (Application.platform == RuntimePlatform.WP8Player)
            {
                priorityAdsProviderCodeArray = priorityAdsProviderCodeArrayWP8;
            }
            localAdsPriorityList.AddRange(priorityAdsProviderCodeArray);
            listReceived = true;
        }
        if (listReceived)
        {
            debugger("GetMyAdsPriorityList - 5 Start to set the actual ad 0 - checkAds(localAdsPriorityList[0]) ==> " + localAdsPriorityList[0]);
            actualPriorityBannerPosition = 0;

            bool checkLevel = false; 
            // Yields at least one frame and keeps waiting while the loaded level is listed in
            // dontShowBannerOnLevel. The first banner is only requested on an allowed level.
            while (!checkLevel) {
                bool checkThisTime = true;
                foreach (int i in dontShowBannerOnLevel)
                {
                    if (i == Application.loadedLevel)
                    {
                        checkThisTime = false;
                    }
                }
                checkLevel = checkThisTime;
                yield return new WaitForEndOfFrame();
            }
            

            debugger("GetMyAdsPriorityList - 6 showing now ad - readyToShowAds: " + readyToShowAds + " checkAds(localAdsPriorityList[0]) ==> " + localAdsPriorityList[0]);
            checkAds(localAdsPriorityList[0]);
            // Starts the refresh timer that Update compares with Time.time once the banner reports
            // "adOK".
            waitTimeToChangeAd = Time.time + secondsToWaitCheck;
        }
        yield return true;
    }
    /// <summary>
    /// Takes a 1-based provider code, starts that network's banner and records it in activeBanner,
    /// which Update reads to choose whose CheckAd to poll. Codes above the array length wrap to
    /// Admob. For example, with 7 entries code 9 becomes 8, which is above 6, so it falls to case
    /// 0.
    /// </summary>
    void checkAds(int selectedAdsProvider)
    {
        readyToShowAds = false;
        selectedAdsProvider--;
        if (selectedAdsProvider > priorityAdsProviderCodeArray.Length - 1)
        {
            selectedAdsProvider = 0;
        }
        switch (selectedAdsProvider)
        {
            case 0: //Admob
                debugger("Check Admob Banner");
                activeBanner = selectedAdsProvider;
                // Admob is skipped on the Windows Store player targets even when activated.
                // activeBanner is still set, so Update polls the Admob adapter.
                if (activateAdmob && (Application.platform != RuntimePlatform.WSAPlayerARM && Application.platform != RuntimePlatform.WSAPlayerX64 && Application.platform != RuntimePlatform.WSAPlayerX86))
                {
                    removeAllAds("admob");
                    adMobBannerAndroidScript.ShowAd();
                    debugger("Start Admob Banner");
                }
                break;
            case 1: //Qualatra
                debugger("Check Qualatra Banner");
                activeBanner = selectedAdsProvider;
                if (activateQualatra)
                {
                    removeAllAds("qualatra");
                    debugger("Start Qualatra Banner");
                    QualatraBannerScript.ShowAd();
                }
                break;
            // Inmobi, Smaato, iAd and Microsoft only set activeBanner. Update then gets an empty
            // or "OSnotSupported" result and moves on to the next provider.
            case 2: //Inmobi
                debugger("Start inmobi");
                activeBanner = selectedAdsProvider;
                break;
            case 3: //Smaato
                activeBanner = selectedAdsProvider;
                debugger("Start smaato");
                break;
            case 4: //iAd
                debugger("Check IAD Banner");
                activeBanner = selectedAdsProvider;
                if (activateIAd)
                {
                    debugger("Start iAd Banner");
                }
                break;
            case 5: // Microsoft ADs
                debugger("Check Microsoft Banner");
                activeBanner = selectedAdsProvider;
                break;
            case 6: //ADX
                debugger("Check ADX Banner");
                activeBanner = selectedAdsProvider;
                if (activateAdx)
                {
                    removeAllAds("adx");
                    adxBannerScript.ShowAd();
                    debugger("Start ADX Banner");
                }
                break;
        }
		// Set even when the chosen network was deactivated. Update's polling then decides whether
		// to advance.
		readyToShowAds = true;
    }
	public void deactivateAds()
    {
        // Hides every banner and the house ad. Because readyToShowAds is false, Update stops until
        // activateAds runs.
        removeAllAds("all");
        readyToShowAds = false;
    }
    public void activateAds()
    {
        showHouseAdBanner = false;
        giveTheAdSomeTime = 0f;
        actualPriorityBannerPosition = 0;
        waitTimeToChangeAd = Time.time + secondsToWaitCheck;
        // Clearing listReceived makes the restarted coroutine download the list again instead of
        // reusing the cached reply.
        listReceived = false;
        debugger("Activate Ads again - Start to show new banner");
        StartCoroutine(GetMyAdsPriorityList()); 
    }
    
    /// <summary>
    /// Hides every adapter except the one named. The house ad is hidden in every case, and "all"
    /// matches none of the names, so it hides everything.
    /// </summary>
    void removeAllAds(string noRemove)
    {
        if (noRemove != "admob")
            adMobBannerAndroidScript.RemoveAd();
        if (noRemove != "adx")
            adxBannerScript.RemoveAd();
        QualatraHouseAdScript.RemoveAd();
        if (noRemove != "qualatra")
            QualatraBannerScript.RemoveAd();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (readyToShowAds)
        {
            //Check if this level no Ads ===============
            bool checkLevel = true;
            foreach (int i in dontShowBannerOnLevel)
            {
                if (i == Application.loadedLevel)
                {
                    checkLevel = false;
                }
            }
            //If necessary don't show banners now
            if (dontShowBannerNow)
            {
                // A zero deadline means that once dontShowBannerNow is cleared, the first "adOK"
                // frame at once starts a new list download.
                checkLevel = false;
                //Forcing to get a new banner AFTER deactivating a "dontShowBannerNow"
                waitTimeToChangeAd = 0f;
            }
            if (!checkLevel)
            {
                if(!levelNoAds)
                {
                    removeAllAds("all");
                }
                levelNoAds = true;
            }
            else
            {
                levelNoAds = false;
            //==========================================

            //show Qualatra House Ad banner, if both network are off
            if (!KCNetwork.KCOnline() && !showHouseAdBanner && !premiumApp || testNoNetwork && !showHouseAdBanner)
            {
                if (activateHouseAd == true)
                {
                    removeAllAds("all");
                    showHouseAdBanner = true;
                    debugger("NO NETWORK NOW SHOW HOUSEBANNER");
                    QualatraHouseAdScript.ShowAd();
                }
            }
            if (KCNetwork.KCOnline() && checkLevel && !premiumApp && !testNoNetwork) //means that a connection could be made
            {
                string result = string.Empty;
                switch (activeBanner)
                {
                    case 0: //Admob
                        result = adMobBannerAndroidScript.CheckAd();
                        break;
                    case 1: //Qualatra
                        result = QualatraBannerScript.CheckAd();
                        break;
                    case 2: //Inmobi
                        break;
                    case 3: //Smaato
                        break;
                    case 4: //iAd
                        break;
                    case 5: // Microsoft
                        result = "OSnotSupported";
                        break;
                    case 6: //ADX
                        result = adxBannerScript.CheckAd();
                        break;
                }
                // The first "adNotOK" opens a five-second grace period. For example, "adNotOK" at
                // time 100 sets the deadline to 105, and only a poll after 105 moves on.
                if (result == "adNotOK" && giveTheAdSomeTime == 0f)
                {
                    giveTheAdSomeTime = Time.time + 5f;
                }
                // Empty results come from the providers with no adapter check. "error" and
                // "OSnotSupported" move on at once, with no grace period.
                if (result == "adNotOK" && giveTheAdSomeTime < Time.time || result == "OSnotSupported" || result == "error" || result == string.Empty) //wait some seconds till get the Ad first before removing it.
                {
                    giveTheAdSomeTime = 0f;
                    // if the position is in the ArrayBounds ==============
                    if (localAdsPriorityList != null && actualPriorityBannerPosition + 1 < localAdsPriorityList.Count)
                    {
                        waitTimeToChangeAd = Time.time + secondsToWaitCheck;
                        debugger("Update - Show the next banner - result: " + result + " activeBanner: " + activeBanner + " - Time: " + Time.time);
                        actualPriorityBannerPosition++;

                        checkAds(localAdsPriorityList[actualPriorityBannerPosition]);
                    }
                    else
                    {
                        debugger("Update - Show FIRST banner - Time: " + Time.time);
                        StartCoroutine(GetMyAdsPriorityList());
                    }
                }
                if (result == "adOK")
                {
                    // Hides a house ad left over from an offline period once a network banner has
                    // loaded.
                    if (showHouseAdBanner || QualatraHouseAdScript.CheckAd() == "adOK")
                    {
                        QualatraHouseAdScript.RemoveAd();
                    }
                    showHouseAdBanner = false;
                    giveTheAdSomeTime = 0f;
                    // A working banner is kept for secondsToWaitCheck seconds, then the list is
                    // downloaded again and rotation restarts from its first entry.
                    if (Time.time > waitTimeToChangeAd)
                    {
                        waitTimeToChangeAd = Time.time + secondsToWaitCheck;
                        listReceived = false;
                        debugger("Update - Start to show new banner. readyToShowAds= " + readyToShowAds + " - Time: " + Time.time);
                        StartCoroutine(GetMyAdsPriorityList());
                    }
                }
            }

            }
        }
    }
    
    void OnGUI()
    {
        // A very low depth draws these test buttons above other OnGUI output.
        GUI.depth = -1100000;
        if (showTestGUIButtons == true)
        {
            if (testNoNetwork == true)
            {
                if (GUI.Button(new Rect(250, 261, 90, 60), "Network ON"))
                {
                    testNoNetwork = false;
                }
            }
            else
            {
                if (GUI.Button(new Rect(250, 261, 90, 60), "Network OFF"))
                {
                    testNoNetwork = true;
                }
            }
            
            // These buttons only hide the banners and flip the flag; the new setting applies the
            // next time checkAds reaches that provider.
            if (GUI.Button(new Rect(350, 661, 150, 60), "Activate ADMOB"))
            {
                removeAllAds("all");
                activateAdmob = true;
                Debug.Log("Admob activated");
            }
            
            if (GUI.Button(new Rect(350, 721, 150, 60), "DEACTIVATE ADMOB"))
            {
                removeAllAds("all");
                activateAdmob = false;                
                Debug.Log("Admob DEactivated");
            }
            
            if (GUI.Button(new Rect(350, 861, 150, 60), "Activate ADX"))
            {
                removeAllAds("all");
                activateAdx = true;
                Debug.Log("Adx activated");
            }

            if (GUI.Button(new Rect(350, 921, 150, 60), "DEACTIVATE ADX"))
            {
                removeAllAds("all");
                activateAdx = false;
                Debug.Log("Adx DEactivated");
            }
        }
    }

    /// <summary>
    /// Messages go out only when debug is on, and then to each output whose flag is set, prefixed
    /// with "KAM - ".
    /// </summary>
    void debugger(string value)
    {
        if (debug)
        {
            if (printDebugLog) Debug.Log("KAM - " + value);
            if (printDebugStreamer) DebugStreamer.messages.Add("KAM - " + value);
        }
    }
}
