/*
 * A squad that also carries a unit cap and a defence value, and computes its attack range. The
 * range is 20, scaled up for the player's domes by the "radCan" lab bonus.
 */
using UnityEngine;

public class DomeData : SquadData
{
    protected float _maxunits = 10.0f;

    protected float _defence = 1.0f;

    public float MaxUnits
    {
        get
        {
            return _maxunits;
        }
        set
        {
            _maxunits = value;
        }
    }

    public float Defence
    {
        get
        {
            return _defence;
        }
        set
        {
            _defence = value;
        }
    }

    public float AttackDistance()
    {
        float metgun_distance_change = 1.0f;
        if (Owner == SquadData.OwnerType.PLAYER)
        {
            // With a bonus of 0.5 the range is 20 * 1.5 = 30. Neutral and enemy domes always
            // return 20.
            metgun_distance_change = 1.0f + UserDataStorage.GetLabItemBonus("radCan");
        }
        return 20.0f * metgun_distance_change;
    }
}
