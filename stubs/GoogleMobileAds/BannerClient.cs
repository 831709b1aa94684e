// Stand-in for the Google Mobile Ads SDK's banner client on the device: no ad network is reached.
// A banner loads when it has an ad unit id and the device is online, and fails to otherwise; the
// listener hears which, as from the SDK. There is no native view to show or hide.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds
{
    internal class BannerClient : IGoogleMobileAdsBannerClient
    {
        readonly IAdListener listener;
        string adUnitId;
        public BannerClient(IAdListener listener) => this.listener = listener;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId)) listener.FireAdFailedToLoad("Invalid ad unit id");
            else if (Application.internetReachability == NetworkReachability.NotReachable) listener.FireAdFailedToLoad("Network Error");
            else listener.FireAdLoaded();
        }

        public void ShowBannerView() { }
        public void HideBannerView() { }
        public void DestroyBannerView() { }
    }
}
