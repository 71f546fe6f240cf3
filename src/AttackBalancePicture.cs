using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AttackBalancePicture : UnityEngine.MonoBehaviour
{
    public static void Show(UnityEngine.GameObject dome, UnityEngine.Vector3 pos, SquadData.SquadType attacker, SquadData.SquadType defender, float defence) { }
    public static void Hide() { }
}
