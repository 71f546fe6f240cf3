using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shown when the player reaches a new level.
/// </summary>
public class LevelUpWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }
}
