/*
 * Answers questions about achievements from one XML table, loaded once on first use and looked up
 * by its "id" field. Each per-level getter first clamps the requested level to the achievement's
 * max_level, so a level past the last tier reads that tier's columns. It then builds a column name
 * such as "reward_3" or "value_3". The description text is localized, and its %val% placeholder is
 * filled with the progress target for the clamped level.
 */
using System;
using System.Linq;
using UnityEngine;

public class AchieveData
{
	private static XMLHelper _helper;
		
	private static XMLHelper helper
	{
		get
		{
			// Lazy load: the first access reads the resource, and every later access reuses the
			// same parsed table.
			if (_helper ==null)
			{		
				_helper = new XMLHelper();
				_helper.ReadXML("XML/achievements" , false);
			}
			
			return _helper;
		}
	}
	
	public static int GetReward(string id, int _level)
	{
		// Example: with max_level 3, a request for level 5 reads reward_3.
		int level = Mathf.Min(_level, getMaxLevel(id));
		
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0;
		string reward_string = item.GetValue("reward_" + level.ToString());
		
		// A blank reward cell counts as no reward instead of being passed to the integer
		// conversion.
		if (reward_string == string.Empty) return 0;
		
		return Convert.ToInt32(reward_string);
	}

	public static UserDataStorage.MoneyType GetRewardType(string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel(id));
		Node item = helper.FindItemWithValues("id", id);
		// An unknown id returns the enum's zero value.
		if (item == null) return 0;
		string type_string = item.GetValue("reward_type_" + level);
		// The stored number is cast straight to the enum, with no check that it names a defined
		// member.
		UserDataStorage.MoneyType type = (UserDataStorage.MoneyType)Convert.ToInt32(type_string);
		
		return type;
	}

	public static int GetProgress(string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel(id));
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0;
		string val_string = item.GetValue("value_" + level);
		int val = Convert.ToInt32(val_string);	
		return val;
	}

	public static int getMaxLevel(string id)
	{
		Node item = helper.FindItemWithValues("id", id);
		// An unknown id is logged and treated as having one level; the getters then give 0 (no
		// reward, no progress needed).
		if (item == null) {
			Debug.Log("ACH"+id);
			return 1;
		}
		string max_string = item.GetValue("max_level");
		
		return Convert.ToInt32(max_string);
	}

	public static string GetAchieveTitle(string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel(id));
		string title = Localization.instance.Get("#" + id + "_" + level + "_title");
		return title;
	}

	public static string GetAchieveDescr(string id, int level)
	{
		level = Mathf.Min(level, getMaxLevel(id));
		// The message key has no level in it, so every tier shares one text and only the %val%
		// number changes per tier.
		string descr = Localization.instance.Get("#" + id + "_message");
		string val = GetProgress(id, level).ToString();
		descr = descr.Replace("%val%", val);
		return descr;
	}

	public static string GetIconSpriteName(string id)
	{
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		string icon_name = item.GetValue("sprite_name");
		return icon_name;
	}
}
