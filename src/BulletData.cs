/*
 * Holds one projectile's combat values: damage to units, splash radius, speed, reload time, owner
 * and a list of stun effects. Assigning Type rebuilds these values. For SPLASH and GARBAGE shots
 * owned by the player, lab bonuses read from UserDataStorage scale them. The Type setter reads
 * Owner, so Owner has to be set before Type for those bonuses to apply.
 */
using UnityEngine;
using System.Collections;

public class BulletData
{
    /// <summary>
    /// Stays 0 until SPLASH or GARBAGE is assigned. NONE leaves it at whatever value it already
    /// had.
    /// </summary>
    protected float _damage_radius = 0.0f;
    protected SquadData.OwnerType _owner;
    protected float _units_damage = 1.0f;
    protected float _splash_damage = 1.0f;
    protected float _speed = 20.0f;
    protected float _reload_time = 2.0f;
    protected BulletType _type = BulletType.SPLASH;

    /// <summary>
    /// Filled by nothing in this class: every Type assignment swaps in a new empty list.
    /// </summary>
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

    public float Speed
    {
        get
        {
            return _speed;
        }
    }

    public float DamageRadius
    {
        get
        {
            return _damage_radius;
        }
    }

    public float ReloadTime
    {
        get
        {
            return _reload_time;
        }
    }

    public SquadData.OwnerType Owner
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

    public enum BulletType
    {
        NONE,
        SPLASH,
        SNIPER,
        FROZEN,
        GARBAGE,
        HYDRANT,
        CACTUS,
    };

    public BulletType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            // Each Type assignment replaces the list, so stun objects added to the old list
            // through Stun are dropped.
            _stuns = new ArrayList();

            switch (_type)
            {
                case BulletType.SPLASH:
                case BulletType.GARBAGE:
                    {
                        // With a lab bonus of 0.25 the multiplier is 1.25, giving damage 1.25,
                        // radius 25 and speed 25.
                        float power_can_power_change = Owner == SquadData.OwnerType.PLAYER ? 1.0f + UserDataStorage.GetLabItemBonus("powCan") : 1.0f;
                        // The reload factor shrinks as the bonus grows. With a "relCan" bonus of
                        // 0.25 the reload time is 3 * 0.75 = 2.25 seconds. Non-player owners
                        // always get 3 seconds.
                        float power_can_reload_change = Owner == SquadData.OwnerType.PLAYER ? 1.0f - UserDataStorage.GetLabItemBonus("relCan") : 1.0f;

                        _units_damage = 1.0f * power_can_power_change;
                        _damage_radius = 20.0f * power_can_power_change;
                        _speed = 20.0f * power_can_power_change;
                        _reload_time = 3.0f * power_can_reload_change;
                        
                        break;
                    }
                // NONE zeroes damage and speed and sets a 100-second reload. SNIPER, FROZEN,
                // HYDRANT and CACTUS match no case, so they keep the values left from the field
                // defaults or from an earlier assignment.
                case BulletType.NONE:
                    {
                        _units_damage = 0.0f;
                        _speed = 0.0f;
                        _reload_time = 100.0f;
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
