/*
 * Represents one lab skill item inside a LabItemGroup. Its level, prices and unlock level are
 * looked up from LabData and UserDataStorage on every read, so they always follow stored progress.
 * Child widgets are found by name on first use and cached. Assigning State redraws the texts, lock
 * overlay, colors and price, so it is the way to refresh the item after any change. buyLabItem
 * charges stars or group activations depending on the pricer's money type, opens the next level,
 * re-evaluates State, saves the user and refreshes the reset button.
 */
using UnityEngine; 

public class LabItemBS : MonoBehaviour
{
    public static Color RED_COLOR = new Color(0.769f, 0.11f, 0.11f, 1f);
    public static Color DARK_RED_COLOR = new Color(0.469f, 0f, 0f, 1f);
    public static Color MAX_LABEL_COLOR = new Color(0.9f, 0.76f, 0.125f, 1f);

    /// <summary>
    /// Dividing by 255 scales byte-style components into the 0 to 1 range, so 251 becomes about
    /// 0.984.
    /// </summary>
    public static Color SKILL_DESCR_COLOR = new Color(251f, 236f, 188f, 255f) / 255f;
    public static Color TITLE_SUPERLOCKED_COLOR = new Color(95f, 78f, 0f, 255f) / 255f;

    public string _id;

    public string id
    {
        get { return _id; }
        set
        {
            // The title label is updated as well, so assigning an id requires a DescrTitle child
            // to exist.
            _id = value;
            ItemTitle.text = LabData.GetSkillTitle(_id);
        }
    }

    public int _level;
    public int level
    {
        // Each read refreshes _level from storage. The setter writes only the backing field, and
        // the next read overwrites it.
        get
        {
            _level = UserDataStorage.LabItemLevel(id);
            return _level;
        }
        set { _level = value; }
    }

    public int _unlock_price;
    public int unlock_price
    {
        get
        {
            // Price tied to the current level, unlike price, which uses the next level.
            _unlock_price = LabData.GetUnlockPrice(id, level);
            return _unlock_price;
        }
        set { _unlock_price = value; }
    }

    public int _unlock_level;
    public int unlock_level
    {
        get
        {
            // The group level needed to reach the next item level; for an item at level 2 this
            // asks LabData about level 3.
            _unlock_level = LabData.GetUnlockLevel(id, level+1);
            return _unlock_level;
        }
        set { _unlock_level = value; }
    }

    private int _max_level;
    public int max_level { get{ return LabData.getMaxLevel(id); } }
    
    private LabItemGroup _ItemGroup;
    public LabItemGroup ItemGroup
    {
        get
        {
            if (_ItemGroup == null)
            {
                // The item must be a direct child of the object carrying the LabItemGroup.
                _ItemGroup = transform.parent.GetComponent<LabItemGroup>();
            }
            return _ItemGroup;
        }
    }
    private UILabel _ItemTitle;
    private UILabel ItemTitle
    {
        get
        {
            if (_ItemTitle == null)
            {
                _ItemTitle = Util.GetChildByName(transform, "DescrTitle").GetComponent<UILabel>();
            }
            return _ItemTitle;
        }
    }
    private UISprite _lab_item_frame;
    private UISprite lab_item_frame
    {
        get
        {
            if (_lab_item_frame == null)
            {
                _lab_item_frame = Util.GetChildByName(transform, "item_frame").GetComponent<UISprite>();
            }
            return _lab_item_frame;
        }
    }
    public int _price;
    public int price
    {
        get
        {
            // Always the cost of the next level: at level 2 this is GetPrice(id, 3).
            _price = LabData.GetPrice(id, level + 1);

            return _price;
        }
    }
    private PriceBS _pricer;
    private PriceBS pricer
    {
        get
        {
            if (_pricer == null)
            {
                _pricer = Util.GetChildByName(transform, "LabItemPrice").GetComponent<PriceBS>();
            }
            return _pricer;
        }
    }
    private UISprite _icon;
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
    private UILabel _passive_TF;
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
    private UILabel _boost_TF;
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
    private GameObject _lockState;
    private GameObject lockState
    {
        get
        {
            if (_lockState == null)
            {
                _lockState = Util.GetChildByName(transform, "LockedItemState").gameObject;
            }
            return _lockState;
        }
    }
    public bool _isUltimate = false;
    public bool isUltimate
    {
        get { return _isUltimate; }
        set
        {
            _isUltimate = value;

            // Setting false leaves the pricer's money type as it was.
            if (_isUltimate)
            {
                // Ultimate items are priced in group activations.
                pricer.SetData(UserDataStorage.MoneyType.ACTIVATED, price);
            }
        }
    }

