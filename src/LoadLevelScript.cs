using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marks the level scene as loaded: isReady is set when its object starts and cleared when the
/// scene goes; the loading panel may then show.
/// </summary>
public class LoadLevelScript : MonoBehaviour
{
    public static bool isReady;

    void Start()
    {
        isReady = true;
        LoadingLevelPanelScript.isReady = true;
    }

    void OnDestroy()
    {
        isReady = false;
    }
}
