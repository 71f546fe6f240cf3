using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The record of the level being played: its numbers, how it ended and the player's counts. A new
/// record is opened at each level start (Begin); HandleGameOver closes it once.
/// </summary>
public class CurrentLevelData
{
    public static CurrentLevelData current;
    public int level_number;
    public int real_level_number;
    public bool victory;
    public int enemy_killed_by_boss;

    public int lost_units;
    public int towers_lost;
    /// <summary>Counted by the squad type of the units or towers, and added to the quests of that type when the level ends.</summary>
    public Dictionary<SquadData.SquadType, int> killed_units = new Dictionary<SquadData.SquadType, int>();
    public Dictionary<SquadData.SquadType, int> produced_units = new Dictionary<SquadData.SquadType, int>();
    public Dictionary<SquadData.SquadType, int> towers_captured = new Dictionary<SquadData.SquadType, int>();
    /// <summary>How often the player took each tower back from the enemy.</summary>
    public Dictionary<DomeBehaviourScript, int> towers_recaptured = new Dictionary<DomeBehaviourScript, int>();
    bool _ended;

    /// <summary>
    /// Opens the record of a level that starts; the real number is the map's (0 when the map was
    /// never loaded).
    /// </summary>
    public static void Begin(int level_number)
    {
        current = new CurrentLevelData();
        current.level_number = level_number;
        current.real_level_number = Level.GetRealNumber(level_number);
    }

    /// <summary>
    /// Ends the level once, whoever calls first: squads of a won level play their victory
    /// animation, a win records the level captured and completed with its stars for the mode and
    /// time, and the game-over window opens.
    /// </summary>
    public static void HandleGameOver(bool win)
    {
        if (Ended()) return;
        current._ended = true;
        current.victory = win;
        LevelTimer.Stop();

        int level = current.level_number;
        if (win) {
            int stars = LevelData.GetStarsByLevelMode(level, UserDataStorage.mode, LevelTimer.GetFactTime(), LevelTimer.GetLevelTime());
            if (!UserDataStorage.IsLevelCaptured(level)) {
                List<int> captured = new List<int>(UserDataStorage.LevelsCaptured);
                captured.Add(level);
                UserDataStorage.LevelsCaptured = captured;
            }
            UserDataStorage.AddLevelCompleted(level);
            UserDataStorage.AddLevelModeFinished(level, UserDataStorage.mode, stars);
            UserDataStorage.AddQuestProgress(QuestsData.QUEST_TYPE.COMPLETE_MODES, 1, (int)UserDataStorage.mode);
        }
        AddQuests(QuestsData.QUEST_TYPE.KILL_UNITS, current.killed_units);
        AddQuests(QuestsData.QUEST_TYPE.PRODUCE_UNITS, current.produced_units);
        AddQuests(QuestsData.QUEST_TYPE.CAPTURE_TOWERS, current.towers_captured);

        if (win)
            LevelUIManager.ShowGameOverWinner();
        else
            LevelUIManager.ShowGameOverLooser();
    }

    static void AddQuests(QuestsData.QUEST_TYPE type, Dictionary<SquadData.SquadType, int> counts)
    {
        foreach (KeyValuePair<SquadData.SquadType, int> kv in counts)
            UserDataStorage.AddQuestProgress(type, kv.Value, (int)kv.Key);
    }

    public static bool Ended()
    {
        return current != null && current._ended;
    }

    static void Add(Dictionary<SquadData.SquadType, int> counts, SquadData.SquadType type, int count)
    {
        int n;
        counts.TryGetValue(type, out n);
        counts[type] = n + count;
    }

    public static void AddLostUnits(int count) { current.lost_units += count; }
    public static void AddKilledUnits(int count, SquadData.SquadType type) { Add(current.killed_units, type, count); }
    public static void AddProducedUnits(int count, SquadData.SquadType type) { Add(current.produced_units, type, count); }
    public static void AddTowesCaptured(int count, SquadData.SquadType type) { Add(current.towers_captured, type, count); }
    public static void AddTowesLost(int count) { current.towers_lost += count; }
    public static void SetTowerRecaptured(DomeBehaviourScript dome, int count) { current.towers_recaptured[dome] = count; }
}
