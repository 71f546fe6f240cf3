/*
 * Drives one laboratory group panel. Start fills the icon, level label and title from
 * LabGroupData, marks the last of the four child skill slots as ultimate, and gives each slot its
 * item id. SetVisualState reads user storage to decide whether the group is locked and pushes a
 * matching LabItemState onto every slot, dimming the group visuals to match. The group level is
 * read from UserDataStorage on every access, so the values shown follow stored progress. Start
 * also makes this object the receiver of the unlock button's ButtonListener, and ButtonClick
 * spends stars to unlock the group and then refreshes the state.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabItemGroup : MonoBehaviour
{
	
	/// <summary>
	/// Set the first time ItemTitle is resolved. Start sets the title text before SetVisualState
	/// changes its alpha, so this holds the label's unmodified color.
	/// </summary>
	private Color TitleOrigColor;
	public string _id = "id";
    public static Color RED_COLOR = new Color(0.769f, 0.11f, 0.11f, 1.0f);
    public static Color DARK_RED_COLOR = new Color(0.469f, 0.0f, 0.0f, 1.0f);
    public static Color MAX_LABEL_COLOR = new Color(0.9f, 0.76f, 0.125f, 1.0f);
    /// <summary>
    /// Channels are written in the 0–255 range and divided down to Unity's 0–1 range, for example
    /// 251/255 ≈ 0.984.
    /// </summary>
    public static Color SKILL_DESCR_COLOR = new Color(251, 236, 188, 255)/255;
    public static Color TITLE_SUPERLOCKED_COLOR = new Color(95, 78, 0, 255)/255;
    public int _activated_count;
    private int _max_level = 0;
    private UILabel _lvl_label;
    /// <summary>
    /// Like the other lazy accessors below, this resolves a child path relative to this transform
    /// once and caches the component for later calls.
    /// </summary>
    private UILabel lvl_label
    {
        get
        {
            if (_lvl_label==null)
            {
                _lvl_label = Util.GetChildByName(transform, "LeftContainer/LabGroupLevel").GetComponent<UILabel>();
            }
            return _lvl_label;
        }
    }
    
    private UISprite _lvl_bg;
    private UISprite lvl_bg
    {
        get
        {
            if (_lvl_bg==null)
            {
                _lvl_bg = Util.GetChildByName(transform, "LeftContainer/LabGroupLevelBg").GetComponent<UISprite>();
            }
            return _lvl_bg;
        }
    }
    
    
    private UILabel _ItemTitle;
    private UILabel ItemTitle
    {
        get
        {
            if (_ItemTitle==null)
            {
                _ItemTitle = Util.GetChildByName(transform, "LeftContainer/ItemTitle").GetComponent<UILabel>();
                TitleOrigColor = _ItemTitle.color;
            }
            return _ItemTitle;
        }
    }
    
    private List<LabItemBS> _Skill_Items;
    private List<LabItemBS> Skill_Items
    {
        get{
            // The list is rebuilt when it is null or empty. It always tries exactly four children
            // named SkillItem_1 to SkillItem_4, in that order, so the list index is the slot
            // number minus one.
            if (_Skill_Items==null || _Skill_Items.Count==0)
            {
                _Skill_Items = new List<LabItemBS>();
                for (int i=1; i<=4; i++)
                {
                    Transform skill_tr = transform.FindChild("SkillItem_"+i);
                    _Skill_Items.Add(skill_tr.GetComponent<LabItemBS>());
                }
            }
            return _Skill_Items;
        }
    }
    public int lock_level { get {
		return LabGroupData.GetLockLevel(_id);
	}}
    // Gets the group`s upgrade level
    public int level {
		get {return activated_count;}
	}
    
    public int activated_count
    {
        get
        {
            // The getter re-reads storage on every call and overwrites the cached field. The
            // setter writes both the field and storage.
            _activated_count = UserDataStorage.GetLabGroup(_id).activated_count;
            return _activated_count;
        }
        set
        {
            _activated_count = value;
            UserDataStorage.SetGroupActivatedCount(_id, value);
        }
    }
    
    public int max_level
    {
        get
        {
            // Computed once as the sum of the slots' maxima, for example 5+5+5+1 = 16. If that sum
            // is 0, it is recomputed from 0 on each call.
            if (_max_level==0)
            {
                foreach (LabItemBS lab_item in Skill_Items)
                {
                    _max_level += lab_item.max_level;
                }
            }
            return _max_level;
        }
    }
    public int unlock_price { get {
			return LabGroupData.GetUnlockPrice(_id);
		}}
    
    private UISprite _icon;
    private UISprite icon{
        get{
            if (_icon==null)
            {
                _icon = Util.GetChildByName(transform, "LeftContainer/Icon").GetComponent<UISprite>();
            }
            return _icon;
        }
    }
    
    private void ButtonClick(GameObject button)
    {
        // The unlock is recorded before the stars are deducted, and the panel is redrawn so the
        // lock overlay disappears.
        if (UserDataStorage.stars >= unlock_price) {
			UserDataStorage.UnlockLabGroup(_id);
			UserDataStorage.stars -= unlock_price;
            SetVisualState();
		} else {
			WindowManager.ShowWindow ("NoMoneyWindow");
		}
    }
    
    private GameObject _LockedState;
	private GameObject LockedState
	{
		get
		{
			if ( _LockedState == null )
            {
				_LockedState = Util.GetChildByName(transform, "GroupLockState").gameObject;
			}
			return _LockedState;
		}
	}
	
	private GameObject _UnlockButton; 
	private GameObject UnlockButton{
		get
		{
			if (  _UnlockButton == null)
            {
				_UnlockButton = Util.GetChildByName(transform, "GroupLockState/GroupUnlockBtn").gameObject;
			}
			return _UnlockButton;
		}
	}
	
	private UILabel _Lock_TF;
	private UILabel Lock_TF
	{
		get
		{
			if (_Lock_TF == null)
            {
				_Lock_TF = Util.GetChildByName(transform, "GroupLockState/GroupLock_TF").GetComponent<UILabel>();
			}
			return _Lock_TF;
		}
	}
    
    private void Start()
    {
        icon.spriteName=LabGroupData.SpriteNameByID(_id); 
        icon.MakePixelPerfect();
        
        // Points the unlock button's ButtonListener at this object.
        UnlockButton.GetComponent<ButtonListener>().receiver = gameObject;
        
        
        
        lvl_label.text = level.ToString();
        lvl_label.enabled = lvl_bg.enabled = true;
        ItemTitle.text= LabGroupData.GetTitle(_id);
      
        // The last slot, index 3 when all four are found, is the ultimate skill.
        Skill_Items[Skill_Items.Count-1].isUltimate=true;
        
      
        SetVisualState();

        for (int i=0; i<Skill_Items.Count; i++)
        {
            Skill_Items[i].id = LabGroupData.GetLabItemId(_id, i+1);
        }
    }
    private void SetLockedState(bool _locked)
    {
        // When locked, the lock overlay is shown and the icon and level visuals are tinted to 0.2
        // grey. The title keeps its RGB and only its alpha drops to 0.2.
        LockedState.SetActiveRecursively(_locked);
        
		Color group_color = _locked ? new Color(0.2f,0.2f,0.2f) : new Color(1.0f,1.0f,1.0f);
		setColors(group_color);
        Color title_color = ItemTitle.color;
		title_color.a = _locked ? 0.2f : 1.0f;
		ItemTitle.color = title_color;
		
    }
	
	private void SetVisualState()
	{
		float act_skill_num = (float)activated_count - (float)LabGroupData.GetNumForLevel(_id, level);
		float to_unlock_num = (float)LabGroupData.GetNumForLevel(_id, (level + 1));
		// lock_level is passed to LocationMapManager to find the level that must be completed. The
		// number obtained is used both for the completion check and for the "#name_level_"
		// localization key.
		int level_to_comp_for_unlock=LocationMapManager.GetLevelByRealNum(lock_level).number;
		bool level_comp=UserDataStorage.GetLevelCompeleNumber(level_to_comp_for_unlock) > 0;
		// The group is locked only if that level is not completed and the group was not bought
		// with stars. Either one unlocks it.
		if (!level_comp && !UserDataStorage.IsLabGroupUnlocked(_id))
		{
			SetLockedState(true);
			
			UnlockButton.transform.FindChild("UnlockGroupPrice").GetComponent<PriceBS>().SetData(UserDataStorage.MoneyType.STARS, unlock_price);

			Lock_TF.text=Localization.instance.Get("#need_to_compl_level")+": "+
                Localization.instance.Get("#name_level_"+level_to_comp_for_unlock);
			LockedState.transform.FindChild("GroupUnlockLabel").GetComponent<UILabel>().text = Localization.instance.Get("#unlock_for")+" ";
			
			foreach (LabItemBS lab_item_bs in Skill_Items){
				// Set each child slot of the group LOCKED
				lab_item_bs.State = LabItemBS.LabItemState.GROUP_LOCKED;
			}
			
		}
		else
		{
			SetLockedState(false);
			foreach (LabItemBS lab_item_bs in Skill_Items){
				
				// A slot can be upgraded once the group level reaches its unlock_level, or when it
				// is already at its max. For example, with group level 3, unlock_level 4 and slot
				// level 2 of 5, the slot gets NO_UPGRADE.
				if (level >= lab_item_bs.unlock_level || lab_item_bs.level == lab_item_bs.max_level){
					lab_item_bs.State = LabItemBS.LabItemState.CAN_UPGRADE;	
				}
				else {
					lab_item_bs.State = LabItemBS.LabItemState.NO_UPGRADE;	
				}
			
			}
		}
		
		if (_id=="group_magic")
        { // disable group MAGIC				
			// Runs after the branches above and overrides them, so this group always ends up
			// locked with a coming-soon text and no unlock button.
			SetLockedState(true);
			UnlockButton.SetActiveRecursively(false);
			LockedState.transform.FindChild("GroupUnlockLabel").gameObject.active = false;
			Lock_TF.gameObject.active=true;
			Lock_TF.text=Localization.instance.Get("#coming_soon"); 
        	// .. and about that NO UPGRADES
			foreach (LabItemBS lab_item_bs in Skill_Items){
				lab_item_bs.State = LabItemBS.LabItemState.GROUP_LOCKED;
			}
		}
    }
	
    
    /// <summary>
    /// Only the icon, level label and level background are tinted here. The title's alpha is
    /// handled separately in SetLockedState.
    /// </summary>
    private void setColors(Color _color)
    {
        icon.color = _color;
        lvl_label.color = _color;
        lvl_bg.color = _color;
    }
}
