/*
 * Reads lab item stats, prices and unlock rules from an XML table, loaded on first access and
 * looked up by "id". Level-based getters clamp the requested level with getMaxLevel, then read a
 * column named with that level, such as "value_2" or "price_stars_2". Items flagged is_procent
 * come back as fractions from the ...Procent getters and scaled by 100 from the display getters
 * that GetSkillDescr uses. The remaining methods are fixed switch tables that map ids to an
 * integer index and to icon and frame names, without using the XML.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class LabData {

	static Dictionary<string, int> dic_ids;
	static Dictionary<string, int> dic_names;
	static Dictionary<string, int> dic_item_num;
	
	private static XMLHelper _helper;
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/lab_items", false);
			}
			
			return _helper;
		}
	}
	
	/// <summary>
	/// Returns the stored fraction unscaled; GetValueById is the variant that multiplies percent
	/// items by 100.
	/// </summary>
	public static float getValueByIdProcent (string id, int level) {
		level = Mathf.Min(level, getMaxLevel(id));
		Node item = helper.FindItemWithValues ("id", id);
		if (item == null) 
			return 0f;
		string value_str = item.GetValue ("value_" + level.ToString());
		// A blank cell for the level counts as 0 instead of reaching the numeric conversion.
		if (value_str == string.Empty) return 0f;
		float value = (float)Convert.ToDouble(value_str);	
		return value ;
	}

	public static float GetPassiveValueByIdProcent (string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel (id));
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0f;
		string passive_string = item.GetValue("passive_" + level.ToString());
		if (passive_string == string.Empty) return 0f;
		float passiveValue = (float)Convert.ToDouble(passive_string);
		return passiveValue;
	}

	public static bool IsProcent (string id) {
		Node item = helper.FindItemWithValues ("id", id);
		if (item == null) return false;
		// A null is_procent reads as false; any other value goes through Convert.ToBoolean.
		bool value = (item.GetValue ("is_procent")!=null)? Convert.ToBoolean (item.GetValue ("is_procent")): false;	
		return value ;
	}
	
	
	public static float GetValueById (string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel (id));
		Node item = helper.FindItemWithValues ("id", id);
		if (item == null) return 0f;
		string value_str = item.GetValue ("value_" + level.ToString());
		if (value_str == string.Empty) return 0f;
		float value = (float)Convert.ToDouble(value_str);	
		bool is_procent = (item.GetValue ("is_procent")!=null)? Convert.ToBoolean (item.GetValue ("is_procent")): false;	
		// Example: a stored 0.15 on a percent item becomes 15 for display.
		if (is_procent) value *= 100f;
		return value ;
	}

	public static float GetPassiveValueById (string id, int level, bool show_for_prem = false)
	{
		// With show_for_prem set the level is not clamped, so tiers above the current cap can be
		// read; a blank column still gives 0.
		if (!show_for_prem) level = Mathf.Min(level, getMaxLevel (id));
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0f;
		string passive_string = item.GetValue("passive_" + level.ToString());
		if (passive_string == string.Empty) return 0f;
		float passiveValue = (float)Convert.ToDouble(passive_string);
		bool is_procent = (item.GetValue ("is_procent")!=null)? Convert.ToBoolean (item.GetValue ("is_procent")): false;
		if (is_procent) passiveValue *= 100f;
		return passiveValue;
	}

	public static int GetPrice (string id, int _level)
	{
		int level = Mathf.Min(_level, getMaxLevel (id));
		
		Node item = helper.FindItemWithValues("id", id);
		string price_string = item.GetValue("price_stars_" + level.ToString());
		if (price_string == string.Empty) return 0;
		
		return Convert.ToInt32(price_string);
	}

	public static int GetUnlockPrice (string id, int level)
	{
		// Level 0 costs nothing and returns before any table access.
		if (level == 0) return 0;
		level = Mathf.Min(level, getMaxLevel (id));
		Node item = helper.FindItemWithValues ("id", id);
		string price_string = item.GetValue ("unlock_pice_" + level);
		if (price_string == string.Empty) return 0;
		
		return Convert.ToInt32 (price_string);
	}

	public static int GetUnlockLevel (string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel (id));
		Node item = helper.FindItemWithValues ("id", id);
		string unlock_level_string = item.GetValue ("unlock_level_" + level);
		if (unlock_level_string == string.Empty) return 0;
		
		return Convert.ToInt32 (unlock_level_string);
	}

	public static int GetActivatePrice (string id, int level)
	{
		if (level == 0) return 0;
		level = Mathf.Min(level, getMaxLevel(id));
		Node item = helper.FindItemWithValues ("id", id);
		string price_string = item.GetValue ("activate_price_" + level.ToString ());
		if (price_string == string.Empty) return 0;
		
		return Convert.ToInt32 (price_string);
	}

	public static int getMaxLevel(string id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		
		// An unknown id caps at 0, and Mathf.Min in the callers then turns any non-negative level
		// into 0.
		if (item == null) return 0;
		// The cap comes from max_premium for premium players. Example: with max_level 3 and
		// max_premium 5, a request for level 4 reads tier 3 for a regular player and tier 4 for a
		// premium one.
		string max_string = UserDataStorage.IsPremium? item.GetValue ("max_premium"): item.GetValue ("max_level");
		return Convert.ToInt32 (max_string);
	}
	
	public static string GetKey(string id, string key)
	{
		if (helper == null) return string.Empty;
		
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		
		// Localization keys sit in columns named after the requested kind plus "_key", such as
		// "desc_key" or "title_key".
		string descKey = item.GetValue(key + "_key");
		return descKey;
	}
	
	public static string GetSkillDescr(string id , int level)
	{
		level = Mathf.Min(level, getMaxLevel(id));
		string descr = Localization.instance.Get(GetKey(id, "desc"));
		// The display value is used, so a percent item shows 15 rather than 0.15 in place of
		// %rep%.
		float val = GetValueById(id, level);
		descr = descr.Replace("%rep%", val.ToString());
		return descr;
	}
	
	public static string GetSkillTitle(string id)
	{
		string title = Localization.instance.Get(GetKey(id, "title"));
		return title;
	}

	public static int GetItemIntId (string id)
	{
		// Ids outside the list keep this default of 1, the same number as "spMele".
		int arrInt = 1;

		switch (id)
		{
		case "spMele":
			arrInt = 1;
			break;
		case "genMele":
			arrInt = 2;
			break;
		case "spAir":
			arrInt = 3;
			break;
		case "genAir":
			arrInt = 4;
			break;
		case "spSho":
			arrInt = 5;
			break;
		case "genSho":
			arrInt = 6;
			break;
		case "defUnit":
			arrInt = 7;
			break;
		case "atkUnit":
			arrInt = 8;
			break;
		case "unitFC":
			arrInt = 9;
			break;
		case "radCan":
			arrInt = 10;
			break;
		}

		return arrInt;
	}

	// convert id into sprite/ico name
	public static string SpriteNameByID (string id)
	{
		// Groups of related ids share one icon, and any id not listed is used as its own sprite
		// name.
		string spriteName = string.Empty;
		switch (id)
		{
		case "dipMele": 
			spriteName = "unitFC"; 
			break;
		case "dipAir": 
			spriteName = "unitFC"; 
			break;
		case "dipSho": 
			spriteName = "unitFC"; 
			break;
		case "attMele": 
			spriteName = "atkUnit"; 
			break;
		case "attAir": 
			spriteName = "atkUnit"; 
			break;
		case "attSho": 
			spriteName = "atkUnit"; 
			break;
		case "critMele": 
			spriteName = "CriticalAttack"; 
			break;
		case "critAir": 
			spriteName = "CriticalAttack"; 
			break;
		case "critSho": 
			spriteName = "CriticalAttack"; 
			break;
		case "critdefMele": 
			spriteName = "CriticalDefence"; 
			break;
		case "critdefAir": 
			spriteName = "CriticalDefence"; 
			break;
		case "critdefSho": 
			spriteName = "CriticalDefence"; 
			break;
		case "genMele": 
			spriteName = "TrainingTime"; 
			break;
		case "genAir": 
			spriteName = "TrainingTime"; 
			break;
		case "genSho": 
			spriteName = "TrainingTime"; 
			break;
		case "defMele": 
			spriteName = "skill_tower_shield"; 
			break;
		case "defAir": 
			spriteName = "skill_tower_shield"; 
			break;
		case "defSho": 
			spriteName = "skill_tower_shield"; 
			break;
		case "angMele": 
			spriteName = "nuclear"; 
			break;
		case "angAir": 
			spriteName = "nuclear"; 
			break;
		case "angSho": 
			spriteName = "nuclear"; 
			break;
		case "slow": 
			spriteName = "Freeze"; 
			break;
		case "light": 
			spriteName = "Lightning_ico"; 
			break;
		case "help": 
			spriteName = "diplomacy"; 
			break;
		default: 
			spriteName = id; 
			break;
		}

		return spriteName;
	}

	public static string GetFrameSpriteName (int level)
	{
		string frameName = string.Empty;

		// Levels 0 and 1 give bronze, 2 gives silver, and every other value, negatives included,
		// gives gold.
		switch (level)
		{
		case 0:
		case 1:
			frameName = "frame_bronze";
			break;
		case 2:
			frameName = "frame_silver";
			break;
		case 3:
		case 4:
			frameName = "frame_gold";
			break;
		default: 
			frameName = "frame_gold";
			break;
		}

		return frameName;
	}

	public static string descrIconSpriteName (string id)
	{
		// Unlisted ids return an empty string, whereas SpriteNameByID falls back to the id itself.
		string spriteName = string.Empty;
		switch (id)
		{
		case "spMele":
			spriteName = "boot_icon";
			break;
		case "genMele":
			spriteName = "dudes_icon";
			break;
		case "spAir":
			spriteName = "boot_icon";
			break;
		case "genAir":
			spriteName = "dudes_icon";
			break;
		case "spSho":
			spriteName = "boot_icon";
			break;
		case "genSho":
			spriteName = "dudes_icon";
			break;
		case "defUnit":
			spriteName = "def_icon";
			break;
		case "atkUnit":
			spriteName = "sword_icon";
			break;
		case "unitFC":
			spriteName = "dudes_icon";
			break;
		case "radCan":
			spriteName = "radius_icon";
			break;
		}

		return spriteName;
	}

}
