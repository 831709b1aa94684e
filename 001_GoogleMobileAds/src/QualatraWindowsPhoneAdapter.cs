/*
 * Picks banner settings for Windows Store or Windows Phone builds and hands them to whatever has
 * subscribed to its public delegates. Each delegate receives this component, so the subscriber
 * reads the chosen ids, size and alignment string from it. Start chooses the settings and fires
 * displayAdsEvent. ShowAd and RefreshAd go through createBanner, RemoveAd fires hideAdsEvent, and
 * CheckAd reports status. Error text placed in ErrorReceived becomes the error flag in Update.
 */
using UnityEngine; 
using System;


// Standard script for setting up a banner.
// Items to manipulate are located at the top


public class QualatraWindowsPhoneAdapter : MonoBehaviour {
  
    /// <summary>
    /// These are the ids for WSA player builds. Start replaces an empty value here, or in any other
    /// id field, with a fixed default string and logs a warning.
    /// </summary>
    public string wpApplicationIdWSA = string.Empty;
    public string wpAdUnitIdWSA = string.Empty;

    [Space(10)]
    public string wpApplicationIdPhone = string.Empty;
    public string wpAdUnitIdPhone = string.Empty;

    /// <summary>
    /// Filled in Start from the WSA or Phone pair, or from the test ids, and read by subscribers.
    /// </summary>
    [HideInInspector]
    public string wpAdUnitId = string.Empty;
    [HideInInspector]
    public string wpApplicationId = string.Empty;

    [Space(20)]
    public int widthWSA = 728;
    public int heightWSA = 90;
    public int widthPhone = 480;
    public int heightPhone = 80;
    /// <summary>
    /// Working size, copied in Start from the WSA or Phone values. The W and S test keys change it.
    /// </summary>
    [HideInInspector]
    public int width = 480;
    [HideInInspector]
    public int height = 80;

    /// Placement for the banner. 
    /// Added in c# script, but modified in Start() to fit Windows Ads properly
    public enum placementEnum{bot, top, right, left} 
    [SerializeField]
    public placementEnum adAlignement = placementEnum.top;
    /// <summary>
    /// Text form of adAlignement, one of left, bot, top or right. Start and createBanner rebuild it
    /// from the enum, while the test arrow keys set it directly.
    /// </summary>
    [HideInInspector]
    public string alignement = "top";

	[Space(20)]
	public bool DebugOn = false;
	public bool test = false; 
	/// <summary>
	/// Update sets error from ErrorReceived, and RemoveAd, ShowAd and RefreshAd clear it.
	/// createBanner sets _bannerCreated and adOK. RemoveAd hides the banner only once
	/// _bannerCreated is true.
	/// </summary>
	private bool error = false; 
	private bool _bannerCreated = false;
	private bool adOK = false;




    /// <summary>
    /// Each delegate is invoked with this component as its argument and is skipped when nothing is
    /// subscribed.
    /// </summary>
    public delegate void DisplayAds(object arg);
    public DisplayAds displayAdsEvent;

    public delegate void HideAds(object arg);
    public HideAds hideAdsEvent;

    public delegate void ResizeAds(object arg);
    public ResizeAds resizeAdsEvent;

    public delegate void ChangeAlignement(object arg);
    public ChangeAlignement changeAlignementEvent;

    public delegate void SetId(object arg);
    public SetId setIdEvent;

    public delegate void ErrorMessage(object arg);

	/// <summary>
	/// Outside code fills this with error text. Update consumes it once, logs it when DebugOn is
	/// set, and clears it.
	/// </summary>
	public String ErrorReceived = null;




    void Start () {


        if (DebugOn) { Debug.Log("KCWPHA - start with windows banner - 0"); }


        // Placement Control
        if (adAlignement == placementEnum.left) { alignement = "left"; }
                    if (adAlignement == placementEnum.bot) { alignement = "bot"; }
                    if (adAlignement == placementEnum.top) { alignement = "top"; }
                    if (adAlignement == placementEnum.right) { alignement = "right"; }
            if (DebugOn) { Debug.Log("KCWPHA - alignment: "+ alignement); }

        if (DebugOn) { Debug.Log("KCWPHA - start with windows banner - 1"); }

        if (wpAdUnitIdPhone == string.Empty)
        {
            Debug.LogWarning("NO Ad-Unit-ID FOR Windows Ads on Windows Phone FOUND!!!! - Setting id to standard id.");
            wpAdUnitIdPhone = "YOUR_PHONE_AD_UNIT_ID";
        }
        if (wpApplicationIdPhone == string.Empty)
        {
            Debug.LogWarning("NO Application-ID FOR Windows Ads on Windows Phone FOUND!!!! - Setting id to standard id.");
            wpApplicationIdPhone = "YOUR_PHONE_APPLICATION_ID";
        }

        if (wpAdUnitIdWSA == string.Empty)
        {
            Debug.LogWarning("NO Ad-Unit-ID FOR Windows Ads on Windows WSA FOUND!!!! - Setting id to standard id.");
            wpAdUnitIdWSA = "YOUR_WSA_AD_UNIT_ID";
        }
        if (wpApplicationIdWSA == string.Empty)
        {
            Debug.LogWarning("NO Application-ID FOR Windows Ads on Windows WSA FOUND!!!! - Setting id to standard id.");
            wpApplicationIdWSA = "YOUR_WSA_APPLICATION_ID";
        }

		// The three WSA player architectures take the WSA ids and size. Every other platform, the
		// editor included, takes the Phone ones.
		if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            wpApplicationId = wpApplicationIdWSA;
            wpAdUnitId = wpAdUnitIdWSA;
            width = widthWSA;
            height = heightWSA;

        }
        else
        {
            wpApplicationId = wpApplicationIdPhone;
            wpAdUnitId = wpAdUnitIdPhone;
			width = widthPhone;
			height = heightPhone;
        }

