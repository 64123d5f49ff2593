// Stand-in for the share plug-in's SocialNetworks: the device's share sheet prints "[share] TITLE URL".
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Host.Print("[share] " + title + " " + url);
}
