/*
 * Describes a special map place's effect. Assigning Type sets the damage and the stun list: DAMAGE
 * deals 2 and has no stuns. FREEZE and SPEED deal 0 and carry one FrozeStunData or SpeedStunData
 * respectively.
 */
using UnityEngine;
using System.Collections;

public class SpecPlaceData
{
    public enum SpecPlaceType
    {
        FREEZE,
        SPEED,
        DAMAGE
    }

    /// <summary>
    /// Defaults to FREEZE as the enum's first member. Until Type is assigned, though, damage stays
    /// 1 and the stun list stays empty.
    /// </summary>
    protected SpecPlaceType _type;

    protected float _units_damage = 1.0f;

    protected ArrayList _stuns = new ArrayList();

    public float UnitsDamage
    {
        get
        {
            return _units_damage;
        }
        set
        {
            _units_damage = value;
        }
    }

    public SpecPlaceType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            // Each assignment replaces the list with a new one, so reassigning a type yields new
            // stun objects. Anything added earlier through Stun is dropped.
            _stuns = new ArrayList();

            switch (_type)
            {
                case SpecPlaceType.DAMAGE:
                    {
                        _units_damage = 2.0f;
                        break;
                    }
                case SpecPlaceType.FREEZE:
                    {
                        _units_damage = 0.0f;
                        _stuns.Add(new FrozeStunData());
                        break;
                    }
                case SpecPlaceType.SPEED:
                    {
                        _units_damage = 0.0f;
                        _stuns.Add(new SpeedStunData());
                        break;
                    }
            }
        }
    }

    public ArrayList Stun
    {
        get
        {
            return _stuns;
        }
    }
}
