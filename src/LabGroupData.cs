/*
 * Reads lab group data from an XML table loaded on first access. Each group has a localized title
 * and description, lab item ids in columns item_1 to item_4, an unlock level and price, and a
 * count of items that become active at each group level. AllActivateForLevel sums those per-level
 * counts. SpriteNameByID maps group ids to display sprites without touching the table. Lookups by
 * id use the found node directly, so the id must exist in the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LabGroupData {
	
	static Dictionary<string, int> dic;
	
	private static XMLHelper _helper;
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/lab_group_data", false);
			}
			
			return _helper;
		}
	}
	
	public static string GetTitle (string id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string titleKey = item.GetValue ("title_key");
		string title = Localization.instance.Get(titleKey);
		return title;
	}
	
	public static string GetDescr (string id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string descrKey = item.GetValue ("descr_key");
		string descr = Localization.instance.Get(descrKey);
		return descr;		
	}
	
	
	public static string GetLabItemId (string id, int number)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string labItemId = item.GetValue ("item_" + number);
		return labItemId;
	}
	
	public static int GetLockLevel (string id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string lockLvlStr = item.GetValue ("unlock_level");
		int lockLvl = Convert.ToInt32 (lockLvlStr);
		return lockLvl;
	}
	
	public static int GetUnlockPrice (string id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string priceStr = item.GetValue ("unlock_price");
		int price = Convert.ToInt32 (priceStr);
		return price;
	}

	public static bool HasLabItemId (string id, string item_id)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string itemId1 = item.GetValue ("item_1");
		string itemId2 = item.GetValue ("item_2");
		string itemId3 = item.GetValue ("item_3");
		string itemId4 = item.GetValue ("item_4");
		// Only the four fixed columns are checked, so an item stored under item_5 or higher is not
		// matched here.
		return (itemId1 == item_id || itemId2 == item_id || itemId3 == item_id || itemId4 == item_id);
	}


	
	public static int GetNumForLevel (string id, int level)
	{
		Node item = helper.FindItemWithValues ("id", id);
		string numstr = item.GetValue("level_" + level);
		// A missing or empty level column counts as 0 items.
		if (string.IsNullOrEmpty(numstr)) return 0;
		int num = Convert.ToInt32 (numstr);
		return num;		
	}
	
	public static int AllActivateForLevel (string group_id, int level)
	{
		int all = 0;
		// Counting starts at level 2, so level_1 never contributes. Example: with level_2 = 1 and
		// level_3 = 2, AllActivateForLevel(id, 3) gives 3, and any level below 2 gives 0.
		for (int i=2; i<=level; ++i)
		{
			all += GetNumForLevel (group_id, i);
		}
		return all;
	}
	
	
	 // convert id into sprite name
	public static string SpriteNameByID (string id)
	{
		// Unlisted ids are returned unchanged as their own sprite name.
		string spriteName = id;
		switch (id)
		{
		case "group_meele": 
			spriteName = "bluefolk"; 
			break;
		case "group_air": 
			spriteName = "Airmen"; 
			break;
		case "group_sho": 
			spriteName = "Electrician"; 
			break;
		case "group_meletow": 
			spriteName = "BlueTowerClub"; 
			break;
		case "group_airtow": 
			spriteName = "flyingtower_blue"; 
			break;
		case "group_shotow": 
			spriteName = "electrtower_blue"; 
			break;
		case "group_magic": 
			spriteName = "Spellbook"; 
			break;
		}
		return spriteName;
	}
	
}
