using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The tutorial hand: it shows after a wrong move and hides when a player squad meets its target.
/// Levels without it ignore both calls.
/// </summary>
public class HandHelper : MonoBehaviour
{
    private static HandHelper _instance;

    void Start()
    {
        _instance = this;
        gameObject.active = false;
    }

    public static void WrongTurn()
    {
        if (_instance != null) _instance.gameObject.active = true;
    }

    public static void RightTurn()
    {
        if (_instance != null) _instance.gameObject.active = false;
    }
}
