using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialScript : UnityEngine.MonoBehaviour
{
    public static bool Complete;
    public static bool allow;
    public static bool not_show;
    public static void ShowNextTutorStep() { }
    public static bool IsShown() { return default; }
}
