/*
 * Coordinates all laboratory items in the scene. A static, lazily built list collects every
 * LabItemBS found on the grandchildren of the LabMainContainer object. Static queries over that
 * list count affordable items, find the cheapest purchasable price and check whether everything is
 * maxed. It also handles the crystal-priced reset button, which clears stored and in-scene item
 * levels and then reloads the laboratory. On Start it shows the new-skill pop-up when the last
 * completed level opens a group, and Update resizes the parent drag panel's clip height once.
 */
using System.Collections.Generic;
using UnityEngine;

public class LabItemManager : MonoBehaviour
{
    public float panelHeightCoef;
    public float containerScaleCoef;
    public Vector3 contAnchorOrigScale;
    
    private GameObject _DragPanel;
    private GameObject DragPanel{
        get{
            if (_DragPanel==null) {
                // The drag panel is this object's parent. Its local scale is recorded in
                // contAnchorOrigScale on first access.
                _DragPanel = transform.parent.gameObject;
                contAnchorOrigScale = _DragPanel.transform.localScale;
            }
            return _DragPanel;
        }
    }
    
    /// <summary>
    /// A one-shot flag: Update clears it after adjusting the panel, so the resize runs once unless
    /// it is set again.
    /// </summary>
    public bool AdjustDragPanelHeight = true;
    
    public GameObject _resetBtn;
    private GameObject resetBtn{
        get{
            if (_resetBtn==null) {
                _resetBtn = transform.FindChild("ResetBtn").gameObject;
            } 
            return _resetBtn;
        }
    }
    
    private UILabel _resetItemsLabel;
    private UILabel resetItemsLabel { 
        get {
            if (_resetItemsLabel==null) {
                _resetItemsLabel = resetBtn.transform.FindChild("BuyOrUpgLabel").GetComponent<UILabel>();
            } return _resetItemsLabel;
        } 
    }
    
    private static LabItemManager _instance;
    public static LabItemManager instance{
        get {
            if (_instance==null)
                _instance = GameObject.Find("LabMainContainer").GetComponent<LabItemManager>();
            return _instance;
        }
    }
    
    private void ButtonClick(GameObject button)
	{	
		// Clicks from any button other than the reset button, compared by name, are ignored.
		if (button.name != resetBtn.name) 
			return;
			
		// Steps run in order: item levels are reset, the laboratory scene is reloaded, and then
		// the button's price and visibility are refreshed.
		if (UserDataStorage.crystals >= UserDataStorage.ResetLabCrystalPrice) {
			ResetLabItems();
			
			//reload the scene
			SceneManager.LoadLaboratory(); 
			
			initResetButton();
		} else {
			WindowManager.ShowWindow ("NoMoneyWindow");
		}
	}
    
    public List<LabItemBS> Items;
    
    /// <summary>
    /// Static, so once built it is kept and reused until the setter replaces it.
    /// </summary>
    public static List<LabItemBS> _AllLaboratoryItems;
    
    private void Start()
    {
        
        _instance = this;
        
        initResetButton();
        checkForNewSkillOpened();
    }
    
    public static void ResetLabItems()
	{
		UserDataStorage.ResetLabItems();

		//reset every item of lab
		for (int i=0; i<AllLaboratoryItems.Count; i++) {
			// Storage is reset first, then every in-scene item's level is set to 0.
			AllLaboratoryItems[i].level = 0;
		}
	}
	
	private void Update()
	{
		if (AdjustDragPanelHeight)
        {
            AdjustDragPanelHeight = false;
            //for resizable dpanel offsets
            Vector4 new_panel_clip_range = DragPanel.GetComponent<UIPanel>().clipRange;
            // Clip height equals panelHeightCoef times height divided by width. The expression
            // evaluates left to right in float, so a coefficient of 1000 on a 1024×768 screen
            // gives 750.
            new_panel_clip_range.w = panelHeightCoef*Screen.height/Screen.width;
            DragPanel.GetComponent<UIPanel>().clipRange = new_panel_clip_range;
        }
	}
    
    //for the "new skill avilable!" pop-up window
    public static void checkForNewSkillOpened()
    {
        // An empty id means no completed level opened a group.
        if (JustOpenedSkill_ID.Length>0) {
            NewSkillWindowScript.ShowNewSkillWindow(JustOpenedSkill_ID);
        }
    }
	
