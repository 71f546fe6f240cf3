using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PauseBS : UnityEngine.MonoBehaviour
{
    public static bool Pause;
}
