// Stand-in for the Flurry analytics and ads plugin (Android): calls are logged to Host.Log; no ad is ever
// available, so the manager's events never fire.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum FlurryAdSize { FULLSCREEN }

public class FlurryAndroid
{
    public static bool useTestAds;

    public static void logEvent(string eventName) { Log("logEvent " + eventName); }
    public static void logEvent(string eventName, bool isTimed) { Log("logEvent " + eventName + (isTimed ? " timed" : "")); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Log("logEvent " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }

    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { Log("onStartSession"); }
    public static void onEndSession() { Log("onEndSession"); }
    public static void checkIfAdIsAvailable(string adSpace, FlurryAdSize adSize, long timeout) { Log("checkIfAdIsAvailable " + adSpace); }
    public static void displayAd(string adSpace, FlurryAdSize adSize, long timeout) { Log("displayAd " + adSpace); }

    static void Log(string call) { Host.Log.Add("Flurry: " + call); }
}

/// <summary>The plugin's ad events; offline, none of them ever fires.</summary>
public class FlurryAndroidManager
{
    public static event Action<string> adAvailableForSpaceEvent;
    public static event Action<string> spaceDidReceiveAdEvent;
}
