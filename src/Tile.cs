using UnityEngine;

/// <summary>
/// A cell of the flow puzzle field. Marked holds the id of the piece whose path covers it (0: free);
/// destination, resource (a crystal) and obstacle are what lies on it, if anything.
/// </summary>
public class Tile : MonoBehaviour {
    public int Marked;
    public Destination destination;
    public Obstacle resource;
    public Obstacle obstacle;

    /// <summary>
    /// Whether the world point lies within the tile's square (its world scale around its position), seen
    /// along z.
    /// </summary>
    public bool pointInTile(Vector3 point)
    {
        Vector3 size = transform.lossyScale;
        return Mathf.Abs(point.x - transform.position.x) <= size.x / 2 && Mathf.Abs(point.y - transform.position.y) <= size.y / 2;
    }
}
