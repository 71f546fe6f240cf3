using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillLevel
{
    public enum Type { BOOST_PRODUCTION, BOOST_UNIT, TOWER_GOD_MODE }
    public float factor;
    public static void Init() { }
    public static void AddGameObjectToSkill(UnityEngine.GameObject obj, Type type) { }
    public static void UseSkill(Type type, SquadData.OwnerType owner) { }
    public static bool ActiveSkill(Type type, SquadData.OwnerType owner) { return default; }
    public static SkillLevel GetSkill(Type type, SquadData.OwnerType owner) { return default; }  // return type unnamed in src; only .factor (float) is read
}
