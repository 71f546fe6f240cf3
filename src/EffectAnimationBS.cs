/*
 * Destroys its own GameObject once _life_timer seconds have passed since Start, which turns the
 * field into an absolute deadline. No check runs while PauseBS.Pause is set.
 */
using UnityEngine;

public class EffectAnimationBS : MonoBehaviour
{
	public float _life_timer = 1f;

	private void Start()
	{
		_life_timer = Time.time + _life_timer;
	}

	private void Update()
	{
		if (PauseBS.Pause)
			return;

        if (_life_timer < Time.time)
            Destroyer();
	}

	private void Destroyer()
    {
		Destroy(gameObject);
		Destroy(this);
	}
}
