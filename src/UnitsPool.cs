using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UnitsPool
{
    public static UnitBS GetUnit(SquadData.SquadType type, UnityEngine.Vector3 pos, UnityEngine.Quaternion rot, UnityEngine.GameObject squad) { return default; }
}
