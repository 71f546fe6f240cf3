using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoadLevelScript : UnityEngine.MonoBehaviour
{
    public static bool isReady;
}
