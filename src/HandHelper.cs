using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HandHelper : UnityEngine.MonoBehaviour
{
    public static void WrongTurn() { }
    public static void RightTurn() { }
}
