using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tells the player there is not enough money for a purchase.
/// </summary>
public class NoMoneyWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }
}
