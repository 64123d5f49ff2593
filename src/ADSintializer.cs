/*
 * Configures the shared AdsManager with ad network IDs and initializes it in Awake, before any
 * Start runs. Two seconds after Start it preloads a video module, and the public methods show a
 * Leadbolt video or a Unity Ads ad on demand.
 */
using UnityEngine;

public class ADSintializer : MonoBehaviour
{
    public static bool check;

    private void Awake()
    {
        AdsManager manager = AdsManager.SharedObject();
        manager.LeadboltApiKey = "YOUR_LEADBOLT_API_KEY";
        manager.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
        manager.UnityAdsId = "YOUR_UNITY_ADS_ID";

        manager.Initialize();
    }

    void Start()
    {
        if (!check)
        {
            check = true;
        }
        // Invoke finds the method by its name, so this string must match CachevideoAd exactly.
        Invoke("CachevideoAd", 2.0f);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void videoAd()
    {
        AdsManager.SharedObject().ShowLeadboltVideoAd();
    }

    void CachevideoAd()
    {
        AppTrackerAndroid.loadModuleToCache("video");
    }
    public void callUnityAds()
    {
        AdsManager.SharedObject().ShowUnityADS();
    }
}
