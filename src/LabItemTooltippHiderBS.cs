/*
 * Receives Unity's OnMouseDown for its collider and does nothing with it.
 */
using UnityEngine;

public class LabItemTooltippHiderBS : MonoBehaviour
{
    private void OnMouseDown()
    {
    }
}
