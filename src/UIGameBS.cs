using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The in-level UI root ("UI"). AddUI adds it once a level, hidden, and opens the level's record;
/// ShowUI fades it in. The battle begins (ui_ready, level timer started) at the first ShowUI, or,
/// where the UI holds the pre-level lab, when the lab is applied or skipped (StartBattle).
/// </summary>
public class UIGameBS : MonoBehaviour
{
    public static UIGameBS Instance;
    public static bool added;
    public bool ui_ready;
    /// <summary>The widgets FadeFast hid, which ShowUI fades in again.</summary>
    private List<UIWidget> _hidden = new List<UIWidget>();

    /// <summary>
    /// Takes the scene's "UI" (else the "UI" prefab) under parent, hides it and keeps the UI
    /// camera off until the towers are ready (CameraOn).
    /// </summary>
    public static void AddUI(Transform parent)
    {
        GameObject ui = GameObject.Find("UI");
        if (ui == null) {
            ui = Instantiate(Resources.Load("UI")) as GameObject;
            ui.name = "UI";
        }
        ui.transform.parent = parent;
        Instance = ui.AddComponent<UIGameBS>();
        added = true;
        CurrentLevelData.Begin(LevelInitiator.instance.level_number);
        Instance.FadeFast();
        Camera cam = Util.GetCamByName("Camera");
        if (cam != null)
            cam.enabled = false;
    }

    void OnDestroy()
    {
        added = false;
        Instance = null;
    }

    /// <summary>Fades the UI in over time seconds; the first call begins the battle unless a lab waits.</summary>
    public void ShowUI(float time)
    {
        foreach (UIWidget w in _hidden)
            HOTween.To(w, time, new TweenParms().Prop("alpha", 1f));
        _hidden.Clear();
        if (gameObject.GetComponentsInChildren<LevelLabItemInfo>().Length == 0)
            StartBattle();
    }

    /// <summary>The battle begins once: the level timer starts.</summary>
    public void StartBattle()
    {
        if (ui_ready) return;
        ui_ready = true;
        LevelTimer.StartTime();
    }

    /// <summary>Hides the UI at once, so that the next ShowUI fades it in from nothing.</summary>
    public void FadeFast()
    {
        foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>()) {
            w.alpha = 0f;
            _hidden.Add(w);
        }
    }

    /// <summary>Turns the UI camera on (towers call it when they initialise).</summary>
    public void CameraOn()
    {
        Camera cam = Util.GetCamByName("Camera");
        if (cam != null)
            cam.enabled = true;
    }
}
