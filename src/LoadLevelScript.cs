using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marks the level scene as loaded: isReady is set when its object starts and cleared when the
/// scene goes.
/// </summary>
public class LoadLevelScript : MonoBehaviour
{
    public static bool isReady;

    void Start()
    {
        isReady = true;
    }

    void OnDestroy()
    {
        isReady = false;
    }
}
