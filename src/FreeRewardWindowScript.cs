/*
 * A free-reward panel lays out its buttons for the build and then refreshes each reward button
 * whenever it opens. On start, Amazon builds drop FlurryBtn and TapjoyBtn and shift the rest up.
 * Every build then drops FlurryBtn, and each direct RewardBtnScript child is initialized before
 * the base window setup. Each layout step has its own flag, so repeating it on the same instance
 * changes nothing.
 */
using UnityEngine;
using System.Collections;


public class FreeRewardWindowScript : BaseWindowScript
{
    public GameObject flyingRewardFab;
    public GameObject[] hideForAmazon;
    private bool RemovedVideo = false;
    private bool AdjustedForAmazon = false;
    private bool AdjustedForFlurry = false;

	void Start () 
	{
        // On Amazon both adjustments stack: buttons rise by 260 then 130, 390 in all, and a
        // background height of 1 goes to 0.5 and then to 0.375.
        if (NUserData.isAmazon)
        {
            AdjustForAmazon();
        }
        // TapjoyBtn can still be found here after AdjustForAmazon destroyed it, because Unity
        // delays Destroy until the end of the frame.
        RemoveVideo();
            
            initPricesAndCounts();
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"),
            OnCloseBtnClicked);
	}

    void RemoveVideo()
    {
        if (RemovedVideo)
        {
            return;
        }

        RemovedVideo = true;
        // Only FlurryBtn is null-checked; each other named child must exist, or FindChild returns
        // null and the position update throws.
        if (transform.FindChild("FlurryBtn") != null)
        {
            Destroy(transform.FindChild("FlurryBtn").gameObject);
        }
        transform.FindChild("TapjoyBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("FacebookBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("EmailBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("LikeBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("TwitterBtn").localPosition += new Vector3(0, 130, 0);
        // Cuts a quarter of the current height, so a scale of 1 becomes 0.75.
        transform.FindChild("BackgroundPanel").localScale -= new Vector3(0, transform.FindChild("BackgroundPanel").localScale.y / 4, 0);
    }

    void AdjustForAmazon()
    {
        if (AdjustedForAmazon)
        {
            return;
        }

        AdjustedForAmazon = true;
        if (transform.FindChild("FlurryBtn") != null)
        {
            Destroy(transform.FindChild("FlurryBtn").gameObject);
        }
        if (transform.FindChild("TapjoyBtn") != null)
        {
            Destroy(transform.FindChild("TapjoyBtn").gameObject);
        }
        transform.FindChild("FacebookBtn").localPosition += new Vector3(0, 260, 0);
        transform.FindChild("EmailBtn").localPosition += new Vector3(0, 260, 0);
        transform.FindChild("LikeBtn").localPosition += new Vector3(0, 260, 0);
        transform.FindChild("TwitterBtn").localPosition += new Vector3(0, 260, 0);
        transform.FindChild("BackgroundPanel").localScale -= new Vector3(0, transform.FindChild("BackgroundPanel").localScale.y / 2, 0);
    }

    void AdjustForFlurry()
    {
        if (AdjustedForFlurry)
        {
            return;
        }

        AdjustedForFlurry = true;
        if (transform.FindChild("TapjoyBtn") != null)
        {
            Destroy(transform.FindChild("TapjoyBtn").gameObject);
        }
        transform.FindChild("FacebookBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("EmailBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("LikeBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("TwitterBtn").localPosition += new Vector3(0, 130, 0);
        transform.FindChild("BackgroundPanel").localScale -= new Vector3(0, transform.FindChild("BackgroundPanel").localScale.y * 0.25f, 0);
    }

    void initPricesAndCounts()
    {
        // Looks only at direct children, so a RewardBtnScript nested deeper is not initialized.
        for (int i = 0; i < transform.childCount; ++i)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            if (obj.GetComponent<RewardBtnScript>() != null)
            {
                obj.GetComponent<RewardBtnScript>().InitRewardBtn();
            }
        }
    }

    IEnumerator InitSponsorPay()
    {
        Debug.Log("InitSponsorPay");
        SponsorPayPluginMonoBehaviour.Init();
        // StartToInit runs one second after the plugin's Init.
        yield return new WaitForSeconds(1);
        SponsorPaySDKDemo.instance.StartToInit();
    }

	// Update is called once per frame
	void Update () 
	{
	
	}

    public override void Show()
    {
        bool videosAvailable = false;
        if (!NUserData.isAmazon)
        {
            Level level = LocationMapManager.GetLevelByRealNum(SceneManager.showFlurryWindowLevel);

            videosAvailable = level != null && UserDataStorage.IsLevelCaptured(level.number);
        }
        // The object is activated before base.Show, and the reward buttons are refreshed after it,
        // so counts are current each time the panel opens.
        gameObject.SetActive(true);
        // On non-Amazon builds the SDK is asked to start again on every open while its instance
        // exists.
        if (!NUserData.isAmazon && SponsorPaySDKDemo.instance != null)
        {
            Debug.Log("InitSponsorPay !NUserData.isAmazon && SponsorPaySDKDemo.instance != null");
            SponsorPaySDKDemo.instance.StartToInit();
        }
        base.Show();
        initPricesAndCounts();
        FlurryAndroid.logEvent("SHOW_FREE_REWARD", false);
    }

    void OnFacebookBtnClicked()
    {

    }
}