        // Test mode replaces both chosen ids after the platform choice, so it takes effect on
        // every platform. The size is left unchanged.
        if (test == true)
        {
            if (DebugOn) { Debug.Log("KCWPHA - Test mode ON - Keys replaced"); }
            wpApplicationId = "d25517cb-12d4-4699-8bdc-52040c712cab";
            wpAdUnitId = "10043000";
        }

        // Create ad.
        if (displayAdsEvent != null) {displayAdsEvent(this); }

        if (DebugOn) { Debug.Log("KCWPHA - start with windows banner - End Start()"); }
    }

    /// <summary>
    /// Refreshes alignement, fires changeAlignementEvent and then displayAdsEvent, and marks adOK
    /// true whether or not any subscriber exists.
    /// </summary>
    public void createBanner ()
	{
		if (DebugOn) { Debug.Log("KCWPHA - creating banner"); }
		_bannerCreated = true;//Allow banner to interact

		    // Control Placement
            if (adAlignement == placementEnum.left) { alignement = "left"; }
                        if (adAlignement == placementEnum.bot) { alignement = "bot"; }
                        if (adAlignement == placementEnum.top) { alignement = "top"; }
                        if (adAlignement == placementEnum.right) { alignement = "right"; }

                if (changeAlignementEvent != null) { changeAlignementEvent(this); }

            // Create ad.
            if (displayAdsEvent != null) { displayAdsEvent(this); }

		adOK = true;
	
		
	}

	// Fehler einsammeln.
	void Update ()
	{
		

		// Copying the text and then clearing it keeps one error from being logged again on the
		// next frame. The error flag stays set until a public call resets it.
		if (ErrorReceived != null) {
			if (DebugOn) { Debug.Log ("KCWPHA - ErrorReceived with Windows Ads: " + ErrorReceived); }
			ErrorReceived = null;
			error = true;
		}
		}

	
	// UnityCallback
	//Einfach ein und ausblenden.
	public void RemoveAd(){
        if (DebugOn) { Debug.Log("KCWPHA - removing banner"); }
		error = false;
		if(_bannerCreated == true && hideAdsEvent != null)
		{hideAdsEvent(this);}

	}
	// UnityCallback
	public void ShowAd(){
		adOK = false;
		error = false;
        createBanner();
	}
	
	
	// UnityCallback
	public void RefreshAd(){// Redo Call - erneut  aufrufen
		error = false;
        if (_bannerCreated == true) {adOK = true; } else {adOK = false;}
        createBanner();

	}
	
	
	// UnityCallback
	/// <summary>
	/// Check if an ad has been successfully loaded
	/// </summary>
	/// <returns> string - "adOK" when loaded, "adNotOK" when not loaded, "error" on error</returns>
	
	public string CheckAd(){
        // In the OS X and Windows editors it answers adNotOK before looking at any flag.
        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor ) {
            return "adNotOK";// Calling CheckAd on Editor
        }
        

       // error takes priority over adOK, so CheckAd returns error even after a banner was created.
       if (error == true)
       {
           return "error";
       }
       else
       {
           if (adOK)
           {
               return "adOK";
           }
           else
           {
               return "adNotOK";
           }
           
       }
	}


    void OnGUI()
    {
        // These debug controls work only when test is true. OnGUI can run several times a frame
        // and GetKey stays true while a key is held, so a held key fires its delegate repeatedly.
        if(test ==  true) {
        int fingerCount = 0;
        foreach (Touch t in Input.touches)
	     {
                // Counts touches still on the screen. Exactly two shows the ad and exactly three
                // hides it.
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    fingerCount++;
          }
          if (fingerCount == 2){Debug.Log("Fingercount1"+fingerCount);
                if(displayAdsEvent != null){Debug.Log("Fingercount2"+fingerCount);displayAdsEvent(this);}}
          if(fingerCount == 3) { if(hideAdsEvent != null){hideAdsEvent(this); }}

	  if(Input.GetKey(KeyCode.A)) {
            Debug.Log("display ad" + fingerCount);
                if (displayAdsEvent != null) { displayAdsEvent(this); }}

	   if(Input.GetKey(KeyCode.Q)) { Debug.Log("hide ad" + fingerCount+  hideAdsEvent);
            if (hideAdsEvent != null) { hideAdsEvent(this); }}

	   if(Input.GetKey(KeyCode.C)) {
            Debug.Log("create ad" + fingerCount);
                if (setIdEvent != null) { setIdEvent(this); }}

        if (Input.GetKey(KeyCode.UpArrow)) { alignement = "top";
            if (changeAlignementEvent != null) { changeAlignementEvent(this); }}

	      if (Input.GetKey(KeyCode.DownArrow)) { alignement = "bot";
            if (changeAlignementEvent != null) { changeAlignementEvent(this); }}

	      if (Input.GetKey(KeyCode.RightArrow)) {alignement = "right";
            if (changeAlignementEvent != null) { changeAlignementEvent(this); }}
            
	   if(Input.GetKey(KeyCode.LeftArrow)) { alignement = "left";
            if (changeAlignementEvent != null) { changeAlignementEvent(this); }}
            
        // Windows Banner Ad resizen    
        if(Input.GetKey(KeyCode.W)) { height = height + 10;
            // Each W call grows both sides by 10, so 480x80 becomes 490x90. S shrinks them the
            // same way, and the values are not clamped.
            width = width + 10;if (resizeAdsEvent != null) { resizeAdsEvent(this); }}
	  if(Input.GetKey(KeyCode.S)) { height = height - 10;
            width = width - 10;
            if (resizeAdsEvent != null) { resizeAdsEvent(this); }
		  }
	   
    }
    }
	
}
