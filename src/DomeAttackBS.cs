using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DomeAttackBS : UnityEngine.MonoBehaviour
{
    public static bool first_player_capture;
    public static bool first_enemy_capture;
    public UnityEngine.GameObject statePanel;
}
