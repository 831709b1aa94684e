/*
 * Runs the game's ad manager through the Play harness. Each test starts scene 0 on a chosen
 * platform, optionally with a local ad server. It then checks the banner the view reports, the
 * requests posted to the server, the log text and DebugStreamer.messages. The cases cover the
 * served priority list, handing on past failing networks, the platform's own order when no usable
 * list exists, and periodic re-reading of the list. They also cover levels and flags that suppress
 * the banner, the offline house ad, the test GUI buttons, the Windows adapter, video ads and the
 * AdMob adapter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : Play
{
    /// <summary>
    /// This is re-evaluated on every use, so after a second StartAds within one test it reaches the
    /// manager of the newly started game.
    /// </summary>
    QualatraAdsManager Manager => Find<QualatraAdsManager>("QualatraAdsManager");

    /// <summary>
    /// The three debug switches are set right after starting because several assertions search the
    /// log and the streamer messages for lines that only debug output writes.
    /// </summary>
    void StartAds(string adUrl = null, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Start(0, platform, adUrl);
        Manager.debug = Manager.printDebugLog = Manager.printDebugStreamer = true;
    }

    /// <summary>
    /// Until runs before the message argument is evaluated. A failed wait therefore reports the
    /// banner shown at the moment the assertion gives up.
    /// </summary>
    void Banner(string expected, float seconds = 30) => Assert.True(Until(() => View.Banner() == expected, seconds, 3), View.Banner());

    [Fact]
    public void ManagerPostsTheQueryAndShowsTheFirstServedNetwork()
    {
        StartAds(AdServer("adx=7&admob=1"));
        Banner("AdxBanner");
        // The posted body must carry app, platform and version. Platform is the lower-case android
        // that StartAds defaults to.
        Assert.Contains("POST /ballgame/ad: app=ballgame, platform=android, version=1.0", requests);
        Assert.Contains(DebugStreamer.messages, m => m.StartsWith("KAM - GetMyAdsPriorityList - 3"));
        Assert.Contains("KAM - Start ADX Banner", log.ToString());
    }

    [Fact]
    public void FailingAndUnservedNetworksHandOnToTheNext()
    {
        StartAds(AdServer("inmobi=3&microsoft=6&admob=1&qualatra=2"));
        // Blanking the Android ad unit id makes AdMob fail. The test expects inmobi, microsoft and
        // AdMob all to be passed over before Qualatra, the last network listed.
        Find<QualatraAdMobAndroidIOSAdapter>("AdMobBanner Android IOS").adUnitIdAndroid = "";
        Banner("QualatraBanner");
    }

    [Fact]
    public void AListWithoutCodesFallsBackToThePlatformOrder()
    {
        // Here admob has no code and adx has a non-numeric one. The list must be dropped without
        // any exception, and the log shows the platform order starting with entry 1.
        StartAds(AdServer("admob&adx=seven"));
        Banner("AdMobBanner Android IOS");
        Assert.Contains("checkAds(localAdsPriorityList[0]) ==> 1", log.ToString());
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void WithoutTheServerThePlatformOrderServesAndRestartsAtTheEnd()
    {
        // Without a server on iPhone, the first entry of the local list logs as 4, against 1 on
        // Android in the previous test.
        StartAds(null, RuntimePlatform.IPhonePlayer);
        Banner("AdMobBanner Android IOS");
        Assert.Contains("checkAds(localAdsPriorityList[0]) ==> 4", log.ToString());
        Manager.activateAdmob = Manager.activateQualatra = Manager.activateAdx = false;
        Manager.deactivateAds();
        Manager.activateAds();
        // Split returns more than two parts only when "Show FIRST banner" appears at least twice.
        // So with admob, qualatra and adx switched off, restarting ads must run through the list
        // and begin again at its end.
        Assert.True(Until(() => log.ToString().Split("Show FIRST banner").Length > 2, 60, 3));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TheListIsReadAgainWhileABannerIsOk()
    {
        StartAds(AdServer("qualatra=2"));
        // A two-second check interval means a second POST of the list is expected within ten
        // seconds while the Qualatra banner stays up.
        Manager.secondsToWaitCheck = 2;
        Banner("QualatraBanner");
        Assert.True(Until(() => requests.Count >= 2, 10, 3));
    }

    [Fact]
    public void NoBannerOnListedLevelsWhileHeldBackOrForAPremiumApp()
    {
        StartAds();
        // Level 1 is where the game sits after eight seconds, as the next assertion checks.
        // Listing it keeps the banner off there, while level 2 shows one.
        Manager.dontShowBannerOnLevel.Add(1);
        Seconds(8);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("none", View.Banner());
        Application.LoadLevel(2);
        Banner("AdMobBanner Android IOS");
        Frames(1);
        // The flag hides the banner within a frame, and clearing it brings a banner back.
        // deactivateAds then removes it for good.
        Manager.dontShowBannerNow = true;
        Frames(1);
        Assert.Equal("none", View.Banner());
        Manager.dontShowBannerNow = false;
        Assert.True(Until(() => View.Banner() != "none", 30, 3));
        Manager.deactivateAds();
        Seconds(2);
        Assert.Equal("none", View.Banner());

        StartAds(AdServer("admob=1"));
        // In a second run with premiumApp set, no banner appears and no request reaches the
        // server, even though one is configured.
        Find<GlobalVariables>("_KC Global Variable - do not destroy").premiumApp = true;
        Seconds(10);
        Assert.Equal("none", View.Banner());
        Assert.Empty(requests);
    }

    [Fact]
    public void HouseAdShowsOfflineAndGoesWhenANetworkIsOk()
    {
        StartAds();
        Banner("AdMobBanner Android IOS");
        // Offline, the house ad replaces AdMob. Back online, the test expects QualatraBanner
        // rather than the AdMob banner shown before.
        Application.internetReachability = NetworkReachability.NotReachable;
        Banner("QualatraHouseAd");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Banner("QualatraBanner");
    }

    [Fact]
    public void TestButtonsSwitchTheNetworkAndTheNetworks()
    {
        StartAds();
        Manager.showTestGUIButtons = true;
        Banner("AdMobBanner Android IOS");
        // These are GUI click coordinates of the test buttons. The first toggles testNoNetwork,
        // which brings the house ad while level 1 stays loaded. The others turn AdMob off, then
        // adx off and on again.
        ClickGui(295, 291);
        Assert.True(Manager.testNoNetwork);
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Banner("QualatraHouseAd");
        ClickGui(295, 291);
        Assert.False(Manager.testNoNetwork);
        ClickGui(425, 751);
        Assert.False(Manager.activateAdmob);
        Assert.Contains("Admob DEactivated", log.ToString());
        ClickGui(425, 951);
        Assert.False(Manager.activateAdx);
        ClickGui(425, 891);
        Assert.True(Manager.activateAdx);
        Assert.Contains(Engine.Drawn, d => d.StartsWith("Label \"KAM - "));
    }

    [Fact]
    public void WindowsAdapterTakesItsIdsShowsAndCollectsErrors()
    {
        StartAds(null, RuntimePlatform.WSAPlayerX64);
        var adapter = Find<QualatraWindowsPhoneAdapter>("WindowsBanner");
        // On WSA x64 the adapter keeps its placeholder id and width 728. The editor run below
        // expects 10043000 and 480 instead.
        Assert.Equal("YOUR_WSA_AD_UNIT_ID", adapter.wpAdUnitId);
        Assert.Equal(728, adapter.width);
        int shown = 0, hidden = 0;
        adapter.displayAdsEvent = _ => shown++;
        adapter.hideAdsEvent = _ => hidden++;
        adapter.adAlignement = QualatraWindowsPhoneAdapter.placementEnum.bot;
        adapter.ShowAd();
        Assert.Equal(("adOK", "bot", 1), (adapter.CheckAd(), adapter.alignement, shown));
        // An error text turns CheckAd to "error" by the next frame. RemoveAd resets it to "adOK"
        // and raises hideAdsEvent once.
        adapter.ErrorReceived = "No ad available";
        Frames(1);
        Assert.Equal("error", adapter.CheckAd());
        adapter.RemoveAd();
        Assert.Equal(("adOK", 1), (adapter.CheckAd(), hidden));
        adapter.test = true;
        // With test on, pressing A shows the ad again, so shown goes from 1 to 2.
        Engine.Press(KeyCode.A);
        Frames(1);
        Assert.Equal(2, shown);

        Start(0, RuntimePlatform.WindowsEditor);
        string shownWith = null;
        adapter.displayAdsEvent = a => shownWith = ((QualatraWindowsPhoneAdapter)a).wpAdUnitId;
        // The clone is made after restarting in the editor. Its handler, copied along with the
        // adapter, must receive the editor id, and ShowAd there gives "adNotOK".
        adapter = (QualatraWindowsPhoneAdapter)Object.Instantiate(adapter, Vector3.zero, Quaternion.identity);
        Frames(1);
        Assert.Equal(("10043000", 480, "10043000"), (adapter.wpAdUnitId, adapter.width, shownWith));
        adapter.ShowAd();
        Assert.Equal("adNotOK", adapter.CheckAd());
    }

    [Fact]
    public void VideoAdsPlayAndComeBackToTheSender()
    {
        Start(0);
        Application.LoadLevel(1);
        Frames(1);
        // The GUI click at these coordinates on level 1 plays a video, whose callback logs True
        // and then loads level 2. Clicking "Level 1" there loads scene 3.
        ClickGui(440, 575);
        Assert.Contains("I'm Back. Video Played? True", log.ToString());
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
        Click(GameObject.Find("Level 1").transform.position);
        Frames(1);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void TimedVideoWaitsForItsTime()
    {
        Start(0);
        Application.LoadLevel(1);
        Frames(1);
        ClickGui(440, 775);
        Assert.Contains("Video Played? False", log.ToString());
        // The timed video logs False when tried right away and True after 121 seconds.
        Seconds(121);
        Application.LoadLevel(1);
        Frames(1);
        ClickGui(440, 775);
        Assert.Contains("Video Played? True", log.ToString());
    }

    [Fact]
    public void AdMobBannerLoadsOnlyOnlineWithAnAdUnit()
    {
        Start(0);
        var admob = Find<QualatraAdMobAndroidIOSAdapter>("AdMobBanner Android IOS");
        admob.ShowAd();
        Assert.Equal("adOK", admob.CheckAd());
        admob.RemoveAd();
        Assert.Equal("adNotOK", admob.CheckAd());
        // With the network unreachable, ShowAd leaves the AdMob adapter in "error" instead of
        // "adOK".
        Application.internetReachability = NetworkReachability.NotReachable;
        admob.ShowAd();
        Assert.Equal("error", admob.CheckAd());
    }
}
