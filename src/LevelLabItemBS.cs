/*
 * Drives one lab skill tile. It fills its title, icon, price and level badge from LabData and
 * UserDataStorage, and recolors and rescales itself for one of four states. Clicking the icon
 * toggles an OPENED tile to ACTIVATED, or back again. Activation needs the player's crystals or
 * stars to cover the total of all active items plus this one. Each toggle updates UserDataStorage,
 * the parent LevelLabItemGroup's level label and the shared LevelLabItemInfo panel, then
 * broadcasts setPriceColor so every tile repaints its price. Child widgets are found by name on
 * first use and cached in private fields.
 */
using UnityEngine;

public class LevelLabItemBS : MonoBehaviour 
{
    public enum LevelLabItemState
    {
        LOCKED,
        OPENED,
        ACTIVATED,
        GROUP_LOCKED
    }

    /// <summary>
    /// Channel values are given on a 0–255 scale and divided by 255, giving roughly (0.18, 0.99, 0,
    /// 1); the group's level label reuses this color when tiles are activated.
    /// </summary>
    public static Color GREEN_COLOR = new Color(45f, 252f, 0f, 255f) / 255;

    /// <summary>
    /// Assigning id refreshes the title, crystal price and icon together; the price reads level, so
    /// the stored level for the new id is fetched during the set.
    /// </summary>
    public string id
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
            this.ItemTitle.text = LabData.GetSkillTitle(_id);
            pricer.SetData(UserDataStorage.MoneyType.CRYSTAL, price);
            icon.spriteName = LabData.SpriteNameByID(id);
        }
    }

    public int level
    {
        get
        {
            // Reading level also assigns it through the setter, so every read re-fetches the
            // stored level and redraws the frame sprite and level badge as a side effect.
            return (level = UserDataStorage.LabItemLevel(id));
        }

        set
        {
            _level = value;
            lab_item_frame.spriteName = LabData.GetFrameSpriteName(_level);
            level_tf.text = "" + _level;
            // A level of 0 hides both the badge background and the number.
            bool _show = _level > 0;
            level_bg.enabled = _show;
            level_tf.enabled = _show;
        }
    }

    public int max_level
    {
        get
        {
            return LabData.getMaxLevel(id);
        }
    }

    /// <summary>
    /// Expects the LevelLabItemGroup on the direct parent; activation and deactivation call
    /// AdjustForActivated on it.
    /// </summary>
    private LevelLabItemGroup ItemGroup
    {
        get
        {
            if (_ItemGroup == null)
            {
                _ItemGroup = transform.parent.GetComponent<LevelLabItemGroup>();
            }
            return _ItemGroup;
        }
    }

    public UILabel ItemTitle
    {
        get
        {
            if (_ItemTitle == null)
            {
                _ItemTitle = Util.GetChildByName(this.transform, "DescrTitle").GetComponent<UILabel>();
            }
            return _ItemTitle;
        }
    }

    private UISprite lab_item_frame
    {
        get
        {
            if (_lab_item_frame == null)
            {
                _lab_item_frame = Util.GetChildByName(this.transform, "item_frame").GetComponent<UISprite>();
            }
            return _lab_item_frame;
        }
    }

    /// <summary>
    /// Recomputed on every read from id and the current level; _price only keeps the last result.
    /// </summary>
    public int price
    {
        get
        {
            _price = LabData.GetActivatePrice(id, level);
            return _price;
        }
    }

    private PriceBS pricer
    {
        get
        {
            if (_pricer == null)
            {
                _pricer = Util.GetChildByName(transform, "PriceRightIco").GetComponent<PriceBS>();
            }
            return _pricer;
        }
    }

    private UISprite icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = Util.GetChildByName(transform, "SkillDescrIcon").GetComponent<UISprite>();
            }
            return _icon;
        }
    }

    private UISprite level_bg
    {
        get
        {
            if (_level_bg == null)
            {
                _level_bg = Util.GetChildByName(transform, "LabItemLevel/LabItemLevelBg").GetComponent<UISprite>();
            }
            return _level_bg;
        }
    }

    private UILabel level_tf
    {
        get
        {
            if (_level_tf == null)
            {
                _level_tf = Util.GetChildByName(transform, "LabItemLevel/LabItemLevel").GetComponent<UILabel>();
            }
            return _level_tf;
        }
    }

    private UILabel passive_TF
    {
        get
        {
            if (_passive_TF == null)
            {
                _passive_TF = Util.GetChildByName(transform, "DescrPassive").GetComponent<UILabel>();
            }
            return _passive_TF;
        }
    }

    private UILabel boost_TF
    {
        get
        {
            if (_boost_TF == null)
            {
                _boost_TF = Util.GetChildByName(transform, "DescrBoost").GetComponent<UILabel>();
            }
            return _boost_TF;
        }
    }

    private GameObject paricles
    {
        get
        {
            if (_paricles == null)
            { _paricles = Util.GetChildByName(transform, "ItemParticles").gameObject; }
            return _paricles;
        }
    }

    public string _id;
    public int _level;
    private int _max_level;
    private LevelLabItemGroup _ItemGroup;
    private UILabel _ItemTitle;
    private UISprite _lab_item_frame;
    public int _price;
    private PriceBS _pricer;
    private UISprite _icon;
    private UISprite _level_bg;
    private UILabel _level_tf;
    private UILabel _passive_TF;
    private UILabel _boost_TF;
    private GameObject _paricles;
    public LevelLabItemState _state = LevelLabItemState.LOCKED;
    private Vector3 orig_scale;
    private Color TitleOrigColor; 

    // Use this for initialization
    void Start() 
    {
        // Routes icon clicks to this object, where ButtonClick receives them. orig_scale is the
        // base that the ACTIVATED state enlarges by 1.2.
        this.icon.GetComponent<ButtonListener>().receiver = this.gameObject;
        lab_item_frame.spriteName = LabData.GetFrameSpriteName(_level);
        orig_scale = new Vector3(1f, 1f, 1f);
        ItemTitle.text = LabData.GetSkillTitle(this.id);
        InitLevelItem();
    }

    private void InitLevelItem()
    {
    }

    private void ButtonClick(GameObject button)
    {
        OnMouseClick();
    }

    /// <summary>
    /// LOCKED and GROUP_LOCKED tiles fall through both branches. Their icon collider is also
    /// switched off. Example: with 100 crystals, 60 already committed to active items and a price
    /// of 50, the tile needs 110, so canActivate fails and NoMoneyWindow opens.
    /// </summary>
    private void OnMouseClick()
    {
        SoundManager.Play(SoundManager.PRESS_BUTTON, SoundManager.click_distance, false, SoundManager.click_sound);
        if (State == LevelLabItemState.OPENED)
        {
            if (canActivate)
            {
                activateLabItem();
            }
            else {
                WindowManager.ShowWindow("NoMoneyWindow", true);
            }
        }
        else if (State == LevelLabItemState.ACTIVATED)
        {
            unactivateLabItem();
        }
        // Runs after any toggle so the crystal total, its color and the Apply/Skip choice match
        // the new set of active items. The broadcast reaches setPriceColor on every tile, because
        // each tile's affordability depends on that same total.
        LevelLabItemInfo.instance.initCrystalInfo();
        UIGameBS.Instance.BroadcastMessage("setPriceColor");
    }

    private void chooseLevelLabItem()
    {
        SoundManager.Play(SoundManager.PRESS_BUTTON, 10, false, 1f);
        LevelLabItemInfo.ShowItem(this);
    }

    private void unChooseLevelLabItem()
    {
        LevelLabItemInfo.HideTooltip();
    }

    /// <summary>
    /// State changes first so that AdjustForActivated counts this tile among the ACTIVATED ones.
    /// The storage entry is added before the tooltip opens because the tooltip text depends on
    /// TotalActiveLabItemsPrice.
    /// </summary>
    private void activateLabItem()
    {
        BaseWindowScript.showSpark(this.gameObject, "spark");
        State = LevelLabItemState.ACTIVATED;
        UserDataStorage.AddActiveLabItem(_id, level);
        chooseLevelLabItem();
        ItemGroup.AdjustForActivated();
    }

    /// <summary>
    /// Reverses activation: the tile returns to OPENED, its storage entry is removed, the tooltip
    /// is hidden and the group label is recounted.
    /// </summary>
    private void unactivateLabItem()
    {
        State = LevelLabItemState.OPENED;
        UserDataStorage.RemoveActiveLabItem(_id);
        unChooseLevelLabItem();
        ItemGroup.AdjustForActivated();
    }

    /// <summary>
    /// Each assignment reapplies the whole look, even when the state is unchanged. GROUP_LOCKED and
    /// LOCKED differ only in whether the empty passive label stays enabled. OPENED shows the price
    /// and the passive bonus. ACTIVATED hides the price, scales the tile to 1.2 times orig_scale,
    /// turns on the particles and shows the bonus in green.
    /// </summary>
    public LevelLabItemState State
    {
        get
        {
            return _state;
        }

        set
        {
            _state = value;
            string TitleDescr = Localization.instance.Get(LabData.GetKey(id, "title"));
            string SkillDescr = LabData.GetSkillDescr(id, level);
            string BoostDescr = string.Empty;
            switch (_state)
            {
                case LevelLabItemState.GROUP_LOCKED:
                    setColors(new Color(0.4f, 0.4f, 0.4f));
                    transform.localScale = orig_scale;
                    paricles.active = false;
                    pricer.SetEnabled(false);
                    SetIconInteractive(false);
                    passive_TF.text = string.Empty;
                    passive_TF.color = Color.white;
                    passive_TF.enabled = false;
                    ItemTitle.color = new Color(0.4f, 0.3f, 0f);
                    break;
                case LevelLabItemState.LOCKED:
                    setColors(new Color(0.4f, 0.4f, 0.4f));
                    transform.localScale = orig_scale;
                    paricles.active = false;
                    pricer.SetEnabled(false);
                    SetIconInteractive(false);
                    passive_TF.text = string.Empty;
                    passive_TF.color = Color.white;
                    passive_TF.enabled = true;
                    ItemTitle.color = new Color(0.4f, 0.3f, 0f);
                    break;
                case LevelLabItemState.OPENED:
                    setColors(new Color(1f, 1f, 1f));
                    transform.localScale = orig_scale;
                    paricles.active = false;
                    pricer.SetEnabled(true);
                    SetIconInteractive(true);
                    pricer.SetData(UserDataStorage.MoneyType.CRYSTAL, price);
                    passive_TF.color = Color.white;
                    // Example: a passive value of 5 for a percent skill reads "+5%".
                    passive_TF.text = "+" + LabData.GetPassiveValueById(_id, level, false) + (LabData.IsProcent(_id) ? "%" : string.Empty);
                    passive_TF.enabled = true;
                    break;
                case LevelLabItemState.ACTIVATED:
                    setColors(new Color(1f, 1f, 1f));
                    transform.localScale = orig_scale * 1.2f;
                    paricles.active = true;
                    pricer.SetEnabled(false);
                    SetIconInteractive(true);
                    passive_TF.color = GREEN_COLOR;
                    passive_TF.text = "+" + LabData.GetValueById(_id, level) + (LabData.IsProcent(_id) ? "%" : string.Empty);
                    passive_TF.enabled = true;
                    break;
            }
            setPriceColor();
        }
    }

    /// <summary>
    /// Switching off both the collider and the listener stops locked tiles from receiving clicks.
    /// </summary>
    private void SetIconInteractive(bool _active)
    {
        icon.GetComponent<BoxCollider>().enabled = _active;
        icon.GetComponent<ButtonListener>().enabled = _active;
    }

    /// <summary>
    /// Locked tiles keep the grey from setColors. Otherwise the price text is white when the item
    /// is affordable or already active, and red when it is not.
    /// </summary>
    private void setPriceColor()
    {
        if (State == LevelLabItemState.LOCKED || State == LevelLabItemState.GROUP_LOCKED)
        {
            return;
        }
        Color _color = (canActivate || State == LevelLabItemState.ACTIVATED ? new Color(1f, 1f, 1f, 1f) : LabItemBS.RED_COLOR);
        pricer._txt.color = _color;
    }

    private void setColors(Color _color)
    {
        icon.color = _color;
        pricer._star.GetComponent<UISprite>().color = _color;
        pricer._crystal.GetComponent<UISprite>().color = _color;
        pricer._txt.GetComponent<UILabel>().color = _color;
        lab_item_frame.color = _color;
    }

    /// <summary>
    /// Checks against the player's whole commitment: the balance must cover
    /// TotalActiveLabItemsPrice plus this item's price. Stars or crystals are used according to the
    /// pricer's money type, and any other money type returns false.
    /// </summary>
    public bool canActivate
    {
        get
        {
            int itemPrice = this.price;
            if (pricer._money_type == UserDataStorage.MoneyType.STARS && UserDataStorage.stars >= UserDataStorage.TotalActiveLabItemsPrice + itemPrice)
            {
                return true;
            }
            else if (pricer._money_type == UserDataStorage.MoneyType.CRYSTAL && UserDataStorage.crystals >= UserDataStorage.TotalActiveLabItemsPrice + itemPrice)
            {
                return true;
            }
            return false;
        }
    }
}
