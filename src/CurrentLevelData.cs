using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CurrentLevelData
{
    public static CurrentLevelData current;
    public int level_number;
    public int real_level_number;
    public bool victory;
    public int enemy_killed_by_boss;
    public static void HandleGameOver(bool win) { }
    public static bool Ended() { return default; }
    public static void AddLostUnits(int count) { }
    public static void AddKilledUnits(int count, SquadData.SquadType type) { }
    public static void AddProducedUnits(int count, SquadData.SquadType type) { }
    public static void AddTowesCaptured(int count, SquadData.SquadType type) { }
    public static void AddTowesLost(int count) { }
    public static void SetTowerRecaptured(DomeBehaviourScript dome, int count) { }
}
