using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChessModeText : UnityEngine.MonoBehaviour
{
    public static void ShowTime(SquadData.OwnerType owner, float time) { }
    public static void ShowWait(SquadData.OwnerType owner) { }
}
