using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Crystals a level pays in a mode: its most stars in that mode times the constant
/// crystal_for_level_mult, e.g. 3 stars at 5 give 15.
/// </summary>
public class RewardLevelData
{
    public static int GetLevelCrystalCount(int level, Level.LevelMode mode)
    {
        return (int)(LevelData.MaxStarCountForLevelMode(level, mode) * ConstantsData.CrystalRewardMult);
    }
}
