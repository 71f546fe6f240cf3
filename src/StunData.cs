/*
 * Base stun with a settable timer (default 100) and a read-only speed factor (default 1.0).
 * FrozeStunData and SpeedStunData set these protected fields in their constructors.
 */
using UnityEngine;

public class StunData
{
    protected float _timer = 100.0f;
    protected float _speed_effect = 1.0f;

    public float Timer
    {
        get
        {
            return _timer;
        }
        set
        {
            _timer = value;
        }
    }

    public float SpeedEffect
    {
        get
        {
            return _speed_effect;
        }
    }
}
