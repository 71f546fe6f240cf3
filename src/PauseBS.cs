using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's pause flag: the pause window sets it while shown and clears it when closed; towers,
/// squads, bullets and effects stand still while it is set.
/// </summary>
public class PauseBS : UnityEngine.MonoBehaviour
{
    public static bool Pause;
}
