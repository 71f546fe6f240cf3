// Stand-in for the Etcetera native UI plugin (Android): alerts, web views and the e-mail composer are logged.
using UnityEngine;

public class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton)
    {
        Host.Log.Add("Etcetera: alert " + title + ": " + message + " [" + positiveButton + "]");
    }

    public static void showWebView(string url) { Host.Log.Add("Etcetera: web view " + url); }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Host.Log.Add("Etcetera: e-mail to '" + toAddress + "': " + subject);
    }
}
