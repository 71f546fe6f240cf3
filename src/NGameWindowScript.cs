using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NGameWindowScript : BaseWindowScript
{
    public string level_name;
    public int level_number;
    public Level level;
    public Level.LevelMode mode;
}
