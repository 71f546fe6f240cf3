using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DomeInfoHolder : UnityEngine.MonoBehaviour
{
    public static DomeInfoHolder GetInstance() { return default; }
    public static void ResetDomeHolder() { }
    public void ConnectDome(DomeBehaviourScript dome, DomeInfoBS info) { }
    public void NumberConnect(SquadTooltippBS tooltip) { }
    public void MoveSquadNumber(SquadTooltippBS tooltip, UnityEngine.Vector3 pos) { }
}
