using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UILocalizeFonts : UnityEngine.MonoBehaviour
{
    public void Localize() { }
}
