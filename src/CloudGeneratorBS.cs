/*
 * Spawns cloud prefabs as children every sendTime seconds at a random height and passes each one
 * the distance at which it removes itself.
 */
using UnityEngine;

public class CloudGeneratorBS : MonoBehaviour {
	public GameObject cloudPref;
	public float sendTime;
	float timer;
	public float maxYOffset;
	public float maxLifeDistance;
	
	void Start(){
		// The generator starts inactive, so no clouds spawn until something activates it.
		gameObject.SetActiveRecursively(false);
	}
	
	void SendCloud()
	{
		GameObject spawn = Instantiate(cloudPref, transform.position, transform.rotation) as GameObject;
		spawn.transform.parent = transform;
		// The vertical offset lies within ±maxYOffset.
		spawn.transform.localPosition+=new Vector3(0, 2*maxYOffset*(Random.value - 0.5f), 0);
		spawn.SendMessage("SetDeathDistance", maxLifeDistance);
		timer = Time.time + sendTime;
	}
	void Update()
	{
		// timer starts at 0, so the first cloud spawns on the first active frame.
		if(Time.time > timer)
		{
			SendCloud();
		}
	}
}
