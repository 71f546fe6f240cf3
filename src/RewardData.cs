/*
 * Reads free reward amounts and their money type from an XML table, loaded on first access and
 * matched by the "name" field. An unknown name gives 0 for the amount and an empty string for the
 * type.
 */
using System;
using UnityEngine;

public class RewardData
{	
	private static XMLHelper _helper;
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/free_rewards_data", false);
			}
			
			return _helper;
		}
	}
	
	
	public static int getRewardValueByName(string reward_name)
	{
		if (helper == null) return 0;
		
		Node item = helper.FindItemWithValues("name", reward_name);
		if (item == null) return 0;
		string reward_string = item.GetValue("reward");
		
		return Convert.ToInt32(reward_string);
	}

	public static string getMoneyTypeByName(string reward_name)
	{
		if (helper == null) return string.Empty;
		
		Node item = helper.FindItemWithValues("name", reward_name);
		if (item == null) return string.Empty;
		return item.GetValue("reward_type");
	}
}
