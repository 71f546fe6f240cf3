using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NUserData
{
    public class LabItemsData { public string id; public int level; }
    public class LabItemGroupData { public string group_id; public int level; public int activated_count; }
    public class QuestItemData { public int quest_id; public int progress; public bool completed; }
    public class AchievsData { public string id; public int level; public int progress; public bool showed; }
    public class SkillsData { public int count; }
    public class LevelCompleteData { public int level_number; public int count; }
    public class LevelModeStarsData { public int stars_count; }   // NAME INVENTED: src never names this type

    public static NUserData GetInstance() { return default; }
    public static bool isAmazon;
    public static bool defPremium;
    public static int minLevelsForTequila;
    public static string CurrentCountry;
    public static string AppIcon;
    public static string AndroidGameLink;

    public int has_been_in_lab;
    public int has_been_activating_skill;
    public int has_been_using_skill;
    public int watched_start_movie;
    public List<LabItemsData> lab_items;
    public List<int> has_entered_mode;
    public List<int> levels_captured;
    public float exp;
    public float crystals;
    public float stars;
    public int level;
    public float rang;
    public bool premium;
    public List<LabItemGroupData> lab_item_groups;
    public List<string> unlocked_lab_items;
    public List<int> tutorial;
    public List<int> movie;
    public List<AchievsData> achives_state;
    public List<LevelModeStarsData> level_modes;
    public List<LevelCompleteData> level_completed;
    public List<LabItemsData> active_lab_items;
    public List<SkillsData> skill_items;
    public List<int> unlocked_islands;
    public List<QuestItemData> user_quests;
    public int sound_on;
    public int music_on;

    public bool HasTutorial(int level) { return default; }
    public void LoadUser() { }
    public void SaveUser() { }
    public void ResetUser() { }
    public LabItemGroupData GetLabGroup(string group_id) { return default; }
    public void SetGroupLevel(string group_id, int level) { }
    public void SetGroupActivatedCount(string group_id, int activated_count) { }
    public bool HasLabItem(string id) { return default; }
    public void AddLabItem(string id, int level) { }
    public LabItemsData GetLabItem(string id) { return default; }
    public void SetLabItem(string id, int level) { }
    public void UnlockLabItem(string id) { }
    public bool IsLabItemUnlocked(string id) { return default; }
    public void UnlockLabGroup(string id) { }
    public bool IsLabGroupUnlocked(string id) { return default; }
    public bool HasSkillItem(SkillLevel.Type type) { return default; }
    public void AddSkillItem(SkillLevel.Type type, int count) { }
    public void AddCountSkillItem(SkillLevel.Type type, int count) { }
    public SkillsData GetSkillItem(SkillLevel.Type type) { return default; }
    public bool HasMovie(int level) { return default; }
    public bool HasAchieve(string id) { return default; }
    public void AddAchieve(string id, int progress) { }
    public AchievsData GetAchieve(string id) { return default; }
    public void SetAchieve(string id, int progress = 0, int level = 0) { }  // called with 2 and 3 arguments
    public void SetAchieveShowed(string id) { }
    public bool HasLevelModesData(int level_number, Level.LevelMode mode) { return default; }
    public void AddLevelModesData(int level_number, Level.LevelMode mode) { }
    public void AddLevelModeStarsData(int level_number, Level.LevelMode mode, int stars) { }
    public LevelModeStarsData GetLevelModeStarsData(int level_number, Level.LevelMode mode) { return default; }
    public bool IsLevelComplete(int level_number) { return default; }
    public void AddLevelComplete(int level_number, int count) { }
    public void SetLevelComplete(int level_number, int count) { }
    public LevelCompleteData GetLevelComplete(int level_number) { return default; }
    public LabItemsData getActiveLabItem(string id) { return default; }
    public void addActiveLabItem(string id, int level) { }
    public void removeActiveLabItem(string id) { }
    public void InitQuests() { }
    public QuestItemData GetQuest(int id) { return default; }
    public void AddFreeRewardClicked(string reward_name) { }
    public bool HasClickedFreeReward(string reward_name) { return default; }
}
