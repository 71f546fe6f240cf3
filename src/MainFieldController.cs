/*
 * Finds the scene Tile containing a point through a static lookup that finds the controller and
 * caches every Tile on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainFieldController : MonoBehaviour
{

    List<Tile> _tiles;
    static MainFieldController _instance;
	// Use this for initialization
	void Start () {
		FlowLevelData.resources = 0;
	}
	
	List<Tile> tiles
	{
		get
		{
			// Tiles are gathered once, so a Tile created after the first lookup is never checked.
			if(_tiles == null)
			{
				_tiles = new List<Tile>();
				UnityEngine.Object[] allTiles = FindObjectsOfType (typeof(Tile));
				foreach(UnityEngine.Object obj in allTiles)
				{
					Tile t = (Tile)obj;
					_tiles.Add(t);
				}
			}
			return _tiles;
		}
	}
	
	static MainFieldController instance
	{
		get
		{
			if (_instance == null) {
				_instance =  FindObjectOfType(typeof(MainFieldController)) as MainFieldController;
			}
			return _instance;    
		}
	}
	
	public static Tile GetTileUnderPoint(Vector3 point)
	{
		// Returns the first tile in scene-search order whose test accepts the point.
		foreach(Tile tile in instance.tiles)
		{
			if(tile.pointInTile(point))
				return tile;
		}
		// Null when no cached tile contains the point.
		return null;
	}
}
