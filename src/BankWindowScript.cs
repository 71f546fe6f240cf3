using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The bank: currency packs for sale (nothing is sold here, no store answers).
/// </summary>
public class BankWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }
}
