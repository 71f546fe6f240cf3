/*
 * Forwards each trigger entry upward as OnTriggerCollision with the other object.
 */
using UnityEngine;

public class SquadTriggerBS : MonoBehaviour {

	void OnTriggerEnter(Collider c) {
		gameObject.SendMessageUpwards("OnTriggerCollision", c.gameObject);
	}
}
