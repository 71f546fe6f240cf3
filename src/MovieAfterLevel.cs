using UnityEngine;

public class MovieAfterLevel : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances through the static field.
    /// </summary>
    public static GameObject MoviePrefab = null;

	// Use this for initialization
	void Start () {
	    
	}
}
