using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ButtonListener : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject receiver;
}
