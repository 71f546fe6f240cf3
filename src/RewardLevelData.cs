using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RewardLevelData
{
    public static int GetLevelCrystalCount(int level, Level.LevelMode mode) { return default; }
}
