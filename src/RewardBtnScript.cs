/*
 * Runs one free-reward button, whose behaviour is chosen by reward_name. InitRewardBtn must run
 * first: it binds the click, reads the amount and currency from RewardData, fills the price label
 * and greys out rewards that were already claimed. A click starts the matching action, which is an
 * offer wall, a video ad, a social post, a web page or an invite e-mail. For the post, web page
 * and e-mail actions, addMoney then credits the currency, spawns a flying reward and records the
 * claim, either after the post succeeds or after a three-second wait, and disableButton greys the
 * button.
 */
using UnityEngine;
using System.Collections;


public class RewardBtnScript : MonoBehaviour 
{	
	public string reward_name;
	
	public int reward;
	
	public UserDataStorage.MoneyType money_type;
	
	
	private FreeRewardWindowScript _rewardWindow;
	
	/// <summary>
	/// Expects the parent object to hold the FreeRewardWindowScript; the first read also fills
	/// _rewardWindow, which addMoney uses directly.
	/// </summary>
	FreeRewardWindowScript rewardWindow
	{
		get {
			if (_rewardWindow == null)
			{
				_rewardWindow = transform.parent.gameObject.GetComponent<FreeRewardWindowScript>();
			}
			return _rewardWindow;
		}
	}
	
	
	static string _emailHTML = string.Empty;
	/// <summary>
	/// Loads the emailHTML text resource on first use and shares it across all buttons through the
	/// static field.
	/// </summary>
	static string emailHTML
	{
		get {
			if (_emailHTML == string.Empty)
			{
				_emailHTML = ((TextAsset) Resources.Load("emailHTML", typeof(TextAsset))).text;
			}
			
			return _emailHTML;
		}
	}

	public void InitRewardBtn()
	{
		rewardWindow.AddFuncToButton(Util.GetChildByNameHierarchy(transform, "Image Button"), onRewardBtnClick);
					
		reward = RewardData.getRewardValueByName(reward_name);
		// Only the type name "star" maps to STARS, and any other name gives CRYSTAL.
		money_type = RewardData.getMoneyTypeByName(reward_name) == "star" ? UserDataStorage.MoneyType.STARS : UserDataStorage.MoneyType.CRYSTAL;		
		
		// The crystal icon is shown only for crystal rewards.
		Util.GetChildByNameHierarchy(transform, "RewardPrice.crystal").active = money_type == UserDataStorage.MoneyType.CRYSTAL;
		
		Util.GetChildByNameHierarchy(transform, "RewardPrice.reward_price_tf").GetComponent<UILabel>().text = "+" + reward;		
		
		// Claimed rewards start disabled, except watch_video and tap_joy, which stay clickable on
		// every run.
		if (UserDataStorage.HasClickedFreeReward(reward_name) && reward_name != "watch_video" && reward_name != "tap_joy")
		{
			disableButton();
			return;
		}
	}
	
	/// <summary>
	/// Reset on each video click so that onSpaceDidReceiveAd displays the ad at most once per
	/// request.
	/// </summary>
	bool AdAlreadyRecieved = false;
	
	/// <summary>
	/// Displays the ad each time the availability event arrives, whereas onSpaceDidReceiveAd is
	/// limited by AdAlreadyRecieved.
	/// </summary>
	void onAdAvailableForSpace(string cookies)
	{
		Debug.Log("Avail adAvailableForSpaceEvent");
		FlurryAndroid.displayAd("VideoAds", FlurryAdSize.FULLSCREEN, 1000);							
	}
	
	void onSpaceDidReceiveAd(string cookies)
	{
		Debug.Log("Received AD spaceDidReceiveAdEvent");
		if (!AdAlreadyRecieved)
		{
			AdAlreadyRecieved = true;
			FlurryAndroid.displayAd("VideoAds", FlurryAdSize.FULLSCREEN, 1000);	
		}
	}
	
	void onRewardBtnClick()
	{
		if (!ErrorWindowScript.HasInternetConnection())
		{
			ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.NO_INTERNET);
			return;
		}
		
		// A disabled image button marks a claimed reward, so later clicks stop here.
		if (!transform.Find("Image Button").GetComponent<UIImageButton>().enabled)
		{
			return;
		}
		
		Localization loc = Localization.instance;
		
		if (reward_name == "tap_joy")
		{
			FlurryAndroid.logEvent("SHOW_INSTALL");
			
			SponsorPaySDKDemo.instance.launchOfferWallNow();
		}
		
