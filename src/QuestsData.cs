/*
 * Reads quest definitions from an XML table, loaded on first access and matched by "quest_id".
 * Each quest has a type, up to three integer parameters, crystal and star rewards, and a
 * comma-separated list of follow-up quest ids. The description is localized per quest type, with
 * val_1, val_2 and val_3 replaced by the parameters. Single-quest getters use the found node
 * directly, so the id must exist in the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// QUEST TYPES:
// 1. Завершить %уровень% сложности %уровень% режима!
// 2. Обучить толпы юнитов! *тут цыфра толпы - 1*
// 3. Уничтожить толпы юнитов! *тут цыфра толпы - 2*
// 4. Захватить башни!
// 5. Убить Босса!
// 6. Изучить навыки!
// 7. Активировать навыки!
// 8. Собрать руду!
// 9. Посмотреть видео.
// 10. Порадуйтесь в соцсетях с друзьями!

public class QuestsData
{	
	private static XMLHelper _helper;
	
	/// <summary>
	/// The type column is cast straight to this enum, so these numbers must match the values stored
	/// in the table.
	/// </summary>
	public enum QUEST_TYPE 
	{
		COMPLETE_MODES	= 1,
		PRODUCE_UNITS	= 2,
		KILL_UNITS		= 3,
		CAPTURE_TOWERS	= 4, 
		KILL_BOSS		= 5,
		RESEARCH_SKILLS	= 6,
		ACTIVATE_SKILLS	= 7, 
		COLLECT_RESOURCE= 8, 
		WATCH_VIDEO		= 9, 
		POST_FACEBOOK	= 10,
		POST_TWITTER	= 11
	}
	
	private static XMLHelper helper
	{
		get
		{
			if (_helper == null)
			{
				_helper = new XMLHelper();
				_helper.ReadXML("XML/quests_data", false);
			}
			
			return _helper;
		}
	}
	
	public static QUEST_TYPE GetType(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("type"));
		QUEST_TYPE type = (QUEST_TYPE)val; 
		return type ;
	}
	
	public static int GetValue_1(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("value_1"));
		return val ;
	}
	
	public static int GetValue_2(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("value_2"));
		return val ;
	}
	
	public static int GetValue_3(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("value_3"));
		return val ;
	}
	
	public static int GetCrystallReward(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("crystall_reward"));
		return val ;
	}
	
	public static int GetStarReward(int id)
	{
		Node item = helper.FindItemWithValues("quest_id", id.ToString());
		int val = Convert.ToInt32(item.GetValue("stars_reward"));
		return val ;
	}

	public static int[] GetNextQuestsId (int id)
	{
		Debug.Log("GetNextQuests for: " + id);
		Node item = helper.FindItemWithValues ("quest_id", id.ToString());
		string nextStr = item.GetValue("next");
		// An empty next column means the quest has no follow-ups and gives an empty array.
		if (nextStr.Length == 0) return new int[0];
		// Example: "4,7" splits into two pieces and yields {4, 7}.
		string[] st = nextStr.Split(',');
		int[] nextIds = new int[st.Length];
		for (int i = 0; i < nextIds.Length; i++)
		{
			nextIds[i] = Convert.ToInt32(st[i]);
		}
		return nextIds;
	}
	
	public static string GetQuestDescription(int id)
	{
		// The type number picks the text, so type 3 reads #quest_descr_3, and all three
		// placeholders are filled even if the text uses fewer.
		string ret = Localization.instance.Get("#quest_descr_" + ((int)GetType(id)).ToString());
		ret = ret.Replace("val_1", GetValue_1(id).ToString());
		ret = ret.Replace("val_2", GetValue_2(id).ToString());
		ret = ret.Replace("val_3", GetValue_3(id).ToString());

		return ret;
	}
	
	public static List<int> AllQuestIDs()
    {
		List<int> ret = new List<int>();
		for (int i = 0; i < helper.nodesCount; ++i)
        {
			Node n = helper.GetNode(i);
			// Nodes are walked by index, and only those named quest_id add their value to the
			// list.
			if (n.name == "quest_id")
					ret.Add (Convert.ToInt32(n.val));
		}
		return ret;
	}
}
