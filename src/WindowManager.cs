using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WindowManager : UnityEngine.MonoBehaviour
{
    public static WindowManager instance;
    public List<BaseWindowScript> windowsQueue;                    // element type unknown; only .Count is used
    public static BaseWindowScript GetWindow(string name) { return default; }
    public static void ShowWindow(string name, bool flag = true) { }  // called with 1 and 2 arguments; meaning of flag unknown
    public static void CloseAllWindows() { }
}
