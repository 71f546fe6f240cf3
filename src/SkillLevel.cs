using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The in-level skills, one set per side. Using one makes it active for its time, counted in level
/// time so a pause does not use it up; the player spends a skill from the stored ones.
/// </summary>
public class SkillLevel
{
    public enum Type { BOOST_PRODUCTION, BOOST_UNIT, TOWER_GOD_MODE }
    public Type type;
    /// <summary>Production is divided by it (then slowed by 1.5), attack and defence multiplied; god mode does not read it.</summary>
    public float factor;
    /// <summary>Seconds of level time the skill lasts.</summary>
    public float time = 10f;
    float _end_time = -1f;

    static Dictionary<SquadData.OwnerType, Dictionary<Type, SkillLevel>> _skills;

    /// <summary>Fresh skills for every side, none active, and no buttons linked.</summary>
    public static void Init()
    {
        _skills = new Dictionary<SquadData.OwnerType, Dictionary<Type, SkillLevel>>();
        foreach (SquadData.OwnerType owner in Enum.GetValues(typeof(SquadData.OwnerType))) {
            _skills[owner] = new Dictionary<Type, SkillLevel>();
            _skills[owner][Type.BOOST_PRODUCTION] = new SkillLevel(Type.BOOST_PRODUCTION, 3f);
            _skills[owner][Type.BOOST_UNIT] = new SkillLevel(Type.BOOST_UNIT, 1.5f);
            _skills[owner][Type.TOWER_GOD_MODE] = new SkillLevel(Type.TOWER_GOD_MODE, 1f);
        }
    }

    SkillLevel(Type type_, float factor_)
    {
        type = type_;
        factor = factor_;
    }

    /// <summary>Makes obj the button of the player's skill: it shows the stored count and the time left.</summary>
    public static void AddGameObjectToSkill(GameObject obj, Type type)
    {
        SkillScript s = obj.GetComponent<SkillScript>();
        if (s == null)
            s = obj.AddComponent<SkillScript>();
        s.type = type;
    }

    /// <summary>
    /// Starts the skill unless it runs already; the player must have one stored and spends it.
    /// </summary>
    public static void UseSkill(Type type, SquadData.OwnerType owner)
    {
        if (ActiveSkill(type, owner)) return;
        if (owner == SquadData.OwnerType.PLAYER) {
            if (UserDataStorage.GetSkillCount(type) <= 0) return;
            UserDataStorage.UseSkill(type);
        }
        SkillLevel skill = GetSkill(type, owner);
        skill._end_time = LevelTimer.GetFactTime() + skill.time;
    }

    public static bool ActiveSkill(Type type, SquadData.OwnerType owner)
    {
        return GetSkill(type, owner).TimeLeft > 0;
    }

    public static SkillLevel GetSkill(Type type, SquadData.OwnerType owner)
    {
        if (_skills == null) Init();
        return _skills[owner][type];
    }

    /// <summary>Seconds of level time the skill still runs (0 or less when it does not).</summary>
    public float TimeLeft
    {
        get { return _end_time - LevelTimer.GetFactTime(); }
    }
}
