using UnityEngine;

/// <summary>
/// No behaviour; a path counts as finished when its last tile's destination is non-null.
/// </summary>
public class Destination : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