		// Video is skipped when BillingPlatform.isTequila is set; on Amazon builds the
		// availability check is not started, but the handlers are still attached.
		if (reward_name == "watch_video" && !BillingPlatform.isTequila)
		{
			
			FlurryAndroid.logEvent("SHOW_VIDEO");
			if (!NUserData.isAmazon)
			{
				AdAlreadyRecieved = false;
				FlurryAndroid.checkIfAdIsAvailable("VideoAds", FlurryAdSize.FULLSCREEN, 1000);
			}
			
			// The handlers are taken off before they are added, so each event shows the ad once
			// however often the button was clicked.
			FlurryAndroidManager.adAvailableForSpaceEvent -= onAdAvailableForSpace;
			FlurryAndroidManager.adAvailableForSpaceEvent += onAdAvailableForSpace;
			
			FlurryAndroidManager.spaceDidReceiveAdEvent -= onSpaceDidReceiveAd;
			FlurryAndroidManager.spaceDidReceiveAdEvent += onSpaceDidReceiveAd;
		}
		
		if (reward_name == "facebook_post")
		{
			// Premium players get the #gold_ texts and everyone else the #free_ texts, and both
			// keys are localized only when the post is made.
			string postText = UserDataStorage.IsPremium ? "#gold_" : "#free_";
			string linkName = UserDataStorage.IsPremium ? "#gold_" : "#free_";
			
			string link = string.Empty;
			string iconLink = NUserData.AppIcon;
			
			postText += "ANDROID_FB_PostMessage";
			linkName += "ANDROID_FB_LinkName";
			
			link = NUserData.AndroidGameLink;
			
			// Posting waits for login: the success handler posts and records the postFacebook
			// achievement, crediting is left to OnFbSuccess, and a failed login shows an alert.
			FacebookAndroid.loginWithRequestedPermissions(new string[]{ "publish_stream" });
			
			FacebookManager.loginSucceededEvent += () => {
				Facebook.instance.postMessageWithLinkAndLinkToImage(loc.Get(postText), link, loc.Get(linkName), iconLink, "OutFight", OnFbSuccess);
				
				#region ACHIEVEMENTS
					UserDataStorage.AddAchiveState("postFacebook", 1);
				#endregion
			};
			
			FacebookManager.loginFailedEvent += (string reason) => {
				string[] buttons = new string[] { "OK" };
				
				EtceteraAndroid.showAlert(loc.Get("#ErrorTitle"), loc.Get("#FacebookLoginFailed"), buttons[0]);
			};
		}
		
		if (reward_name == "twitter")
		{
			EtceteraAndroid.showWebView("https://social.example/game-twitter");
			
			// The reward is credited three seconds after the page opens, through showAndAdd.
			StartCoroutine(showAndAdd(3));
		}
		
		if (reward_name == "facebook_group")
		{
			EtceteraAndroid.showWebView("https://social.example/game-facebook");
			
			StartCoroutine(showAndAdd(3));
		}
		
		if (reward_name == "invite_friend")
		{
			EtceteraAndroid.showEmailComposer(string.Empty, loc.Get("#EmailTitle"), emailHTML, true);
			
			StartCoroutine(showAndAdd(3));
		}
	}
	
	/// <summary>
	/// Called back after a successful post, it credits the reward and greys the button.
	/// </summary>
	void OnFbSuccess(string str, object obj)
	{
		Debug.Log(str);
		
		addMoney(reward);
		disableButton();
	}
	
	/// <summary>
	/// Adds plusMoney to stars or crystals according to money_type, spawns a flying reward 100
	/// units back along -z from this button, and records the claim so that InitRewardBtn disables
	/// the button next time.
	/// </summary>
	void addMoney(int plusMoney)
	{		
		if (money_type == UserDataStorage.MoneyType.STARS)
		{
			UserDataStorage.stars += plusMoney;
		}
		else if (money_type == UserDataStorage.MoneyType.CRYSTAL)
		{
			UserDataStorage.crystals += plusMoney;
		}
		
		
		
		GameObject flying_reward = (GameObject) Instantiate(_rewardWindow.flyingRewardFab);
		flying_reward.GetComponent<FlyingReward>().reward = plusMoney;
		flying_reward.transform.position = gameObject.transform.position - Vector3.forward * 100;
		
		UserDataStorage.AddFreeRewardClicked(reward_name);
	}
	
	/// <summary>
	/// Greys every child widget and disables the image button, which onRewardBtnClick checks in
	/// order to ignore further clicks.
	/// </summary>
	void disableButton()
	{
		foreach (UIWidget wid in gameObject.GetComponentsInChildren<UIWidget>())
		{
			wid.color = Color.gray;
		}
		
		transform.Find("Image Button").GetComponent<UIImageButton>().enabled = false;
	}
	
	
	IEnumerator showAndAdd (float time) {
		yield return new WaitForSeconds(time);
		addMoney(reward);
		disableButton();
	}
}
