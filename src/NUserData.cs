/*
 * Holds the player's profile as one lazily created object that other code reaches through
 * GetInstance; its first call builds a default profile and reads the save over it. The save is the
 * whole object as JSON, and loading, resetting and saving all swap every public instance field at
 * once through CopyFrom. Records in the lists are kept unique by id through their Has and Add
 * methods. The Set methods on lab items, skills, achievements, level stars and completed levels
 * change a record only after its Add call has stored it, because their lookups hand back a fresh
 * unstored record for an unknown id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

/// <summary>
/// The player's saved profile: currencies, level, research, achievements, quests and flags. One
/// instance; SaveUser writes it to a file under Application.persistentDataPath and LoadUser reads
/// that file back over the fields. Lookups of unknown ids give a blank record that is not stored.
/// </summary>
public class NUserData
{
    /// <summary>
    /// Plain records with public fields only; they are saved because options turns on
    /// IncludeFields, since System.Text.Json otherwise writes and reads properties alone.
    /// </summary>
    public class LabItemsData { public string id; public int level; }
    public class LabItemGroupData { public string group_id; public int level; public int activated_count; }
    public class QuestItemData { public int quest_id; public int progress; public bool completed; }
    public class AchievsData { public string id; public int level; public int progress; public bool showed; }
    public class SkillsData { public SkillLevel.Type type; public int count; }
    public class LevelCompleteData { public int level_number; public int count; }
    public class LevelModeStarsData { public int level_number; public Level.LevelMode mode; public int stars_count; }

    static NUserData instance;
    /// <summary>
    /// Every saved value of NUserData and its records is a field, so without IncludeFields the JSON
    /// would hold none of them.
    /// </summary>
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static bool isAmazon = false;
    public static bool defPremium = false;
    public static int minLevelsForTequila = 5;
    /// <summary>
    /// Read once, when the class is first used, as the three-letter ISO region code of the current
    /// system region.
    /// </summary>
    public static string CurrentCountry = System.Globalization.RegionInfo.CurrentRegion.ThreeLetterISORegionName;
    public static string AppIcon = "https://store.example/game/icon.png";
    public static string AndroidGameLink = "https://store.example/game";

    public int has_been_in_lab;
    public int has_been_activating_skill;
    public int has_been_using_skill;
    public int watched_start_movie;
    public float exp;
    public float crystals;
    public float stars;
    /// <summary>
    /// A new or reset profile starts at level 1, not 0.
    /// </summary>
    public int level = 1;
    public float rang;
    public bool premium;
    public int sound_on = 1;
    public int music_on = 1;
    public List<LabItemsData> lab_items = new List<LabItemsData>();
    public List<LabItemsData> active_lab_items = new List<LabItemsData>();
    public List<LabItemGroupData> lab_item_groups = new List<LabItemGroupData>();
    public List<string> unlocked_lab_items = new List<string>();
    public List<string> unlocked_lab_groups = new List<string>();
    public List<SkillsData> skill_items = new List<SkillsData>();
    public List<int> has_entered_mode = new List<int>();
    public List<int> levels_captured = new List<int>();
    public List<int> tutorial = new List<int>();
    public List<int> movie = new List<int>();
    /// <summary>
    /// The home island (0) is open from the start.
    /// </summary>
    public List<int> unlocked_islands = new List<int> { 0 };
    public List<AchievsData> achives_state = new List<AchievsData>();
    public List<LevelModeStarsData> level_modes = new List<LevelModeStarsData>();
    public List<LevelCompleteData> level_completed = new List<LevelCompleteData>();
    public List<QuestItemData> user_quests = new List<QuestItemData>();
    public List<string> free_rewards_clicked = new List<string>();

    public static NUserData GetInstance()
    {
        // Without a save file, LoadUser leaves the defaults in place, so a first run gets a new
        // player's profile.
        if (instance == null) {
            instance = new NUserData();
            instance.LoadUser();
        }
        return instance;
    }

    static string FilePath {
        get { return Path.Combine(Application.persistentDataPath, "user.json"); }
    }

    /// <summary>
    /// Replaces every field with the saved copy; without a save the fields stay as they are.
    /// </summary>
    public void LoadUser()
    {
        if (File.Exists(FilePath)) {
            // The deserializer first builds a default NUserData, so any field missing from an
            // older save keeps its initial value in the copy.
            CopyFrom(JsonSerializer.Deserialize<NUserData>(File.ReadAllText(FilePath), options));
        }
    }

    public void SaveUser()
    {
        // Does nothing when the folder already exists; it only guards the write below.
        Directory.CreateDirectory(Application.persistentDataPath);
        // Rewrites the whole file each time; only public instance fields go in, so the static
        // settings above are never saved.
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this, options));
    }

    /// <summary>
    /// Back to a new player's profile, saved.
    /// </summary>
    public void ResetUser()
    {
        // The fresh object brings the initial values, such as level 1, sound and music on and
        // island 0 open, and the save then overwrites the file with them.
        CopyFrom(new NUserData());
        SaveUser();
    }

    void CopyFrom(NUserData data)
    {
        // Static fields are not matched, and lists are taken over by reference from the source
        // rather than copied item by item.
        foreach (FieldInfo f in typeof(NUserData).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            f.SetValue(this, f.GetValue(data));
        }
    }

    public bool HasTutorial(int level) { return tutorial.Contains(level); }
    public bool HasMovie(int level) { return movie.Contains(level); }

    //lab groups
    /// <summary>
    /// A group seen for the first time is stored with level and count 0.
    /// </summary>
    public LabItemGroupData GetLabGroup(string group_id)
    {
        LabItemGroupData group = lab_item_groups.Find(g => g.group_id == group_id);
        if (group == null) {
            group = new LabItemGroupData { group_id = group_id };
            // Unlike the item, skill and achievement lookups, this one stores the new group, so
            // SetGroupLevel and SetGroupActivatedCount work on any id.
            lab_item_groups.Add(group);
        }
        return group;
    }

    public void SetGroupLevel(string group_id, int level) { GetLabGroup(group_id).level = level; }
    public void SetGroupActivatedCount(string group_id, int activated_count) { GetLabGroup(group_id).activated_count = activated_count; }

    public void UnlockLabGroup(string id)
    {
        if (!unlocked_lab_groups.Contains(id)) unlocked_lab_groups.Add(id);
    }

    public bool IsLabGroupUnlocked(string id) { return unlocked_lab_groups.Contains(id); }

    //lab items
    public bool HasLabItem(string id) { return lab_items.Exists(i => i.id == id); }
    /// <summary>
    /// Adds without checking; callers test HasLabItem first, since Find only ever returns the first
    /// record with an id.
    /// </summary>
    public void AddLabItem(string id, int level) { lab_items.Add(new LabItemsData { id = id, level = level }); }
    /// <summary>
    /// For an unknown id the blank record is not stored, so SetLabItem on it changes nothing that
    /// is kept or saved.
    /// </summary>
    public LabItemsData GetLabItem(string id) { return lab_items.Find(i => i.id == id) ?? new LabItemsData { id = id }; }
    public void SetLabItem(string id, int level) { GetLabItem(id).level = level; }

    public void UnlockLabItem(string id)
    {
        if (!unlocked_lab_items.Contains(id)) unlocked_lab_items.Add(id);
    }

    public bool IsLabItemUnlocked(string id) { return unlocked_lab_items.Contains(id); }

    //items chosen for the next battle
    public LabItemsData getActiveLabItem(string id) { return active_lab_items.Find(i => i.id == id) ?? new LabItemsData { id = id }; }

    public void addActiveLabItem(string id, int level)
    {
        // Removing first keeps one entry per id: adding "x" at level 1 and then at level 2 leaves
        // a single entry at level 2.
        removeActiveLabItem(id);
        active_lab_items.Add(new LabItemsData { id = id, level = level });
    }

    public void removeActiveLabItem(string id) { active_lab_items.RemoveAll(i => i.id == id); }

    //bonus skills
    public bool HasSkillItem(SkillLevel.Type type) { return skill_items.Exists(s => s.type == type); }
    public void AddSkillItem(SkillLevel.Type type, int count) { skill_items.Add(new SkillsData { type = type, count = count }); }
    /// <summary>
    /// Adds to the stored count only when AddSkillItem has already made the record.
    /// </summary>
    public void AddCountSkillItem(SkillLevel.Type type, int count) { GetSkillItem(type).count += count; }
    public SkillsData GetSkillItem(SkillLevel.Type type) { return skill_items.Find(s => s.type == type) ?? new SkillsData { type = type }; }

    //achievements
    public bool HasAchieve(string id) { return achives_state.Exists(a => a.id == id); }
    public void AddAchieve(string id, int progress) { achives_state.Add(new AchievsData { id = id, progress = progress }); }
    public AchievsData GetAchieve(string id) { return achives_state.Find(a => a.id == id) ?? new AchievsData { id = id }; }

    /// <summary>
    /// Sets the progress; a level above 0 is a new level reached, which is again to be shown.
    /// </summary>
    public void SetAchieve(string id, int progress = 0, int level = 0)
    {
        AchievsData achieve = GetAchieve(id);
        // Progress defaults to 0, so a call that gives only a level resets the progress too:
        // SetAchieve("a", 0, 2) sets level 2, progress 0 and showed false.
        achieve.progress = progress;
        if (level > 0) {
            achieve.level = level;
            achieve.showed = false;
        }
    }

    public void SetAchieveShowed(string id) { GetAchieve(id).showed = true; }

    //level modes
    public bool HasLevelModesData(int level_number, Level.LevelMode mode)
    {
        return level_modes.Exists(m => m.level_number == level_number && m.mode == mode);
    }

    public void AddLevelModesData(int level_number, Level.LevelMode mode)
    {
        level_modes.Add(new LevelModeStarsData { level_number = level_number, mode = mode });
    }

    /// <summary>
    /// Keeps the best star count reached in the mode.
    /// </summary>
    public void AddLevelModeStarsData(int level_number, Level.LevelMode mode, int stars)
    {
        LevelModeStarsData data = GetLevelModeStarsData(level_number, mode);
        // A worse run never lowers the score: stored 2 and new 1 stays 2. It is kept only if
        // AddLevelModesData made the record first.
        data.stars_count = Math.Max(data.stars_count, stars);
    }

    public LevelModeStarsData GetLevelModeStarsData(int level_number, Level.LevelMode mode)
    {
        return level_modes.Find(m => m.level_number == level_number && m.mode == mode)
            ?? new LevelModeStarsData { level_number = level_number, mode = mode };
    }

    //completed levels
    public bool IsLevelComplete(int level_number) { return level_completed.Exists(l => l.level_number == level_number); }
    public void AddLevelComplete(int level_number, int count) { level_completed.Add(new LevelCompleteData { level_number = level_number, count = count }); }
    /// <summary>
    /// Like the other setters, this changes a stored count only after AddLevelComplete has made the
    /// record.
    /// </summary>
    public void SetLevelComplete(int level_number, int count) { GetLevelComplete(level_number).count = count; }

    public LevelCompleteData GetLevelComplete(int level_number)
    {
        return level_completed.Find(l => l.level_number == level_number) ?? new LevelCompleteData { level_number = level_number };
    }

    //quests
    /// <summary>
    /// Starts the first quest of every chain in the quest table: each quest no other quest names
    /// as its next.
    /// </summary>
    public void InitQuests()
    {
        List<int> ids = QuestsData.AllQuestIDs();
        // Loops over a copy because ids shrinks inside the loop. With chains 1→2→3 and 4 alone, 2
        // and 3 are removed and quests 1 and 4 start.
        foreach (int id in ids.ToArray()) {
            foreach (int next in QuestsData.GetNextQuestsId(id)) ids.Remove(next);
        }
        foreach (int id in ids) {
            // New quests start with progress 0 and not completed.
            user_quests.Add(new QuestItemData { quest_id = id });
        }
    }

    /// <summary>
    /// Unlike the other lookups, gives null for a quest the player has not started.
    /// </summary>
    public QuestItemData GetQuest(int id) { return user_quests.Find(q => q.quest_id == id); }

    //free rewards
    public void AddFreeRewardClicked(string reward_name)
    {
        // Each reward name is stored once, however often it is clicked.
        if (!free_rewards_clicked.Contains(reward_name)) free_rewards_clicked.Add(reward_name);
    }

    public bool HasClickedFreeReward(string reward_name) { return free_rewards_clicked.Contains(reward_name); }
}
