using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FirstLevelTutorial : UnityEngine.MonoBehaviour
{
    public static void MouseUpCheck(UnityEngine.GameObject target) { }
    public static bool RightSecondDome() { return default; }
}
