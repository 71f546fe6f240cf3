/*
 * Supplies per-level star thresholds for each game mode, keeping one time-reward XML table per
 * mode plus a table of mode unlock offsets. Init fills all tables once and GetNode calls it on
 * demand, but GetLockLevelForMode reads the lock table directly, so Init must run before it. Star
 * scoring compares the player's time with the level's time_1 and time_3 values. A level whose two
 * times are both zero earns its stored star count; otherwise colonization earns 3 and other modes
 * earn fewer stars the slower the player is.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class LevelData
{
	private static Dictionary<Level.LevelMode, XMLHelper> helpers = new Dictionary<Level.LevelMode, XMLHelper>();
	private static XMLHelper lockModesHelper;
	
	private static bool inited = false;

	public static void Init()
	{
		if (!inited)
		{
			// GetNode indexes this dictionary directly, so a mode left out of this list throws
			// KeyNotFoundException there.
			helpers[Level.LevelMode.DEFAULT] = new XMLHelper("XML/time_rewards/default");
			helpers[Level.LevelMode.ATTACK] = new XMLHelper("XML/time_rewards/attack");
			helpers[Level.LevelMode.ABLEPSIA] = new XMLHelper("XML/time_rewards/blindness");
			helpers[Level.LevelMode.BOBBY_FISHER_MODE] = new XMLHelper("XML/time_rewards/bobby_fisher");
			helpers[Level.LevelMode.CHESS] = new XMLHelper("XML/time_rewards/chess");			
			helpers[Level.LevelMode.PAZZLE] = new XMLHelper("XML/time_rewards/pazzle");
			helpers[Level.LevelMode.COLONIZATION] = new XMLHelper("XML/time_rewards/colonization");
			helpers[Level.LevelMode.DEFENCE] = new XMLHelper("XML/time_rewards/defence");
			helpers[Level.LevelMode.HELL] = new XMLHelper("XML/time_rewards/hell");
			helpers[Level.LevelMode.KILL_THE_BOSS] = new XMLHelper("XML/time_rewards/kill_boss");
			helpers[Level.LevelMode.KING_OF_THE_HILL] = new XMLHelper("XML/time_rewards/king");
			helpers[Level.LevelMode.NEED_FOR_SPEED] = new XMLHelper("XML/time_rewards/nfs");
			helpers[Level.LevelMode.NOT_ONE_STEP_BACK] = new XMLHelper("XML/time_rewards/not_a_step_back");
			helpers[Level.LevelMode.ON_EQUAL] = new XMLHelper("XML/time_rewards/on_equal");

			lockModesHelper = new XMLHelper("XML/locked_modes"); 
			
			inited = true;
		}
	}

	public static int GetLockLevelForMode(int level, Level.LevelMode mode)
	{
		int int_mode = (int)mode;
		Node modeNode = lockModesHelper.FindItemWithValues("mode", "mode_" + int_mode);
		int lock_level_add = Convert.ToInt32(modeNode.GetValue("level_lock_plus"));
		// The mode's offset is added to the level's real sequence number and capped at the level
		// count, then mapped back to a display number. Example: real number 8, offset 3 and 10
		// levels give real 10. If no level has that real number, the input level is returned.
		int lock_level_num = Math.Min(LocationMapManager.GetLevel(level).number_real + lock_level_add, LocationMapManager.LevelsCount);
		Level lockLevel = LocationMapManager.GetLevelByRealNum(lock_level_num);
		int lock_level = lockLevel != null ? lockLevel.number : level;

		return lock_level;
	}

	private static Node GetNode(Level.LevelMode mode, int num)
	{
		if (!inited) Init();
		
		// Only a null entry is caught here; a mode absent from the dictionary throws at the
		// indexer.
		if (helpers[mode] == null) return null;
		
		return helpers[mode].FindItemWithValues("level", Convert.ToString(num));
	}

	public static int GetStarsByLevelMode(int level_num, Level.LevelMode mode, float user_fact_time, float user_time)
	{		
		Node item = GetNode(mode, level_num);
		if (item == null) return 0;
		
		float minTime = 0;
		float maxTime = 0;
		
		int maxStars = Convert.ToInt32(item.GetValue("stars"));
		
		// Min and Max order the two thresholds, so the table may list time_1 and time_3 either way
		// round.
		minTime = Math.Min((float)Convert.ToDouble(item.GetValue("time_1")), (float)Convert.ToDouble(item.GetValue("time_3")));
		maxTime = Math.Max((float)Convert.ToDouble(item.GetValue("time_1")), (float)Convert.ToDouble(item.GetValue("time_3")));
		
		// This check runs before the mode test, so a zero-time level grants its stored count even
		// in colonization.
		if (HasDefaultStars(level_num, mode)) return maxStars;
		
		if (mode != Level.LevelMode.COLONIZATION)
		{		
			// Example with 3 stars and times 60 and 90: 55 gives 3, 75 gives 2, 120 gives 1. With
			// 2 stars, anything above 60 gives 1. Star counts above 3 fall through to 0.
			switch(maxStars)
			{
			case 0: 
			case 1: 
				return maxStars;
				
			case 2: 
				if (user_time <= minTime) 
				{
					return 2;
				}
				else if (user_time > minTime) 
				{
					return 1;
				}
				break;
				
			case 3:
				if (user_time <= minTime) 
				{
					return 3;
				}
				else if (user_time > minTime && user_time <= maxTime) 
				{
					return 2;
				}
				else if (user_time > maxTime) 
				{
					return 1;
				}
				break;
			}
		}
		else
		{
			return 3;
		}
		
		return 0;
	}
	
	public static float GetTimeByLevelMode(int level_num, Level.LevelMode mode)
	{
		Node item = GetNode(mode, level_num);
		if (item == null) return 0;
		
		// time_1 is returned as stored, without the ordering that GetStarsByLevelMode applies.
		float minTime = (float)Convert.ToDouble(item.GetValue("time_1"));
		return minTime;
	}
	
	public static float GetMaxTimeByLevelMode(int level_num, Level.LevelMode mode)
	{
		Node item = GetNode(mode, level_num);
		if (item == null) return 0;
		
		float maxTime = (float)Convert.ToDouble(item.GetValue("time_3"));
		return maxTime;
	}
	
	public static bool HasDefaultStars(int level_num, Level.LevelMode mode)
	{
		Node item = GetNode(mode, level_num);
		if (item == null) return false;
		
		float minTime = (float)Convert.ToDouble(item.GetValue("time_1"));
		float maxTime = (float)Convert.ToDouble(item.GetValue("time_3"));
		
		return (minTime == 0 && maxTime == 0);
	}
	
	public static int MaxStarCountForLevelMode(int level_num, Level.LevelMode mode)
	{
		Node item = GetNode(mode, level_num);
		if (item == null) return 0;
		
		int maxStars = Convert.ToInt32(item.GetValue("stars"));
		return maxStars;
	}
	
	/// <summary>
	/// Adds up the stored star caps across the given modes; a mode with no row for the level adds
	/// 0.
	/// </summary>
	public static int MaxStarSumForLevel(int level_num, Level.LevelMode[] modes)
	{
		int ret = 0;
		foreach (Level.LevelMode m in modes)
		{
			ret += MaxStarCountForLevelMode(level_num, m);
		}
		
		return ret;
	}
	
	public static int GetColonizationStartTimeByLevel(int level_num)
	{
		Node item = GetNode(Level.LevelMode.COLONIZATION, level_num);
		if (item == null) return 0;
		
		string start_time = item.GetValue("time_start");
		return Convert.ToInt32(start_time);
	}
	
	public static int GetColonAddTimeByLevel(int level_num)
	{
		Node item = GetNode(Level.LevelMode.COLONIZATION, level_num);
		if (item == null) return 0;
		
		string add_time = item.GetValue("time_add");
		return Convert.ToInt32(add_time);
	}
}
