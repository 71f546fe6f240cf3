/*
 * Chooses which payment routes the game offers. CanSendSMS asks Android's package manager whether
 * the device has telephony and caches the answer. isTequila and isGooglePlay both build on that
 * answer, adding the player's country, the number of captured levels and two flags set from
 * outside.
 */
using UnityEngine;

using System.Collections.Generic;

public class BillingPlatform
{
	static bool _CanSendSMS = false;
	static bool _canSendSmsInited = false;
	public static bool CanSendSMS
	{
		get {
			// The cache is filled only on Android. Other platforms return false at the platform
			// check each time and never call into Java.
			if(_canSendSmsInited){
				return _CanSendSMS;
			}
			if(Application.platform!=RuntimePlatform.Android) {
				return false;
			}
			string permission = "android.hardware.telephony";
			bool hasPermission = false;
			AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
			hasPermission = packageManager.Call<bool>("hasSystemFeature", permission);
			if(hasPermission == false){
				Debug.Log("NO PHONE!");
				_CanSendSMS = false;
				_canSendSmsInited = true;
			} else {
				Debug.Log("HAS PHONE!");
				_CanSendSMS = true;
				_canSendSmsInited = true;
			}
			return _CanSendSMS;
		}
	}
	
	public static List<string> CountriesForTequila = new List<string>(new string[]{"ARG","BRA","CHN"});
	static bool isTequilaCountry {
		get {
			// IndexOf gives -1 for a country not in the list; for example, "BRA" gives 1, which
			// yields true.
			return CountriesForTequila.IndexOf(NUserData.CurrentCountry)>-1;
		}
	}
	static bool _showTequila = false;
	public static bool isTequila {
		get {
			// Needs telephony plus at least one of three things: a listed country, enough captured
			// levels, or the flag set through the setter.
			return CanSendSMS && (isTequilaCountry || CompletedEnoughtLevels || _showTequila);
		}
		set {
			_showTequila = value;
		}
	}
	static bool _billingSupported = false;
	public static bool isGooglePlay {
		get {
			// Offered when billing was reported supported and the SMS route is not fully unlocked,
			// meaning there is no telephony or there are too few levels. Country and the manual
			// flag are not checked here, so both routes can be true at once, e.g. for "ARG" with
			// few levels.
			return (!CanSendSMS || !CompletedEnoughtLevels) && _billingSupported;
		}
		set {
			_billingSupported = value;
		}
	}
	
	public static bool CompletedEnoughtLevels {
		get {
			// Uses >=, so with a minimum of 5, exactly 5 captured levels already counts.
			return UserDataStorage.LevelsCaptured.Count>=NUserData.minLevelsForTequila;
		}
	}
	public static void InitBillingPlatform() {
	}
}
