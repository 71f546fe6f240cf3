using UnityEngine;

/// <summary>
/// The lock over the premium island (child "IslandLock_Premium" of the map); the map offers it
/// once no locked island is left.
/// </summary>
public class PremiumIslandScript : MonoBehaviour
{
}
