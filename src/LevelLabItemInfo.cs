/*
 * Bottom panel of the lab screen. It shows a tooltip for the chosen tile, compares the total
 * crystal cost of active items with the player's crystals, and offers Apply or Skip, either of
 * which starts the battle. It registers itself in the static instance during Start, and
 * LevelLabItemBS reaches it through ShowItem, HideTooltip and initCrystalInfo. The tooltip text is
 * rebuilt from the static shown flag and TotalActiveLabItemsPrice on each change.
 */
using System;
using UnityEngine;

public class LevelLabItemInfo : MonoBehaviour 
{
    public static LevelLabItemInfo instance = null;
    public LevelLabItemBS target;
    public UILabel tooltippTF;
    public UILabel tooltipTitleTF;
    public UILabel totalPriceLabel;
    public UILabel userCrystalsLabel;
    /// <summary>
    /// Static, so it is shared by all instances; it is read through itemShown.
    /// </summary>
    private static bool shown;
    public GameObject _applyBtn;
    public GameObject applyBtn
    {
        get
        {
            if (_applyBtn == null)
            {
                _applyBtn = Util.GetChildByNameHierarchy(transform, "BottomRightAnchor.ApplyBtn");
            }
            return _applyBtn;
        }
    }

    public GameObject _skipBtn;
    public GameObject skipBtn
    {
        get
        {
            if (_skipBtn == null)
            {
                _skipBtn = Util.GetChildByNameHierarchy(transform, "BottomRightAnchor.SkipBtn");
            }
            return _skipBtn;
        }
    }

    public GameObject _bankBtn;
    private GameObject bankBtn
    {
        get
        {
            if (_bankBtn == null)
            {
                _bankBtn = Util.GetChildByNameRecursively(transform, "BottomLeftAnchor.BankBtn");
            }
            return _bankBtn;
        }
    }

    public GameObject _freeBuyBtn;
    private GameObject freeBuyBtn
    {
        get
        {
            if (_freeBuyBtn == null)
            {
                _freeBuyBtn = Util.GetChildByNameRecursively(transform, "BottomLeftAnchor.FreeBtn");
            }
            return _freeBuyBtn;
        }
    }

	// Use this for initialization
	void Start() 
    {
        // ShowItem depends on this assignment, because it does not check instance for null;
        // HideTooltip does.
        instance = this;
        HideTooltip();
        initButtonsAndTexts();
        initCrystalInfo();
	}

    private void ButtonClick(GameObject button)
    {
        switch (button.name)
        {
            case "FreeBtn":
                SoundManager.Play(SoundManager.PRESS_BUTTON, SoundManager.click_distance, false, SoundManager.click_sound);
                WindowManager.ShowWindow("FreeRewardWindow", true);
                break;

            case "BankBtn":
                SoundManager.Play(SoundManager.PRESS_BUTTON, SoundManager.click_distance, false, SoundManager.click_sound);
                WindowManager.ShowWindow("BankWindow", true);
                break;

            // Apply charges the chosen items first; either way the lab closes and the battle begins.
            case "ApplyBtn":
            case "SkipBtn":
                if (button.name == "ApplyBtn") UserDataStorage.applyChosenActiveLabItems();
                gameObject.active = false;
                UIGameBS.Instance.StartBattle();
                break;
        }
    }

    /// <summary>
    /// The crystal count turns red when the committed total exceeds it; the total label is hidden
    /// when nothing active has a cost.
    /// </summary>
    public void initCrystalInfo()
    {
        int _cost = UserDataStorage.TotalActiveLabItemsPrice;
        bool _can = _cost <= UserDataStorage.crystals;
        userCrystalsLabel.color = _can ? Color.white : Color.red;
        totalPriceLabel.text = "" + _cost;
        totalPriceLabel.gameObject.active = _cost > 0;
        userCrystalsLabel.text = "" + UserDataStorage.crystals;
        setApplyBtn();
    }

    /// <summary>
    /// Exactly one of Apply and Skip is visible: Apply while the active items have a cost, Skip
    /// otherwise.
    /// </summary>
    private void setApplyBtn()
    {
        bool _has_active_items = UserDataStorage.TotalActiveLabItemsPrice > 0;
        applyBtn.SetActiveRecursively(_has_active_items);
        skipBtn.SetActiveRecursively(!_has_active_items);
    }

    public void OnEnable()
    {
        // Re-evaluated on each activation, since the total can change while the panel is off.
        setApplyBtn();
    }

    /// <summary>
    /// Gives three outcomes. With a tile shown, the title is the tile's title. The text is the
    /// general lab text when no active cost exists, otherwise the tile's description with %rep%
    /// replaced by its value at the current level, so 15 gives "15". With no tile shown and no
    /// active cost, only the general text appears; otherwise both labels are cleared.
    /// </summary>
    public void initButtonsAndTexts()
    {
        string _title = string.Empty;
        string _descr = string.Empty;
        bool _cond =
            itemShown ||
            !(UserDataStorage.TotalActiveLabItemsPrice > 0)
            ;
        if (_cond)
        {
            if (itemShown)
            {
                _title = LabData.GetSkillTitle(target._id);
                _descr = UserDataStorage.TotalActiveLabItemsPrice <= 0 ? Localization.instance.Get("#level_lab_info") : Localization.instance.Get(LabData.GetKey(target._id, "desc"));
                float _desc_val_repl = LabData.GetValueById(target._id, target.level);
                _descr = _descr.Replace("%rep%", "" + _desc_val_repl);
            }
            else
            {
                _descr = UserDataStorage.TotalActiveLabItemsPrice <= 0 ? Localization.instance.Get("#level_lab_info") : String.Empty;
            }
        }
        tooltipTitleTF.text = _title;
        tooltippTF.text = _descr;
    }

    public static void ShowItem(LevelLabItemBS script)
    {
        instance.ShowToolTip(script);
    }

    public void ShowToolTip(LevelLabItemBS data_)
    {
        target = data_;
        shown = true;
        initButtonsAndTexts();
    }

    public static void HideTooltip()
    {
        if (instance == null)
        {
            return;
        }
        shown = false;
        instance.initButtonsAndTexts();
    }

    public static bool itemShown
    {
        get
        {
            return shown;
        }
    }
}
