/*
 * Drives a single top panel that holds a tooltip area and the bank, free reward, map, premium
 * account and lab help buttons. Start stores the component in the static instance, then refreshes
 * texts and button visibility. ButtonClick dispatches on the clicked object's name to play a click
 * sound and open a window or change scene, and it does nothing while any window is queued.
 * ShowToolTip and HideTooltip only set the static shown flag and re-run initButtonsAndTexts, which
 * localizes the labels and shows or hides each button for the current scene.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class ItemInfo : MonoBehaviour {
    public static ItemInfo instance;
	private Vector3 prevPos;
    public MonoBehaviour target;
	
	public Camera renderCamera;
    public GameObject tooltipp;
    public UILabel tooltippTF;
    public UILabel tooltipTitleTF;
    public GameObject tooltippBG;
    public GameObject fade;
    public GameObject _bankBtn;
    public GameObject _freeBuyBtn;
    public GameObject _mapBtn;
    public GameObject _premiumAccBtn;
    public GameObject _questionLabBtn;

    /// <summary>
    /// Each button getter uses the inspector-assigned object when there is one; otherwise it
    /// searches under tooltipp and caches the result. The first three match a name anywhere below
    /// tooltipp, while the premium and lab help buttons are found by a path under TopLeftAnchor.
    /// </summary>
    private GameObject bankBtn
    {
        get
        {
            if (_bankBtn == null)
            {
                _bankBtn = Util.GetChildByNameRecursively(tooltipp.transform, "BankBtn");
            }
            return _bankBtn;
        }
    }
    private GameObject freeBuyBtn
    {
        get
        {
            if (_freeBuyBtn == null)
            {
                _freeBuyBtn = Util.GetChildByNameRecursively(tooltipp.transform, "FreeBtn");
            }
            return _freeBuyBtn;
        }
    }
    private GameObject mapBtn
    {
        get
        {
            if (_mapBtn == null)
            {
                _mapBtn = Util.GetChildByNameRecursively(tooltipp.transform, "MapBtn");
            }
            return _mapBtn;
        }
    }
    private GameObject premiumAccBtn
    {
        get
        {
            if (_premiumAccBtn == null)
            {
                _premiumAccBtn = Util.GetChildByNameHierarchy(tooltipp.transform, "TopLeftAnchor/PremiumAccBtn");
            }
            return _premiumAccBtn;
        }
    }
    private GameObject questionLabBtn
    {
        get
        {
            if (_questionLabBtn == null)
            {
                _questionLabBtn = Util.GetChildByNameHierarchy(tooltipp.transform, "TopLeftAnchor/QuestionLabBtn");
            }
            return _questionLabBtn;
        }
    }

    public List<GameObject> interactiveObjects;
    public UILabel BuyOrUpgLabel;
    private static Dictionary<string, int> eq;

    private static Color RED_COLOR = new Color(0.969f, 0.247f, 0.122f, 1f);
    public static Color DARK_RED_COLOR = new Color(0.469f, 0f, 0f, 1f);
    static bool shown = false;

    void Start () {
        // instance must be set before HideTooltip runs, because HideTooltip returns early when
        // instance is null.
        instance = this;
        HideTooltip();
        initButtonsAndTexts();
        interactiveObjects = new List<GameObject>(new GameObject[] {   bankBtn, freeBuyBtn, mapBtn, premiumAccBtn, 
                                                                        questionLabBtn });
        AdjustPremiumBtn();
	}
    public void AdjustPremiumBtn()
    {
        // This depends only on premium status, while initButtonsAndTexts also requires the
        // locations scene before it shows the button.
        premiumAccBtn.SetActiveRecursively(!UserDataStorage.IsPremium);
    }
    void ButtonClick(GameObject button)
    {
        // The case labels must match the GameObject names exactly; a button with any other name
        // plays no sound and does nothing.
        if (WindowManager.instance.windowsQueue.Count > 0) { return; }
        switch (button.name)
        {
            case "QuestionLabBtn":
                SoundManager.Play(
                    SoundManager.PRESS_BUTTON, 
                    SoundManager.click_distance, 
                    false, 
                    SoundManager.click_sound, 
                    null
                );
                (WindowManager.GetWindow("TutorialWindow") as TutorialWindowScript).showTutorWindow("lab", true);
                break;

            case "PremiumAccBtn":
                SoundManager.Play(
                    SoundManager.PRESS_BUTTON,
                    SoundManager.click_distance,
                    false,
                    SoundManager.click_sound,
                    null
                );
                WindowManager.ShowWindow("PremiumAccountWindow", true);
                break;

            case "BankBtn":
                SoundManager.Play(SoundManager.PRESS_BUTTON, SoundManager.click_distance, false, SoundManager.click_sound, null);
                WindowManager.ShowWindow("BankWindow", true);
                break;

            case "FreeBtn":
                SoundManager.Play(
                    SoundManager.PRESS_BUTTON, 
                    SoundManager.click_distance, 
                    false, 
                    SoundManager.click_sound, 
                    null
                );
                WindowManager.ShowWindow("FreeRewardWindow", true);
                break;

            case "MapBtn":
                SoundManager.Play(SoundManager.PRESS_BUTTON, SoundManager.click_distance, false, SoundManager.click_sound, null);

                // Lab item selection is cleared before the location scene loads.
                LabItemManager.unChooseAllItems();
                SceneManager.LoadLocation(true);
                break;
        }
    }

    public void initButtonsAndTexts()
    {
        string titleTFText = string.Empty, hintTFText = string.Empty;
        Color hintTextColor = new Color(1f, 1f, 1f);

        setPriceColor();

        hintTFText = Localization.instance.Get("#lab_hint");
        titleTFText = Localization.instance.Get("#Hint") + ":";

        bankBtn.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Localization.instance.Get("#more_stars");
        freeBuyBtn.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = Localization.instance.Get("#free_stars");

        bankBtn.transform.FindChild("Label").gameObject.GetComponent<UILocalizeFonts>().Localize();
        freeBuyBtn.transform.FindChild("Label").gameObject.GetComponent<UILocalizeFonts>().Localize();

        tooltippTF.GetComponent<UILabel>().color = hintTextColor;
        tooltippTF.GetComponent<UILabel>().text = hintTFText;
        tooltippTF.GetComponent<UILocalizeFonts>().Localize();
        tooltipTitleTF.GetComponent<UILabel>().text = titleTFText;
        tooltipTitleTF.GetComponent<UILocalizeFonts>().Localize();

        // Button visibility by scene: the map button appears everywhere except locations, the
        // premium button only in locations for non-premium users, and the lab help button only in
        // the laboratory.
        bool isLocationScene = SceneManager.curScene == SceneManager.Scene.LOCATIONS;
        bool isLabScene = SceneManager.curScene == SceneManager.Scene.LABORATORY;


        mapBtn.SetActiveRecursively(!isLocationScene);
        premiumAccBtn.SetActiveRecursively(isLocationScene && !UserDataStorage.IsPremium);
        questionLabBtn.SetActiveRecursively(isLabScene);
        // The tooltip background and labels are disabled on every call, whatever the shown flag
        // says.
        tooltippBG.active = false;
        tooltippTF.enabled = false;
        tooltipTitleTF.enabled = false;

        if (isLocationScene) 
        {
            // In locations the background's children are deactivated as well, not just the
            // background itself.
            tooltippBG.SetActiveRecursively(false);
        }
    }
		
		private void setPriceColor()
		{ }

		public static void ShowItem(MonoBehaviour script)
		{
				// Requires Start to have run; before that, instance is null.
				instance.ShowToolTip(script);
		}

		public void ShowToolTip(MonoBehaviour data_)
		{
			target = data_;
            shown = true;
            initButtonsAndTexts();
		}

		IEnumerator OnCompleteHideFade(float time)
		{
				// Meant to run through StartCoroutine: it waits the given number of seconds and
				// then deactivates the fade object.
				yield return new WaitForSeconds(time);

				fade.active = false;
		}

		public static void HideTooltip()
		{
            if (instance == null)
            {
                return;
            }

            // shown is static, so it holds one value shared across every ItemInfo.
            shown = false;
            instance.initButtonsAndTexts();
        }

        public static bool itemShown
        {
            get { return shown; }
        }

        /// <summary>
        /// These checks look at the type of the last target passed to ShowToolTip, and only while
        /// the shared flag is set.
        /// </summary>
        bool isShopItemShown
        {
            get { return itemShown && target != null && target is ShopItemScript; }
        }

        bool isLabItemShown
        {
            get { return itemShown && target != null && target is LabItemBS; }
        }
}
