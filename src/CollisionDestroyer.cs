/*
 * Destroys squad and unit prefab clones that enter this object's trigger or collide with it,
 * ignoring everything else.
 */
using UnityEngine;

public class CollisionDestroyer : MonoBehaviour {
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.name == "SquadPref(Clone)" || c.gameObject.name == "UnitPref(Clone)")
			Destroy(c.gameObject);
	}
	
	void OnCollisionEnter(Collision c)
	{
		if(c.gameObject.name == "SquadPref(Clone)" || c.gameObject.name == "UnitPref(Clone)")
			Destroy(c.gameObject);
	}
	
}
