/*
 * Base data for a squad: owner, type, unit count, target and enemy list. BonusAginstType returns
 * the damage multiplier for this squad's type against another type.
 */
using UnityEngine;
using System.Collections;

public class SquadData
{
    protected float _units = 0.0f;

    protected OwnerType _owner;

    protected SquadType _type;

    /// <summary>
    /// Typed as object, so any kind of target can be stored; it is null until assigned.
    /// </summary>
    protected object _victim;

    /// <summary>
    /// Null until assigned through Enemies.
    /// </summary>
    protected ArrayList _enemies;

    public enum OwnerType
    {
        NEUTRAL,
        PLAYER,
        ENEMY,
    }

    public enum SquadType
    {
        /// <summary>
        /// Numbering starts at 3, so AIR is 3, MELEE is 4 and SHOOTING is 5. Integers cast to this
        /// type must use these values.
        /// </summary>
        AIR = 3,
        MELEE,
        SHOOTING,
    }

    public object Victim
    {
        get
        {
            return _victim;
        }
        set
        {
            _victim = value;
        }
    }

    public ArrayList Enemies
    {
        get
        {
            return _enemies;
        }
        set
        {
            _enemies = value;
        }
    }

    public float Units
    {
        get
        {
            return _units;
        }
        set
        {
            // Negative counts clamp to zero: assigning -3 stores 0.
            if (value < 0.0f)
                value = 0.0f;
            _units = value;
        }
    }

    public OwnerType Owner
    {
        get
        {
            return _owner;
        }
        set
        {
            _owner = value;
        }
    }

    public SquadType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    /// <summary>
    /// Returns 2 for the three winning pairs in a cycle: AIR over MELEE, MELEE over SHOOTING and
    /// SHOOTING over AIR. Every other pairing returns 1, including the same type and the reverse of
    /// a winning pair. metgun_defence_change stays 1, so it never changes the result.
    /// </summary>
    public float BonusAginstType(SquadType data_)
    {
        float metgun_defence_change = 1.0f;

        if (_type == SquadType.AIR && data_ == SquadType.MELEE)
        {
            return 2.0f * metgun_defence_change;
        }
        if (_type == SquadType.MELEE && data_ == SquadType.SHOOTING)
        {
            return 2.0f * metgun_defence_change;
        }
        if (_type == SquadType.SHOOTING && data_ == SquadType.AIR)
        {
            return 2.0f * metgun_defence_change;
        }

        return 1.0f * metgun_defence_change;
    }
}
