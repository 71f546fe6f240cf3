/*
 * Exposes named float tuning constants read from an XML table. On first use, CreateDictionary
 * walks the nodes, takes the root of each and copies its name/value pair into a dictionary. After
 * that, every lookup reads that dictionary by key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstantsData
{	
	private static XMLHelper _helper;
	private static Dictionary<string, float> _const = new Dictionary<string, float>();
	private static bool inited = false;
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/constants", false);
			}
			
			return _helper;
		}
	}

	private static void CreateDictionary()
	{
		_const = new Dictionary<string, float>();
		
		for (int i=0; i<helper.nodesCount; ++i)
		{			
			Node node = helper.GetNode(i);
			node = node.root;
			string name = node.GetValue("name");
			float val = (float)Convert.ToDouble(node.GetValue("value"));
			// Dictionary.Add throws on a repeated name, so each constant name may appear only
			// once.
			_const.Add(name, val);
		}
		
		inited = true;
	}

	public static float GetValue(string key)
	{
		if (!inited) CreateDictionary();
		
		// An unknown key throws KeyNotFoundException from the indexer instead of returning a
		// default.
		return _const[key];
	}

	public static float UnitsPart
	{
		get 
		{
			if (!inited) CreateDictionary();
			
			return _const["units_part"];
		}
	}

	public static float CrystalRewardMult
	{
		get 
		{
			if (!inited) CreateDictionary();
			
			return _const["crystal_for_level_mult"];
		}
	}
}
