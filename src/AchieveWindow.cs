using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AchieveWindow : UnityEngine.MonoBehaviour
{
    public static AchieveWindow instance;
    public void showAchievement(string id, int level) { }
}
