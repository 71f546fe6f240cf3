using UnityEngine;

public class GonfalonBS : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns the flag to face the main camera every frame.
        transform.LookAt(Camera.mainCamera.transform.position);
	}
}
