using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StateBar : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject right_edge;
    public UnityEngine.GameObject fill_part;
    public UnityEngine.GameObject frame;
}
