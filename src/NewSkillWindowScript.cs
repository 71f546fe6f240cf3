/*
 * Pop-up announcing a newly available skill. ShowNewSkillWindow writes the skill's title into the
 * window's label and then shows the window, and Start wires the close button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// "New skill available!" pop-up naming the skill in "titleTF".
/// </summary>
public class NewSkillWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }

    public static void ShowNewSkillWindow(string skill_id)
    {
        BaseWindowScript window = WindowManager.GetWindow("NewSkillWindow");
        // The title is written before the window is shown, so it opens already naming this skill.
        Util.GetChildByName(window.transform, "titleTF").GetComponent<UILabel>().text = LabData.GetSkillTitle(skill_id);
        WindowManager.ShowWindow("NewSkillWindow", true);
    }
}
