using UnityEngine;

/// <summary>
/// The parts of a bar that ExpBarBS stretches: the fill, its frame and the right edge.
/// </summary>
public class StateBar : MonoBehaviour
{
    public GameObject right_edge;
    public GameObject fill_part;
    public GameObject frame;
}
