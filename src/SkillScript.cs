using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A skill button (SkillLevel.AddGameObjectToSkill): its "CountLabel" shows how many of the skill
/// are stored, its "CoolDown" how much of the running skill is left.
/// </summary>
public class SkillScript : MonoBehaviour
{
    public SkillLevel.Type type;
    private UILabel _count;
    private CoolDownScript _cool_down;

    void Start()
    {
        _count = transform.FindChild("CountLabel").gameObject.GetComponent<UILabel>();
        _cool_down = transform.FindChild("CoolDown").gameObject.GetComponent<CoolDownScript>();
    }

    void Update()
    {
        _count.text = "" + UserDataStorage.GetSkillCount(type);
        SkillLevel skill = SkillLevel.GetSkill(type, SquadData.OwnerType.PLAYER);
        bool running = skill.TimeLeft > 0;
        if (running != _cool_down.gameObject.active) {
            if (running) _cool_down.Show(); else _cool_down.Hide();
        }
        if (running)
            _cool_down.Value = skill.TimeLeft / skill.time;
    }
}
