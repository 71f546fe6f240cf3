using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Tile : UnityEngine.MonoBehaviour
{
    public int Marked;
    public Destination destination;
    public Obstacle resource;                                       // real type unknown: needs Remove() and Show()
    public Obstacle obstacle;
    public bool pointInTile(UnityEngine.Vector3 point) { return default; }
}
