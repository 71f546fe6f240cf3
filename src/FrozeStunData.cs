/*
 * A stun with a timer of 100 and a speed factor of 0.5; FREEZE special places attach it.
 */
using UnityEngine;

public class FrozeStunData : StunData
{
    public FrozeStunData()
    {
        _timer = 100.0f;
        _speed_effect = 0.5f;
    }
}