	public static string JustOpenedSkill_ID{
		get{
			
			// Zero means no level was just completed.
			if (UserDataStorage.Just_Completed_Level!=0)
			{
				Level _just_lvl_completed = LocationMapManager.GetLevel(UserDataStorage.Just_Completed_Level);
				// The first skill of the group that this level's completion opens.
				for (int i=0; i<AllLaboratoryItems.Count; i++)
				{
					// Returns the first item, in list order, whose group is unlocked by completing
					// that level.
					if (AllLaboratoryItems[i].ItemGroup.lock_level == _just_lvl_completed.number_real)
						return AllLaboratoryItems[i].id;
				}
			}
			return string.Empty;
		}
	}
    
    public static void unChooseAllItems()
    {
        foreach (LabItemBS labElement in LabItemManager.instance.Items) {
		}
    }
    
    public static List<LabItemBS> AllLaboratoryItems {
		get {
			if (_AllLaboratoryItems == null) {
				_AllLaboratoryItems = new List<LabItemBS>();
				// Only direct children of this object's direct children are searched. The result
				// also replaces the instance's Items list.
				int children, x; children = instance.gameObject.transform.childCount;
				for (x = 0; x < children; x++) {
					Transform child = instance.gameObject.transform.GetChild(x);
					int subchildren, y; subchildren = child.childCount;
					for (y = 0; y < subchildren; y++) {
						LabItemBS skill = child.GetChild (y).gameObject.GetComponent<LabItemBS>();
						if (skill != null) {
							_AllLaboratoryItems.Add(skill);
						}
					}
				}	
				instance.Items = _AllLaboratoryItems;
			}
			return _AllLaboratoryItems;
		}
		set {
			_AllLaboratoryItems = value;
		}
	}
    
    public void initResetButton()
	{
		int price = UserDataStorage.ResetLabCrystalPrice;
        resetItemsLabel.text = Localization.instance.Get("#reset_talents");
		resetBtn.transform.FindChild ("ResetLabPrice").GetComponent<PriceBS>().SetData(UserDataStorage.MoneyType.CRYSTAL, price);
		// The button and its label are shown only when the price is positive and the current scene
		// is the laboratory.
		bool sh = price>0 && SceneManager.curScene == SceneManager.Scene.LABORATORY; 
		resetBtn.SetActiveRecursively (sh); resetItemsLabel.gameObject.SetActiveRecursively(sh);
		setPriceColor();
	}
	
	private void setPriceColor()
	{
		// The price text is white when the player has enough crystals and red otherwise.
		bool hasEnoughRes = UserDataStorage.crystals >= UserDataStorage.ResetLabCrystalPrice;
		Color textColor = hasEnoughRes ? 
            new Color(1, 1, 1, 1) : LabItemBS.RED_COLOR;
		resetBtn.transform.FindChild ("ResetLabPrice").GetComponent<PriceBS>()._txt.color = textColor;
	}
	
	public static int AvailableLabItemsCount {
	 	get {
		 	int count = 0;
			for (int i = 0; i < AllLaboratoryItems.Count; i++) {
				LabItemBS item = AllLaboratoryItems [i];
				if (item.hasEnoughMoney && item.canBuyLabItem)
					count ++;
			}
			return count;
		}
	}
	
	public static int labItemsCount {
		get { return AllLaboratoryItems.Count;}
	}
	
	public static int minAvailablePrice {
		get {
			// Stays int.MaxValue when no item is both purchasable and affordable.
			int min = int.MaxValue;
			for (int i = 0; i < AllLaboratoryItems.Count; i++) {
				LabItemBS item = AllLaboratoryItems [i];
				 if (item.canBuyLabItem && item.hasEnoughMoney) {
				 	min = Mathf.Min(min, item.price);	
				 }
			}
			return min;
		}
	}
	
	public static bool AllItemsMaxLevelUpgraded {
		get {
			for (int i = 0; i < AllLaboratoryItems.Count; i++) {
				LabItemBS item = AllLaboratoryItems[i];
				// Items with a max_level of 0 or less are skipped. An empty list yields true.
				if (item.max_level > 0 && item.level < item.max_level)
					return false;
			}
			return true;
		}
	}
}
