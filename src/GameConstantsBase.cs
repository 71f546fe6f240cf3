using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameConstantsBase
{
    public int dailyBonus;
    public float GetCoef(string id) { return default; }
}
