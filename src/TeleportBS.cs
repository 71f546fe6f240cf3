using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TeleportBS : UnityEngine.MonoBehaviour
{
    public class HitData { public UnityEngine.GameObject toObj; }  // NAME INVENTED: src never names this type
    public HitData GetHitDataFrom(UnityEngine.GameObject from) { return default; }
}
