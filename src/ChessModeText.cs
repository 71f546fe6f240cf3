using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chess turn label: the seconds left of the side whose turn it is, in that side's colour, or
/// the wait text while a squad is on its way.
/// </summary>
public class ChessModeText : MonoBehaviour
{
    public Color player_color = Color.green;
    public Color enemy_color = Color.red;
    public string wait_text = "...";
    private static UILabel _label;
    private static ChessModeText _instance;

    void Start()
    {
        _instance = this;
        _label = gameObject.GetComponent<UILabel>();
    }

    /// <summary>Time left is shown in whole seconds, never below zero.</summary>
    public static void ShowTime(SquadData.OwnerType owner, float time)
    {
        Show(owner, "" + Mathf.Max(0, Mathf.FloorToInt(time)));
    }

    public static void ShowWait(SquadData.OwnerType owner)
    {
        Show(owner, _instance.wait_text);
    }

    static void Show(SquadData.OwnerType owner, string text)
    {
        _label.color = owner == SquadData.OwnerType.PLAYER ? _instance.player_color : _instance.enemy_color;
        _label.text = text;
    }
}