    public LabItemState _state = LabItemState.CAN_UPGRADE;
    public enum LabItemState
    {
        CAN_UPGRADE,
        NO_UPGRADE,
        GROUP_LOCKED
    };

    void Start()
    {   
        // ButtonClick compares the clicked object's name with the icon's name, so the icon is the
        // only control here that opens the research window.
        icon.GetComponent<ButtonListener>().receiver = gameObject;
        icon.spriteName = LabData.SpriteNameByID(id);
        // _level holds whatever the last level read or the serialized value left in it.
        lab_item_frame.spriteName = LabData.GetFrameSpriteName(_level);
    }

    void OnMouseClick()
    {
        SoundManager.Play(
            SoundManager.PRESS_BUTTON, 
            SoundManager.click_distance, 
            false, 
            SoundManager.click_sound, 
            null
        );
    }

    private void ButtonClick(GameObject button)
    {
        if (WindowManager.instance.windowsQueue.Count > 0) { return; }
        if (button.name == icon.name)
        {
            ResearchSkillWindowScript.ShowResearchWindow(this);
        }
    }

    public void buyLabItem()
    {
        // The money type is taken from the pricer, not from isUltimate. Money types with no case
        // here charge nothing, but the save and reset-button refresh below still run.
        switch (pricer._money_type)
        {
            case UserDataStorage.MoneyType.STARS:

                if (UserDataStorage.stars >= price)
                {
                    // When there is enough money but the state is not CAN_UPGRADE, nothing is
                    // charged.
                    if (State == LabItemState.CAN_UPGRADE)
                    {
                        UserDataStorage.stars -= price;

                        Debug.Log("Level Before Buy: " + level);
                        UserDataStorage.OpenLabItem(id);

                        SoundManager.Play(
                            SoundManager.ITEM_PURCHASE,
                            10,
                            false,
                            0.7f,
                            null
                        );

                        BaseWindowScript.showSpark(icon.gameObject, "spark");

                        // This read of level also refreshes _level after OpenLabItem, and the next
                        // line uses _level directly.
                        Debug.Log("Level After Buy: " + level);

                        lab_item_frame.spriteName = LabData.GetFrameSpriteName(_level);

                        // The item stays upgradable if the group already meets the unlock level
                        // for its next level, or if it just reached max. For example, with group
                        // level 3, an item now at level 2 and an unlock level of 4 for level 3,
                        // the state becomes NO_UPGRADE unless 2 is the max.
                        if (ItemGroup.level >= unlock_level || level == max_level)
                        {
                            State = LabItemState.CAN_UPGRADE;
                        }
                        else
                        {
                            State = LabItemState.NO_UPGRADE;
                        }
                    }
                }
                else
                {
                    WindowManager.ShowWindow("NoMoneyWindow", true);
                }

                break;

            case UserDataStorage.MoneyType.ACTIVATED:

                Debug.Log("activated: " + ItemGroup.activated_count + ", price: " + price);

                if (ItemGroup.activated_count >= price)
                {
                    if (State == LabItemState.CAN_UPGRADE)
                    {
                        ItemGroup.activated_count -= price;
                        UserDataStorage.OpenLabItem(id);

                        SoundManager.Play(
                            SoundManager.ITEM_PURCHASE,
                            10,
                            false,
                            0.7f,
                            null
                        );

                        BaseWindowScript.showSpark(icon.gameObject, "spark");

                        lab_item_frame.spriteName = LabData.GetFrameSpriteName(level);

                        if (ItemGroup.level >= unlock_level || level == max_level)
                        {
                            State = LabItemState.CAN_UPGRADE;
                        }
                        else
                        {
                            State = LabItemState.NO_UPGRADE;
                        }
                    }
                }
                else
                {
                    // A shortfall in activations opens a different window than a shortfall in
                    // stars.
                    DailyWindowScript.ShowNotEnoughtLabActivation(this);
                }

                break;
        }

        UserDataStorage.SaveUser();
        LabItemManager.instance.initResetButton();
    }

