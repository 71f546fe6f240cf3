/*
 * Fills and drives a window that shows one lab skill's title, description, current and next bonus,
 * research price and four tier icons. ShowResearchWindow opens the window, assigns labItem and
 * calls InitValues, which reads every shown value from labItem and LabData. Child widgets are
 * found lazily through cached properties. The research button buys the item and hides the window,
 * and the fourth icon sends non-premium players to the premium window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchSkillWindowScript : BaseWindowScript 
{
	public LabItemBS labItem;
	
	private List<GameObject> _SkillIcons;
	
	private UILabel _Title_TF;
	private UILabel _description_TF;
	private UILabel _currentDescr_TF;
	private UILabel _nextDecr;
	
	private string[] icon_frames = new string[] { "frame_bronze", "frame_bronze", "frame_silver", "frame_gold" };
	Color GREEN_COLOR = new Color(0, 1, 0, 1);
	Color GREEN_COLOR_ALPHA = new Color(0, 1, 0, 0.4f);
	
	/// <summary>
	/// Caches children LabItem_1 to LabItem_4 in order, so index i holds tier i + 1 and index 3 is
	/// the premium tier that Start also binds to OnPremiumItemClick.
	/// </summary>
	List<GameObject> SkillIcons
	{
		get
		{
			if (_SkillIcons == null)
			{
				_SkillIcons = new List<GameObject>();
				
				for (int i = 1; i <= 4; i++)
				{
					GameObject icon = transform.FindChild("LabItem_"+ i.ToString()).gameObject;
					
					_SkillIcons.Add(icon);
				}
			}
			
			return _SkillIcons;
		}
	}
	
	/// <summary>
	/// Each label property finds its child by name on first use and reuses the cached component
	/// afterwards.
	/// </summary>
	UILabel Title_TF
	{
		get
		{
			if (_Title_TF == null)
			{
				_Title_TF = Util.GetChildByName(transform, "Title_TF").GetComponent<UILabel>();
			}
			
			return _Title_TF;
		}
	}
	
	UILabel description_TF
	{
		get
		{
			if (_description_TF == null)
			{
				_description_TF = Util.GetChildByName(transform, "Description_TF").GetComponent<UILabel>();
			}
			
			return _description_TF;
		}
	}
	
	UILabel currentDescr_TF
	{
		get
		{
			if (_currentDescr_TF == null)
			{
				_currentDescr_TF = Util.GetChildByName(transform, "CurrentDescr").GetComponent<UILabel>();
			}
			
			return _currentDescr_TF;
		}
	}
	
	UILabel nextDecr
	{
		get
		{
			if (_nextDecr == null)
			{
				_nextDecr = Util.GetChildByName(transform, "NextDecr").GetComponent<UILabel>();
			}
			
			return _nextDecr;
		}
	}
	
	void Start () 
	{
		Init();
		
		// Buttons are bound once here, while the shown values are filled by InitValues each time
		// the window is opened.
		AddFuncToButton(Util.GetChildByName(transform, "ResearchBtn"), ResearchSkill);
		AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
		AddFuncToButton(Util.GetChildByName(transform, "LabItem_4"), OnPremiumItemClick);
	}
	
	/// <summary>
	/// Closes the other windows and shows this one, then sets labItem before calling InitValues,
	/// because InitValues reads every value from labItem.
	/// </summary>
	public static void ShowResearchWindow(LabItemBS item)
	{
		WindowManager.CloseAllWindows();
		WindowManager.ShowWindow("ResearchSkillWindow", true);
		ResearchSkillWindowScript window = WindowManager.GetWindow("ResearchSkillWindow") as ResearchSkillWindowScript;

		window.labItem = item;
		window.InitValues();
	}
	
	protected override void OnCompleteWindowShow()
	{
		base.OnCompleteWindowShow();
	}
	
	void InitValues()
	{
		Color full_white = Color.white;
		Color non_active_color = new Color(1, 1, 1, 0.4f);
		
		PriceBS do_research_price = transform.FindChild("ResearchPrice").GetComponent<PriceBS>();
		
		// Ultimate skills are priced in ACTIVATED currency and all others in STARS, and the price
		// colour follows labItem.hasEnoughMoney.
		UserDataStorage.MoneyType money_type = labItem.isUltimate ? UserDataStorage.MoneyType.ACTIVATED : UserDataStorage.MoneyType.STARS;
		
		do_research_price.SetData(money_type, labItem.price);
		
		do_research_price.SetEnoughtColor(labItem.hasEnoughMoney);
		
		Title_TF.text = LabData.GetSkillTitle(labItem.id);
		// The description is for the next level, and the current and next lines show the passive
		// value at level and level + 1, with a percent sign for percentage skills; for example,
		// level 1 shows the values for levels 1 and 2.
		description_TF.text = LabData.GetSkillDescr(labItem.id, labItem.level + 1);
		
		currentDescr_TF.text = Localization.instance.Get("#current") + ": +" + LabData.GetPassiveValueById(labItem.id, labItem.level, false) + (LabData.IsProcent(labItem.id) ? "%" : string.Empty);
		nextDecr.text = Localization.instance.Get("#next") + ": +" + LabData.GetPassiveValueById(labItem.id, labItem.level + 1, false) + (LabData.IsProcent(labItem.id) ? "%" : string.Empty);
		
		// The crown on the fourth icon is shown only to players without premium.
		SkillIcons[3].transform.FindChild("PremiumCrown").GetComponent<UISprite>().enabled = !UserDataStorage.IsPremium;
		
		for (int i = 0; i < SkillIcons.Count; i++)
		{
			GameObject item_particles = SkillIcons[i].transform.FindChild("ItemParticles").gameObject;
			UISprite item_icon = SkillIcons[i].transform.FindChild("SkillDescrIcon").GetComponent<UISprite>();
			UISprite item_icon_frame = SkillIcons[i].transform.FindChild("item_frame").GetComponent<UISprite>();
			UILabel passive_description = SkillIcons[i].transform.FindChild("DescrPassive").GetComponent<UILabel>();
			
			item_icon.spriteName = LabData.SpriteNameByID(labItem.id);
			item_icon_frame.spriteName = LabData.GetFrameSpriteName(i + 1);
			
			// Each icon shows the bonus of its own tier, i + 1, whatever the current level is.
			passive_description.text = "+" + LabData.GetPassiveValueById(labItem.id, (i + 1), true) + (LabData.IsProcent(labItem.id) ? "%" : string.Empty);
			
			// Icons are styled relative to labItem.level: with level 2, icons 0 and 1 are full
			// white with green text, icon 2 is the next tier and gets active particles, and icon 3
			// is dimmed to 0.4 alpha.
			if (i < labItem.level )
			{
				item_particles.active = false;
				item_icon.color = full_white;
				item_icon_frame.color = full_white;
				passive_description.color = GREEN_COLOR;
			}
			else if (i == labItem.level)
			{
				item_particles.active = true;
				item_icon.color = full_white;
				item_icon_frame.color = full_white;
				passive_description.color = GREEN_COLOR;
			}
			else if (i > labItem.level)
			{
				item_particles.active = false;
				item_icon.color = non_active_color;
				item_icon_frame.color = non_active_color;
				passive_description.color = GREEN_COLOR_ALPHA;
			}
		}
	}
	
	void ResearchSkill()
	{
		// The purchase itself is left to the lab item, and the window only closes afterwards.
		labItem.buyLabItem();
		Hide();
	}
	
	void OnPremiumItemClick()
	{
		// For premium players the click does nothing; everyone else has all windows closed and is
		// sent to the premium account window.
		if (UserDataStorage.IsPremium)
		{
			return;
		}
		
		WindowManager.CloseAllWindows();
		WindowManager.ShowWindow("PremiumAccountWindow", true);
	}
}
