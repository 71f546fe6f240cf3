using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NewSkillWindowScript : BaseWindowScript
{
    public static void ShowNewSkillWindow(string skill_id) { }
}
