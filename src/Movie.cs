using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Movie : UnityEngine.MonoBehaviour
{
    public bool IsShown;
    public bool started;
    public static Movie GetMovie(string name) { return default; }
    public static void DestroyMovie(string name) { }
    public static void StartMovie(string name) { }
    public virtual void StartMovie() { }
    public void Init() { }
    public void EndPlay() { }
}
