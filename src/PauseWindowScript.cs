using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pause window: the level is paused while it is open.
/// </summary>
public class PauseWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }

    public override void Show()
    {
        PauseBS.Pause = true;
        base.Show();
    }

    public override void Hide()
    {
        PauseBS.Pause = false;
        base.Hide();
    }
}
