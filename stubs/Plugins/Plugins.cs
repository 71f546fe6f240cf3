// Stand-in for the phone plugins: skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

// =====================================================================================
// Android Java bridge (these two live in namespace UnityEngine; used only by BillingPlatform.CanSendSMS)
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default; }
        public FieldType GetStatic<FieldType>(string fieldName) { return default; }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

public enum FlurryAdSize { FULLSCREEN }

public class FlurryAndroid
{
    public static bool useTestAds;
    public static void logEvent(string eventName) { }
    public static void logEvent(string eventName, bool isTimed) { }
    public static void logEvent(string eventName, Dictionary<string, string> parameters) { }
    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { }
    public static void onEndSession() { }
    public static void checkIfAdIsAvailable(string adSpace, FlurryAdSize adSize, long timeout) { }  // called with int 1000
    public static void displayAd(string adSpace, FlurryAdSize adSize, long timeout) { }
}

public class FlurryAndroidManager
{
    public static event Action<string> adAvailableForSpaceEvent;
    public static event Action<string> spaceDidReceiveAdEvent;
}

public class FacebookAndroid
{
    public static void loginWithRequestedPermissions(string[] permissions) { }
}

public class FacebookManager
{
    public static event Action loginSucceededEvent;
    public static event Action<string> loginFailedEvent;
}

public class Facebook
{
    public static Facebook instance;
    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler) { }
}

public class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton) { }
    public static void showWebView(string url) { }
    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { }
}

public class SponsorPayPluginMonoBehaviour : UnityEngine.MonoBehaviour
{
    public static void Init() { }
}

public class SponsorPaySDKDemo : UnityEngine.MonoBehaviour
{
    public static SponsorPaySDKDemo instance;
    public void StartToInit() { }
    public void launchOfferWallNow() { }
}

