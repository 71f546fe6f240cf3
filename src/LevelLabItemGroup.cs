/*
 * Manages one row of four lab tiles. It binds the children SkillItem_1 to SkillItem_4 to item ids
 * from LabGroupData, decides whether the row is locked, and shows a level number. Start gives each
 * tile its id, then SetVisualState picks every tile's state, then AdjustForActivated draws the
 * level label; tiles call AdjustForActivated again whenever one is toggled. The row unlocks once
 * the level given by lock_level is completed or storage marks the group unlocked. The group_magic
 * id is forced into a greyed "coming soon" state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLabItemGroup : MonoBehaviour 
{
    public string _id = "id";
    public int _level;
    public int _activated_count;
    private int _max_level;
    private UILabel _lvl_label;
    private UILabel _ItemTitle;
    private UISprite _lvl_bg;
    private UISprite _lab_item_bg;
    
    private List<LevelLabItemBS> _Skill_Items;
    
    private UISprite _icon;
    private UILabel _Lock_TF;

    /// <summary>
    /// The stored activation count for this group; AdjustForActivated adds the tiles currently in
    /// the ACTIVATED state to it.
    /// </summary>
    public int level
    {
        get
        {
            return activated_count;
        }
    }

    public int lock_level
    {
        get
        {
            return LabGroupData.GetLockLevel(_id);
        }
    }

    public int unlock_price
    {
        get
        {
            return LabGroupData.GetUnlockPrice(_id);
        }
    }

    public int activated_count
    {
        get
        {
            _activated_count = UserDataStorage.GetLabGroup(_id).activated_count;
            return _activated_count;
        }
    }

    /// <summary>
    /// Sum of the four tiles' maxima, cached after the first nonzero result; a zero sum is
    /// recomputed on each read.
    /// </summary>
    public int max_level
    {
        get
        {
            if (_max_level == 0)
            {
                foreach (LevelLabItemBS _it in Skill_Items)
                {
                    _max_level += _it.max_level;
                }
            }
            return _max_level;
        }
    }

    private UILabel lvl_label
    {
        get
        {
            if (_lvl_label == null)
            {
                _lvl_label = Util.GetChildByName(transform, "ContainerLeft/LabGroupLevel").GetComponent<UILabel>();
            }
            return _lvl_label;
        }
    }

    private UILabel ItemTitle
    {
        get
        {
            if (_ItemTitle == null)
            {
                _ItemTitle = Util.GetChildByName(transform, "ContainerLeft/ItemTitle").GetComponent<UILabel>();
            }
            return _ItemTitle;
        }
    }

    private UISprite lvl_bg
    {
        get
        {
            if (_lvl_bg == null)
            {
                _lvl_bg = Util.GetChildByName(transform, "ContainerLeft/LabGroupLevelBg").GetComponent<UISprite>();
            }
            return _lvl_bg;
        }
    }

    private UISprite lab_item_bg
    {
        get
        {
            if (_lab_item_bg == null)
            {
                _lab_item_bg = Util.GetChildByName(transform, "lab_item_bg").GetComponent<UISprite>();
            }
            return _lab_item_bg;
        }
    }
    
    /// <summary>
    /// Built on first use from SkillItem_1 through SkillItem_4 in that order, so index i maps to
    /// item number i + 1 in Start. All four children must exist, because a missing one makes the
    /// GetComponent call fail on null.
    /// </summary>
    private List<LevelLabItemBS> Skill_Items
    {
        get
        {
            if (_Skill_Items == null || _Skill_Items.Count == 0)
            {
                if (_Skill_Items == null || _Skill_Items.Count == 0)
                {
                    _Skill_Items = new List<LevelLabItemBS>();
                    for (int i = 1; i <= 4; i++)
                    {
                        Transform _sit = transform.FindChild("SkillItem_" + i);
                        _Skill_Items.Add(_sit.GetComponent<LevelLabItemBS>());
                    }
                }
            }
            return _Skill_Items;
        }
    }

    private UISprite icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = Util.GetChildByName(transform, "ContainerLeft/Icon").GetComponent<UISprite>();
            }
            return _icon;
        }
    }

    private UILabel Lock_TF
    {
        get
        {
            if (_Lock_TF == null)
            {
                _Lock_TF = Util.GetChildByName(transform, "GroupLock_TF").GetComponent<UILabel>();
            }
            return _Lock_TF;
        }
    }

    private int itemsActivated
    {
        get
        {
            int counter = 0;
            for (int i = 0; i < Skill_Items.Count; i++)
            {
                if (Skill_Items[i].State == LevelLabItemBS.LevelLabItemState.ACTIVATED)
                {
                    counter++;
                }
            }
            return counter;
        }
    }

    /// <summary>
    /// Example: a stored count of 3 with two tiles ACTIVATED shows 5 in green; a count of 0 with
    /// none active hides the label and its background. Start runs this after SetVisualState, so the
    /// white or green here replaces the grey that setColors gave the label.
    /// </summary>
    public void AdjustForActivated()
    {
        int _activated = itemsActivated;
        lvl_label.text = "" + (level + _activated);
        lvl_label.color = _activated > 0 ? LevelLabItemBS.GREEN_COLOR : Color.white;
        lvl_bg.enabled = lvl_label.enabled = (level + _activated > 0);
    }

	// Use this for initialization
	public void Start() 
    {
        icon.spriteName = LabGroupData.SpriteNameByID(_id);
        icon.MakePixelPerfect();
        for (int i = 0; i < Skill_Items.Count; i++)
        {
            Skill_Items[i].id = LabGroupData.GetLabItemId(_id, i + 1);
        }
        ItemTitle.text = LabGroupData.GetTitle(_id);
        SetVisualState();
        AdjustForActivated();
    }

    /// <summary>
    /// Greys the icon, level label and background, and fades the title's alpha to 0.4 while keeping
    /// its hue.
    /// </summary>
    private void SetLockedState(bool _locked)
    {
        Lock_TF.enabled = _locked;
        Color _col = (_locked ? new Color(0.4f, 0.4f, 0.4f) : new Color(1f, 1f, 1f));
        setColors(_col);
        Color _col2 = ItemTitle.color;
        _col2.a = _locked ? 0.4f : 1f;
        ItemTitle.color = _col2;
    }
	
    private void SetVisualState()
    {
        int _level_number = 1;
        // lock_level is a real level number that is mapped to the level number used by completion
        // data and by the level-name key.
        Level _l = LocationMapManager.GetLevelByRealNum(lock_level);
        _level_number = _l.number;
        bool _enabled = (UserDataStorage.GetLevelCompeleNumber(_level_number) >0);
        // The row is locked only when that level is uncompleted and the group has not been
        // unlocked separately. In an unlocked row, a tile becomes OPENED if its stored level is
        // above 0, otherwise LOCKED.
        if (!_enabled && !UserDataStorage.IsLabGroupUnlocked(_id))
        {
            SetLockedState(true);
            Lock_TF.text = Localization.instance.Get("#need_to_compl_level") + " " + Localization.instance.Get("#name_level_" + _level_number);
            foreach (LevelLabItemBS _it in Skill_Items)
            {
                _it.State = LevelLabItemBS.LevelLabItemState.GROUP_LOCKED;
            }
        }
        else
        {
            SetLockedState(false);
            foreach (LevelLabItemBS _it in Skill_Items)
            {
                if (_it.level > 0)
                {
                    _it.State = LevelLabItemBS.LevelLabItemState.OPENED;
                }
                else
                {
                    _it.State = LevelLabItemBS.LevelLabItemState.LOCKED;
                }
            }
        }
        #region rebalance
        // Runs after both branches and overrides them for this id regardless of progress, also
        // hiding every tile's title.
        if (_id == "group_magic")
        {
            SetLockedState(true);
            Lock_TF.gameObject.active = true;
            Lock_TF.text = Localization.instance.Get("#coming_soon");
            foreach (LevelLabItemBS _it in Skill_Items)
            {
                _it.State = LevelLabItemBS.LevelLabItemState.GROUP_LOCKED;
                _it.ItemTitle.enabled = false;
            }
        }
        #endregion
    }

    private void setColors(Color _color)
    {
        icon.color = _color;
        lvl_label.color = _color;
        lvl_bg.color = _color;
    }
}
