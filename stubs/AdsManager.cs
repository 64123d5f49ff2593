// Stand-in for the ad plug-in's AdsManager (banner, interstitial and video ads): no ads are shown
// here; each call prints "[ads] CALL", and it keeps whether the banner shows.
using UnityEngine;

public class AdsManager
{
    static AdsManager shared;
    public static AdsManager SharedObject() => shared ?? (shared = new AdsManager());

    public string LeadboltApiKey, HeyzapPublisherID, UnityAdsId, admobBannerID, admobIntertitialID;
    public bool showBannerAtTop;
    public bool bannerShown { get; private set; }

    static void Say(string call) => Host.Print("[ads] " + call);
    public void Initialize() => Say("Initialize");
    public void DisableTestMode() => Say("DisableTestMode");
    public void DisableLogger() => Say("DisableLogger");
    public void ShowBanner() { bannerShown = true; Say("ShowBanner"); }
    public void HideBanner() { bannerShown = false; Say("HideBanner"); }
    public void ShowAdmobInterstitial() => Say("ShowAdmobInterstitial");
    public void HideAdmobInterstitial() => Say("HideAdmobInterstitial");
    public void ShowLeadboltVideoAd() => Say("ShowLeadboltVideoAd");
    public void ShowUnityADS() => Say("ShowUnityADS");
}
