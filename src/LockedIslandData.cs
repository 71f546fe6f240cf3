/*
 * Looks up locked islands in an XML table loaded on first use, where id 2 matches the row
 * "island_2". GetName localizes the stored name key, and an unknown id gives an empty name or a
 * price of 0.
 */
using System;
using UnityEngine;

public class LockedIslandData
{	
	private static XMLHelper _helper;
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/locked_islands", false);
			}
			
			return _helper;
		}
	}
	
	public static string GetName(int id)
	{
		Node item = helper.FindItemWithValues("id", "island_" + id);
		if (item == null) return string.Empty;
		string islandNameKey = item.GetValue("name");
		return Localization.instance.Get(islandNameKey);
	}
	
	public static int GetPrice(int id)
	{
		Node item = helper.FindItemWithValues("id", "island_" + id);
		if (item == null) return 0;
		return Convert.ToInt32(item.GetValue("unlock_price"));
	}
}
