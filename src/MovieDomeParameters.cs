using UnityEngine;

/// <summary>
/// A tower's owner, units, capacity and type during the first attack movie, in place of the mode
/// presets.
/// </summary>
public class MovieDomeParameters : MonoBehaviour
{
    public SquadData.OwnerType defaultOwner;
    public float units;
    public float max_units;
    public SquadData.SquadType type;
}
