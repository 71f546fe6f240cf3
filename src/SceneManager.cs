using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneManager
{
    public enum Scene { LOCATIONS, LABORATORY, ACHIEVE_LIST }
    public static Scene curScene;
    public static TutorialWindowScript tutorWindow;
    public static int showFlurryWindowLevel;
    public static void LoadLaboratory() { }
    public static void LoadLocation(bool flag) { }
}
