using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoundManager
{
    public const string BOSS_ATTACK = "";
    public const string THORNS = "";
    public const string PRESS_BUTTON = "";
    public const string ITEM_PURCHASE = "";
    public const string PASS_TOWER = "";
    public const string CAPTURE_TOWER = "";
    public const string NATURE_BIRDS = "";
    public const string MAP_SLIDE = "";
    public const string GO = "";
    public const string FIGHT = "";
    public const string CANNON_SHOT = "";
    public static float click_distance;
    public static float click_sound;
    public static float music_volume;
    // 2nd arg: only int literals / click_distance are passed (int or float); 5th arg: only null is passed (type unknown);
    // the 4th parameter must be called 'volume' (named argument in DomeBehaviourScript).
    public static void Play(string name, float distance = 0, bool loop = false, float volume = 1, object source = null) { }
}
