using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ColonFlyText : UnityEngine.MonoBehaviour
{
    public static void Show(string text) { }
}
