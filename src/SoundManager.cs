using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds by name. Looping sounds are music and obey the music setting, the rest
/// obey the sound setting. There is no audio device here, so a sound that would play is logged.
/// </summary>
public class SoundManager
{
    public const string BOSS_ATTACK = "boss_attack";
    public const string THORNS = "thorns";
    public const string PRESS_BUTTON = "press_button";
    public const string ITEM_PURCHASE = "item_purchase";
    public const string PASS_TOWER = "pass_tower";
    public const string CAPTURE_TOWER = "capture_tower";
    public const string NATURE_BIRDS = "nature_birds";
    public const string MAP_SLIDE = "map_slide";
    /// <summary>
    /// Prefix of the squad voices: GO + "_" + squad type + "_voice", e.g. "go_air_voice".
    /// </summary>
    public const string GO = "go";
    public const string FIGHT = "fight";
    public const string CANNON_SHOT = "cannon_shot";
    public static float click_distance = 10;
    public static float click_sound = 1;
    public static float music_volume = 0.5f;

    /// <summary>
    /// Plays the named sound at the given distance and volume; source is the object it comes from
    /// (null: none).
    /// </summary>
    public static void Play(string name, float distance = 0, bool loop = false, float volume = 1, object source = null)
    {
        if (!(loop ? UserDataStorage.GetMusic() : UserDataStorage.GetSound()))
        {
            return;
        }
        Debug.Log("Sound " + name + (loop ? " (loop)" : "") + " volume " + volume + " distance " + distance);
    }
}
