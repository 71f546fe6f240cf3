using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIGameBS : UnityEngine.MonoBehaviour
{
    public static UIGameBS Instance;
    public static bool added;
    public bool ui_ready;
    public static void AddUI(UnityEngine.Transform parent) { }
    public void ShowUI(float time) { }
    public void FadeFast() { }
    public void CameraOn() { }
}
