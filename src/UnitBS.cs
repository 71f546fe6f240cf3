using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UnitBS : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 defaultPosition;
    public DomeBehaviourScript parent_dome;
    public SquadBS squad;
    public UnityEngine.GameObject death_prefab;
    public void MeleeSetOwnerView(SquadData.OwnerType owner) { }
    public void ShootingSetOwnerView(SquadData.OwnerType owner) { }
    public void AirSetOwnerView(SquadData.OwnerType owner) { }
    public void Kill() { }
}
