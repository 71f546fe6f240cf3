/*
 * Reads store offers from a bank XML table, loaded on first access and keyed by each node's "id".
 * Single-offer getters return the price, the game-money amount, names and platform purchase
 * identifiers. They fall back to 0, -1 or an empty string when the id is absent. Purchase
 * identifiers come from a different column when UserDataStorage.IsPremium is set, so the answer
 * depends on that flag at call time. The two array builders walk the nodes by index and fill a
 * slot only where the chosen column is non-empty.
 */
using System;
using UnityEngine;

public class BankData
{	
	private static XMLHelper _helper;
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/bank_data", false);
			}
			
			return _helper;
		}
	}
	
	
	public static float getRealMoneyById(string id)
	{
		if (helper == null) return 0;

		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0;
		string money_string = item.GetValue("real_money");

		// real_money is parsed as a double and narrowed to float for the caller.
		return (float)Convert.ToDouble(money_string);
	}

	public static int getGameMoneyById(string id)
	{
		if (helper == null) return 0;
		
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return 0;
		string money_string = item.GetValue("game_money");
	
		return (int)Convert.ToInt32(money_string);
	}

	public static string getMoneyTypeById(string id)
	{
		if (helper == null) return string.Empty;

		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		return item.GetValue("money_type");
	}
	
	public static string getMoneyNameById(string id)
	{
		if (helper == null) return string.Empty;

		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		return item.GetValue("name");
	}
	
	public static string getPurchaseNameById(string id)
	{
		if (helper == null) return string.Empty;

		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		// The billing column is chosen on each call, so a change to IsPremium takes effect on the
		// next lookup without reloading the table.
		string key = UserDataStorage.IsPremium? "id_for_billing_gold": "id_for_billing";
		return item.GetValue(key);
	}

	public static int getPurchaseIDForTequila(string id)
	{
		if (helper == null) return -1;
		
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return -1;
		string key = "id_for_tequila";
		string val = item.GetValue(key);
		// -1 is returned only for an unknown offer; a found offer returns whatever number the
		// column holds.
		return Convert.ToInt32(val);
	}

	public static string getPurchaseNameByIdIOS(string id)
	{
		if (helper == null) return string.Empty;
		
		Node item = helper.FindItemWithValues("id", id);
		if (item == null) return string.Empty;
		string key = UserDataStorage.IsPremium? "id_for_billing_gold_ios": "id_for_billing_ios";
		return item.GetValue(key);
	}

	public static string[] getPurchaseNamesAmazon()
	{
		if (helper == null) return null;

		string key = UserDataStorage.IsPremium? "id_for_billing_amazon": "id_for_billing_amazon_gold";

		var items = new string[helper.nodesCount-1];
		for (int i=0; i<helper.nodesCount-1; ++i)
		{
			string val = helper.GetNode(i).GetValue(key);
			// Slots whose column is empty stay null, so callers of the array must skip null
			// entries.
			if (val != string.Empty) items[i] = val;
		}
		
		return items;
	}

	public static string[] getPurchaseNamesApple()
	{
		if (helper == null) return null;
		
		string key = UserDataStorage.IsPremium? "id_for_billing_gold_ios": "id_for_billing_ios";

		var items = new string[helper.nodesCount-1];
		for (int i=0; i<helper.nodesCount-1; ++i)
		{
			string val = helper.GetNode(i).GetValue(key);
			if (val != string.Empty) items[i] = val;
		}
		
		return items;
	}
}
