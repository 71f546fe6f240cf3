/*
 * A modal error popup takes its title, text and button action from the kind of failure passed to a
 * static entry point. ShowErrorWindow fetches the registered window, fills its three labels, and
 * binds the OK button either to quitting the application or to closing the popup. It then opens
 * the popup. A separate helper reports whether the device has any network route.
 */
using UnityEngine;


public class ErrorWindowScript : BaseWindowScript 
{
    /// <summary>
    /// Each case has a fixed integer value; any other integer cast to this type falls through to
    /// the default branch.
    /// </summary>
    public enum ERROR_TYPE
    {
        NO_INTERNET = 0,
        NO_ADS_AVAILABLE = 1,
        NO_VIDEO_AVAILABLE = 2,
        PURCHASE_FAILED = 3
    }

    /// <summary>
    /// ShowErrorWindow writes to all three labels without null checks, so each must be assigned
    /// before an error is shown.
    /// </summary>
    public UILabel ErrorTitle;
    public UILabel ErorDescr;
    public UILabel ErrorBtnlabel;

    public bool fakeShow = false;

    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"),
            OnCloseBtnClicked);
    }

    /// <summary>
    /// Closes every window and then asks the application to quit; Unity ignores Quit in the editor,
    /// so there only the log line appears.
    /// </summary>
    void onRestartGameClicked()
    {
        WindowManager.CloseAllWindows();
        Application.Quit();
        Debug.Log("restart game!");
    } 

    public static void ShowErrorWindow(ERROR_TYPE type)
    {  
        ErrorWindowScript window = WindowManager.GetWindow("ErrorWindow") as ErrorWindowScript;
        // A popup already on screen wins: a second error raised meanwhile is dropped with only a
        // log message.
        if (window.isShown)
        {
            Debug.Log("Window " + window.name + " already ishowing");
            return;
        }

        // Other windows are closed first only on the locations scene; elsewhere they stay open
        // underneath.
        if (Application.loadedLevelName == SceneManager.LOCATIONS_SCENE)
        {

            WindowManager.CloseAllWindows();
        }


	    switch( type)
	    {
            case ERROR_TYPE.NO_INTERNET:
                {
                    // Filled whenever the caller raises it, whatever the device reports.
                    window.ErrorTitle.text = Localization.instance.Get("#error_window_title");
                    window.ErorDescr.text = Localization.instance.Get("#error_no_inet_descr");
                    window.ErrorBtnlabel.text = Localization.instance.Get("#restart_game");

                    // The OK button is rebound on each call so its action matches the current
                    // error type.
                    window.AddFuncToButton(Util.GetChildByName(window.transform, "OkBtn"),
                        window.onRestartGameClicked);
                break;
                }
            case ERROR_TYPE.NO_ADS_AVAILABLE:
                {
                    window.ErrorTitle.text = Localization.instance.Get("#error_window_title");
                    window.ErorDescr.text = Localization.instance.Get("#error_no_ads_descr");
                    window.ErrorBtnlabel.text = Localization.instance.Get("#Ok");

                    window.AddFuncToButton(Util.GetChildByName(window.transform, "OkBtn"),
                    window.OnCloseBtnClicked);
                break;
                }
            case ERROR_TYPE.NO_VIDEO_AVAILABLE:
                {
                    window.ErrorTitle.text = Localization.instance.Get("#error_window_title");
                    window.ErorDescr.text = Localization.instance.Get("#error_no_video_desrc");
                    window.ErrorBtnlabel.text = Localization.instance.Get("#Ok");

                    window.AddFuncToButton(Util.GetChildByName(window.transform, "OkBtn"),
                    window.OnCloseBtnClicked);
                break;
                }
            case ERROR_TYPE.PURCHASE_FAILED:
                {
                    window.ErrorTitle.text = Localization.instance.Get("#error_purchase_title");
                    window.ErorDescr.text = Localization.instance.Get("#error_purchase_descr");
                    window.ErrorBtnlabel.text = Localization.instance.Get("#Ok");

                    window.AddFuncToButton(Util.GetChildByName(window.transform, "OkBtn"),
                    window.OnCloseBtnClicked);
                break;
                }
            default:
                {
                    window.ErrorTitle.text = Localization.instance.Get("#error_window_title");
                    window.ErorDescr.text = Localization.instance.Get("#error_window_title");
                    window.ErrorBtnlabel.text = Localization.instance.Get("#Ok");

                    window.AddFuncToButton(Util.GetChildByName(window.transform, "OkBtn"),
                    window.OnCloseBtnClicked);
                break;
                }
	    }
        WindowManager.ShowWindow("ErrorWindow", false);
    }

    /// <summary>
    /// Returns false only for NotReachable; any carrier or local network route counts as connected,
    /// even if no server answers.
    /// </summary>
    public static bool HasInternetConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

}
