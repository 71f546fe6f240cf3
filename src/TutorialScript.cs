using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The in-level tutorial on the object "Tutorial": its children are the steps, shown one at a time,
/// and a tap shows the next. While a step shows, towers stand still (allow) and breed only once the
/// last step is done (Complete), which is saved for the level. A level without it is complete.
/// </summary>
public class TutorialScript : MonoBehaviour
{
    public static bool Complete = true;
    public static bool allow = true;
    /// <summary>Set when LevelInitiator removes the tutorial: it does not start.</summary>
    public static bool not_show;
    private static TutorialScript _instance;
    private int _step = -1;

    void Start()
    {
        if (not_show) return;
        _instance = this;
        Complete = false;
        foreach (Transform step in transform)
            step.gameObject.active = false;
        ShowNextTutorStep();
    }

    /// <summary>A tutorial that goes (removed, or its level left) holds nothing back.</summary>
    void OnDestroy()
    {
        if (_instance == this) _instance = null;
        not_show = false;
        Complete = true;
        allow = true;
    }

    void Update()
    {
        if (IsShown() && Input.GetMouseButtonUp(0))
            ShowNextTutorStep();
    }

    /// <summary>Hides the step shown and shows the next; after the last the tutorial is complete.</summary>
    public static void ShowNextTutorStep()
    {
        if (_instance == null) {
            Complete = true;
            return;
        }
        Transform tf = _instance.transform;
        if (_instance._step >= 0 && _instance._step < tf.childCount)
            tf.GetChild(_instance._step).gameObject.active = false;
        _instance._step++;
        allow = _instance._step >= tf.childCount;
        if (!allow) {
            tf.GetChild(_instance._step).gameObject.active = true;
        } else {
            Complete = true;
            UserDataStorage.AddTutorialComplete(LevelInitiator.instance.level_number);
        }
    }

    public static bool IsShown()
    {
        return _instance != null && !allow;
    }
}
