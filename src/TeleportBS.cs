using UnityEngine;

/// <summary>
/// A teleport between two towers: a squad sent into it from one of them comes out at the other.
/// </summary>
public class TeleportBS : MonoBehaviour
{
    /// <summary>Where a squad that enters the teleport is bound.</summary>
    public class HitData
    {
        public GameObject toObj;
    }

    /// <summary>The two towers the teleport links.</summary>
    public GameObject[] domes = new GameObject[2];

    /// <summary>The tower at the other end from the one the squad comes from.</summary>
    public HitData GetHitDataFrom(GameObject from)
    {
        HitData data = new HitData();
        data.toObj = domes[0] == from ? domes[1] : domes[0];
        return data;
    }
}
