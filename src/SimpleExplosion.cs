/*
 * Destroys its object after 4 to 5 seconds of wall-clock time, because elapsed time is counted in
 * whole seconds and must exceed 4.
 */
using UnityEngine;
using System;

public class SimpleExplosion : MonoBehaviour
{
	private DateTime startTime;
	private DateTime dt;
	private Int64 stTime;
	private Int64 delta = 0;
	
	void Start () {
		startTime = DateTime.Now;
		stTime = startTime.Ticks / 10000000;
		delta = 0;
	}
	
	void Update () {
		dt = DateTime.Now;
		delta = dt.Ticks/10000000 - stTime;
		if (delta > 4f) {
			Destroy(gameObject);	
		}
	}
}
