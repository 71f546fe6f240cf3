using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TextAppearanceScript : UnityEngine.MonoBehaviour
{
    public delegate void OnCompleteDelegate();
    public static void ScaleTextEffect(UnityEngine.GameObject obj, string text, float time, OnCompleteDelegate callBack) { }
    public static void WriteTextEffect(UnityEngine.GameObject obj, string text, float time, OnCompleteDelegate callBack) { }
}
