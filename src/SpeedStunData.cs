/*
 * A stun with a timer of 100 and a speed factor of 2.0, twice the base 1.0 and four times the
 * freeze stun's 0.5; SPEED places attach it.
 */
using UnityEngine;

public class SpeedStunData : StunData
{
    public SpeedStunData()
    {
        _timer = 100.0f;
        _speed_effect = 2.0f;
    }
}
