using UnityEngine;

/// <summary>
/// Currently does nothing each frame.
/// </summary>
public class RotateToCameraBS : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
