using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NAIManager : UnityEngine.MonoBehaviour
{
    public static NAIManager instance;
    public float produce_unit_time;
    public bool inited;
    public static void Init() { }
    public static bool IsConnected(DomeBehaviourScript dome) { return default; }
    public static void ConnectDome(DomeBehaviourScript dome) { }
    public static int TypePriority(SquadData.SquadType attacker, SquadData.SquadType defender) { return default; }
    public bool CanGoFromTo(DomeBehaviourScript from, UnityEngine.Vector3 to) { return default; }
    // called with 2 and with 3 arguments (overloads, or an optional 3rd parameter)
    public UnityEngine.GameObject ObjectBetweenPos(UnityEngine.Vector3 from, UnityEngine.Vector3 to) { return default; }
    public UnityEngine.GameObject ObjectBetweenPos(UnityEngine.Vector3 from, UnityEngine.Vector3 to, SquadData.SquadType type) { return default; }
}
