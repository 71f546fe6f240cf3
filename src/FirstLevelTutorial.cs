using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The first level's lesson: the first squad may only go to second_dome; once a drag is released
/// on it, every move is free.
/// </summary>
public class FirstLevelTutorial : MonoBehaviour
{
    public GameObject second_dome;
    private static FirstLevelTutorial _instance;
    private bool _done;

    void Start()
    {
        _instance = this;
    }

    /// <summary>Told of each drag release and the tower it was released on (null for none).</summary>
    public static void MouseUpCheck(GameObject target)
    {
        if (_instance != null && target != null && target == _instance.second_dome)
            _instance._done = true;
    }

    /// <summary>Whether a squad may be sent: always outside the lesson.</summary>
    public static bool RightSecondDome()
    {
        return _instance == null || _instance._done;
    }
}
