// Stand-in for the Facebook plugin (Android): offline, so a login fails and a post ends with an error.
using System;
using UnityEngine;

public class FacebookAndroid
{
    /// <summary>Logged; the login fails in the next frame (FacebookManager.loginFailedEvent).</summary>
    public static void loginWithRequestedPermissions(string[] permissions)
    {
        Host.Log.Add("Facebook: login " + string.Join(",", permissions));
        Host.nextFrame += () => FacebookManager.LoginFailed("offline: no connection to Facebook");
    }
}

public class FacebookManager
{
    public static event Action loginSucceededEvent;
    public static event Action<string> loginFailedEvent;

    internal static void LoginFailed(string reason)
    {
        if (loginFailedEvent != null)
            loginFailedEvent(reason);
    }
}

public class Facebook
{
    public static readonly Facebook instance = new Facebook();

    /// <summary>Logged; the completion handler gets an error and no result.</summary>
    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
    {
        Host.Log.Add("Facebook: post " + message);
        completionHandler("offline: the post was not sent", null);
    }
}
