/*
 * A single shared popup serves several reward and notice messages through static entry points.
 * Each Show method fills the title, description, bonus and button labels, picks the arrow or the
 * crystal sprite, and opens the window only if it is closed. Calling one while another is on
 * screen replaces the contents in place. The window is looked up by name once and cached, but the
 * label and sprite accessors search the child hierarchy again on every read.
 */
using UnityEngine;


public class DailyWindowScript : BaseWindowScript
{
    static DailyWindowScript _window;

    /// <summary>
    /// While the lookup yields null, nothing is cached and the next access looks the window up
    /// again.
    /// </summary>
    static DailyWindowScript window
    {
        get
        {
            if (_window == null)
            {
                _window = WindowManager.GetWindow("DailyWindow") as DailyWindowScript;
            }
            return _window;
        }
    }

    /// <summary>
    /// If a child named in one of these paths is missing, FindChild returns null and the matching
    /// Show method throws.
    /// </summary>
    static UILabel title
    {
        get
        {
            return window.transform.FindChild("titleTF").GetComponent<UILabel>();
        }
    }
    static UILabel description
    {
        get
        {
            return window.transform.FindChild("textTF").GetComponent<UILabel>();
        }
    }

    static UILabel bonus_tf
    {
        get
        {
            return window.transform.FindChild("bonusTF").GetComponent<UILabel>();
        }
    }

    static UILabel ok_tf
    {
        get
        {
            return window.transform.FindChild("FreeBtn/Label").GetComponent<UILabel>();
        }
    }

    static UISprite arrow
    {
        get
        {
            return window.transform.FindChild("ArrowlSpr").GetComponent<UISprite>();
        }
    }

    static UISprite crystall
    {
        get
        {
            return window.transform.FindChild("crystalSpr").GetComponent<UISprite>();
        }
    }
	/// <summary>
	/// Init runs first, then the close and free buttons are bound; the free button just hides the
	/// window, whichever popup it carries.
	/// </summary>
	void Start () 
	{
        Init();

        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"),
            OnCloseBtnClicked);
        AddFuncToButton(Util.GetChildByName(transform, "FreeBtn"),
            OnFreeBtnClicked);
	}
	
    public override void Show()
    {
        base.Show();
    }

    void OnFreeBtnClicked()
    {
        Hide();
    }

    public static void ShowNotEnoughtLabActivation(LabItemBS labItem)
    {
        // Shows how many more activations are still needed, with no plus sign: a price of 5 with 2
        // activated gives 3.
        bonus_tf.text = (labItem.price - labItem.ItemGroup.activated_count).ToString();
        description.text = Localization.instance.Get("#LabGroupActivation_descr");
        title.text = Localization.instance.Get("#LabGroupActivation_title");
        ok_tf.text = Localization.instance.Get("#Ok");

        // The arrow takes the crystal's place here; every reward popup below sets the two the
        // other way round.
        arrow.enabled = true;
        crystall.enabled = false;

        if (!window.isShown)
        {
            WindowManager.ShowWindow("DailyWindow", true);
        }
    }

    public static void ShowDailyBonus()
    {
        bonus_tf.text = "+" + UserDataStorage.GetDailyBonus().ToString();
        description.text = Localization.instance.Get("#DailyBonusMessage");
        title.text = Localization.instance.Get("#DailyBonusTitle");
        ok_tf.text= Localization.instance.Get("#TakeIt");

        arrow.enabled = false;
        crystall.enabled = true;

        if (!window.isShown)
        {
            WindowManager.ShowWindow("DailyWindow", true);
        }
    }

    public static void ShowSponsorBonus(int reward)
    {
        bonus_tf.text = "+" + reward.ToString();
        description.text = Localization.instance.Get("#SponsorWindowDescr");
        title.text = Localization.instance.Get("#SponsorWindowTitle");
        ok_tf.text = Localization.instance.Get("#TakeIt");

        arrow.enabled = false;
        crystall.enabled = true;

        if (!window.isShown)
        {
            // Unlike the other popups, this one passes false as the second argument.
            WindowManager.ShowWindow("DailyWindow", false);
        }
    }
    public static void ShowFlurryBonus(int reward)
    {
        bonus_tf.text = "+" + reward.ToString();
        description.text = Localization.instance.Get("#FlurryBonusDescr");
        title.text = Localization.instance.Get("#FlurryBonusTitle");
        ok_tf.text = Localization.instance.Get("#TakeIt");

        arrow.enabled = false;
        crystall.enabled = true;

        if (!window.isShown)
        {
            WindowManager.ShowWindow("DailyWindow", true);
        }
    }

    public static void ShowAllModesCompletedBonus(int level)
    {   
        // Twice the default-mode crystal reward: a level paying 10 crystals shows +20.
        int reward = RewardLevelData.GetLevelCrystalCount(level, Level.LevelMode.DEFAULT) * 2;

        string message = Localization.instance.Get("#LevelMasteredDescr");
        // The %lev_name% placeholder is swapped for the localized name under a per-level key, so
        // level 7 looks up #name_level_7.
        message = message.Replace("%lev_name%", Localization.instance.Get("#name_level_" + level));

        bonus_tf.text = "+" + reward.ToString();
        description.text = message;
        title.text = Localization.instance.Get("#LevelMasteredTitle");
        ok_tf.text = Localization.instance.Get("#TakeIt");


        arrow.enabled = false;
        crystall.enabled = true;

        if (!window.isShown)
        {
            WindowManager.ShowWindow("DailyWindow", true);
        }
    }
}
