using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SquadTooltippBS : UnityEngine.MonoBehaviour
{
    public UILabel _txt;
    public static void HideAllTooltips() { }
    public void UpdateData() { }
}
