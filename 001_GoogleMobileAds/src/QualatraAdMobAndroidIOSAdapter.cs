using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

// The AdMob banner on Android and iOS, through the Google Mobile Ads banner client.
// CheckAd: "adOK" when the banner is loaded and shown, "adNotOK" while it is not, "error" when the network failed.
public class QualatraAdMobAndroidIOSAdapter : MonoBehaviour, IAdListener {

    public string adUnitIdAndroid = string.Empty;
    public string adUnitIdIOS = string.Empty;
    public AdPosition position = AdPosition.Bottom;
    private IGoogleMobileAdsBannerClient bannerClient;
    private bool loaded = false;
    private bool shown = false;
    private bool error = false;

    public void ShowAd()
    {
        RemoveAd();
        bannerClient = new BannerClient(this);
        bannerClient.CreateBannerView(Application.platform == RuntimePlatform.IPhonePlayer ? adUnitIdIOS : adUnitIdAndroid, AdSize.Banner, position);
        bannerClient.LoadAd(new AdRequest.Builder().Build());
        bannerClient.ShowBannerView();
        shown = true;
    }

    public void RemoveAd()
    {
        if (bannerClient != null) bannerClient.DestroyBannerView();
        bannerClient = null;
        loaded = false;
        shown = false;
        error = false;
    }

    public string CheckAd()
    {
        if (error) return "error";
        return loaded && shown ? "adOK" : "adNotOK";
    }

    public void FireAdLoaded() { loaded = true; }
    public void FireAdFailedToLoad(string message) { error = true; }
    public void FireAdOpened() { }
    public void FireAdClosing() { }
    public void FireAdClosed() { }
    public void FireAdLeftApplication() { }
}
