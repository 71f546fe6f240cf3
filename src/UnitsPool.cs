using UnityEngine;

/// <summary>
/// Hands out a squad's soldiers, made from the squad's unit prefab for the type and carried by the
/// squad as its children.
/// </summary>
public class UnitsPool
{
    public static UnitBS GetUnit(SquadData.SquadType type, Vector3 pos, Quaternion rot, GameObject squad)
    {
        SquadBS s = squad.GetComponent<SquadBS>();
        Object pref = type == SquadData.SquadType.MELEE ? s.meleePref : type == SquadData.SquadType.SHOOTING ? s.shootingPref : s.airPref;
        GameObject unit = Object.Instantiate(pref, pos, rot) as GameObject;
        unit.transform.parent = squad.transform;
        return unit.GetComponent<UnitBS>();
    }
}
