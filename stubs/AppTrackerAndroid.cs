// Stand-in for the ad SDK's AppTrackerAndroid: caching a placement prints "[ads] loadModuleToCache NAME".
using UnityEngine;

public static class AppTrackerAndroid
{
    public static void loadModuleToCache(string placement) => Host.Print("[ads] loadModuleToCache " + placement);
}
