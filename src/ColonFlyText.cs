/*
 * The static Show drives the one label that Start registers and hides, so Start must run before
 * Show. Each call puts the label back at its starting place and tweens it upward, and the tween's
 * completion hides it again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The colonization bonus text: shown where it stands, it flies up by fly_height over fly_time and
/// disappears.
/// </summary>
public class ColonFlyText : MonoBehaviour
{
    public float fly_height = 100f;
    public float fly_time = 2f;
    private static ColonFlyText _instance;
    /// <summary>
    /// This is taken once in Start, so each Show starts from the same spot rather than from where
    /// the last flight left it.
    /// </summary>
    private Vector3 _start_position;

    void Start()
    {
        _instance = this;
        _start_position = transform.localPosition;
        gameObject.active = false;
    }

    public static void Show(string text)
    {
        _instance.GetComponent<UILabel>().text = text;
        _instance.gameObject.active = true;
        _instance.transform.localPosition = _instance._start_position;
        // With the defaults, a label starting at (0,0,0) rises to (0,100,0) over 2 seconds.
        HOTween.To(_instance.transform, _instance.fly_time, new TweenParms()
            .Prop("localPosition", _instance._start_position + new Vector3(0, _instance.fly_height, 0))
            .OnComplete(_instance.Hide));
    }

    void Hide()
    {
        gameObject.active = false;
    }
}
