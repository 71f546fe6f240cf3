using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LockedIslandScript : UnityEngine.MonoBehaviour
{
    public int island_id;
    public bool locked;
    public static int CompareIslands(LockedIslandScript a, LockedIslandScript b) { return default; }
    public void Open() { }
    public void Close() { }
    public void OpenWithAnimation() { }
}