    public LabItemState State
    {
        get
        {
            return _state;
        }
        set
        {
            // The setter redraws the item even when the value is unchanged, so reassigning State
            // acts as a refresh.
            _state = value;

            passive_TF.text = "+" + LabData.GetPassiveValueById(id, level, false).ToString() + (LabData.IsProcent(id) ? "%" : string.Empty);
            // A passive value of zero or below hides the passive label entirely.
            if (LabData.GetPassiveValueById(id, level, false) <= 0f)
            {
                passive_TF.active = false;
            }
            else
            {
                passive_TF.active = true;
            }
            boost_TF.text = Localization.instance.Get("#boost") + ": " + LabData.GetValueById(id, level).ToString() + (LabData.IsProcent(id) ? "%" : string.Empty);

            string skill_descr_title = Localization.instance.Get(LabData.GetKey(id, "title"));
            string skill_descr_text = LabData.GetSkillDescr(id, level + 1);
            Color skill_descr_color = SKILL_DESCR_COLOR;
            string price_descr_title = string.Empty;

            // The lock overlay's labels and sprites appear only once the item has at least one
            // level.
            SetLockedState(level > 0);
            lockState.transform.FindChild("LabItemLevel").GetComponent<UILabel>().text = level.ToString();
            
            switch (_state)
            {
                case LabItemState.CAN_UPGRADE:
                    setColors(new Color(1, 1, 1));
                    pricer.SetEnabled(true);
                    ItemTitle.enabled = true;
                    passive_TF.enabled = true;

                    // Below max, the price is in activations for ultimate items and STARS otherwise;
                    // at max, the max badge replaces the price and the icon stops taking clicks.
                    if (level < max_level)
                    {
                        pricer.SetEnabled(true);
                        SetIconInteractive(true);
                        pricer.unsetMaxState();

                        UserDataStorage.MoneyType moneyType = isUltimate ? UserDataStorage.MoneyType.ACTIVATED : UserDataStorage.MoneyType.STARS;
                        pricer.SetData(moneyType, price);
                    }
                    else
                    {
                        Debug.Log(id + " is max level");
                        pricer.SetMaxState();
                        SetIconInteractive(false);
                    }
                    break;

                // Greyed out: the title and passive text stay visible, but the price is hidden and
                // the icon takes no clicks.
                case LabItemState.NO_UPGRADE:
                    setColors(new Color(0.6f, 0.6f, 0.6f));
                    ItemTitle.enabled = true;
                    passive_TF.enabled = true;
                    pricer.SetEnabled(false);
                    SetIconInteractive(false);
                    pricer.unsetMaxState();
                    break;

                case LabItemState.GROUP_LOCKED:
                    // Darkest tint, and the title and passive text are hidden as well.
                    setColors(new Color(0.2f, 0.2f, 0.2f));
                    ItemTitle.enabled = false;
                    passive_TF.enabled = false;
                    pricer.SetEnabled(false);
                    SetIconInteractive(false);
                    pricer.unsetMaxState();
                    break;
            }
            setPriceColor();
        }
    }

    void SetIconInteractive(bool _active)
    {
        icon.GetComponent<BoxCollider>().enabled = _active;
        icon.GetComponent<ButtonListener>().enabled = _active;
    }
    void SetLockedState(bool _enabled)
    {
        // Only direct children are visited. Each one has its UILabel toggled if present, otherwise
        // its UISprite; a child with neither is left unchanged.
        for (int i = 0; i < lockState.transform.childCount; i++)
        {
            Transform child = lockState.transform.GetChild(i);
            if (child.GetComponent<UILabel>() != null)
            {
                child.GetComponent<UILabel>().enabled = _enabled;
            }
            else if (child.GetComponent<UISprite>() != null)
            {
                child.GetComponent<UISprite>().enabled = _enabled;
            }
        }
    }

    void setColors(Color _color)
    {
        icon.color = _color;
        lab_item_frame.color = _color;
    }

    void setPriceColor()
    {
        // At max level the max badge replaces the price, so no affordability color is applied.
        if (level == max_level) return;
        pricer.SetEnoughtColor(hasEnoughMoney);
    }

    public bool hasEnoughMoney
    {
        get
        {
            // Compares the next level's price with the balance that matches the pricer's money
            // type: stars, crystals or the group's activations. Any other money type returns
            // false.
            int labPrice = price;
            if (pricer._money_type == UserDataStorage.MoneyType.STARS && UserDataStorage.stars >= labPrice)
            {
                return true;
            }
            else if (pricer._money_type == UserDataStorage.MoneyType.CRYSTAL && UserDataStorage.crystals >= labPrice)
            {
                return true;
            }
            else if (pricer._money_type == UserDataStorage.MoneyType.ACTIVATED && ItemGroup.activated_count >= labPrice)
            {
                return true;
            }
            return false;
        }
    }

    public bool canBuyLabItem
    {
        get
        {
            // Only an upgradable item below its max level can be bought.
            return State == LabItemState.CAN_UPGRADE && level < max_level;
        }
    }
}
