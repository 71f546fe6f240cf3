using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's pause flag: the pause window sets it while shown and clears it when closed; towers,
/// squads, bullets and effects stand still while it is set. The component, on the level UI, stops
/// the level timer for the pause and resumes it after, so a pause is not counted.
/// </summary>
public class PauseBS : MonoBehaviour
{
    public static bool Pause;
    private bool _paused;

    void Update()
    {
        if (Pause == _paused) return;
        _paused = Pause;
        if (Pause)
            LevelTimer.Stop();
        else
            LevelTimer.Resume();
    }
}
