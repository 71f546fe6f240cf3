/*
 * Moves a player piece along a route drawn by dragging over tiles. After ButtonMouseDown sets
 * mouseDown, each frame snaps the piece onto the free tile under the pointer and adds that tile to
 * path, marked with player_id. On release, CheckPath walks the route if it ends on a destination,
 * collecting crystals and spending them to remove obstacles. ClearPath undoes everything when the
 * route fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour 
{
	private bool mouseDown;
	private Vector3 originalPosition;
	private bool OnDestination;
	public int _id;
	public List<Tile> path;
	
	public int player_id
	{
		get
		{
			// The id is the number after the first underscore in the object's name, so "Player_2"
			// gives 2; a name without a number there makes int.Parse throw.
			int n = name.IndexOf('_');
			_id = int.Parse(name.Substring(n+1));
			return _id;
        }
	}
	
	void Start () 
	{	
		path = new List<Tile>();
		originalPosition = gameObject.transform.position;
	}
	
	void Update () 
	{
		Drag();
	}
	
	private void Drag() 
	{
		if (!mouseDown) return;
		
		Vector3 mousePointInWorldCoord = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Tile tile = MainFieldController.GetTileUnderPoint(mousePointInWorldCoord);

		if (Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
			
			// A release after a route has already reached its destination clears that route, so
			// CheckPath then sees an empty path; a second drag therefore undoes a completed route.
			if (OnDestination)
			{
				ClearPath();
			}
			else 
			{
			
			}
			CheckPath();
			return;
		}

		// Only tiles that are not yet in this path and are not marked by any player (Marked 0) are
		// taken.
		if (!path.Contains(tile) && tile.Marked == 0) 
		{
			transform.position = tile.gameObject.transform.position;
			transform.localPosition -= new Vector3(0, 0, 1);
			AddTileToPath(tile);																					
		}
	}
	
	private void AddTileToPath(Tile tile) 
	{
		tile.Marked = player_id;
		path.Add(tile);
	}
	
	private void CheckPath() 
	{
		if (path.Count > 0 && path[path.Count-1].destination != null)
		{
			OnDestination = true;
			Debug.Log("Path length: " + path.Count);
				foreach (Tile tile in path) 
				{
					if (tile.resource != null) 
					{					
						FlowLevelData.resources++;
						tile.resource.Remove();
					}
					else 
					{
						if (tile.obstacle != null)
						{
							// Crystals are spent in path order, so a crystal collected earlier on
							// the route can pay for a later obstacle; the first obstacle that
							// cannot be paid for resets the whole route.
							if (FlowLevelData.resources>0)
							{
								FlowLevelData.resources--;
								tile.obstacle.Remove();
							}
							else 
							{
								ClearPath();								
								break;
							}
						}						
					}
				}
		}
		else
		{
			ClearPath();	
		}
	}
	
	/// <summary>
	/// Moves the piece back, frees its tiles and shows crystals and obstacles again, adjusting the
	/// count for each one that CheckPath took (and hid).
	/// </summary>
	private void ClearPath() 
	{
		OnDestination = false;
		transform.position = originalPosition;
		foreach (Tile tile in path) 
		{			
			tile.Marked = 0;
			if (tile.resource!=null)
			{			
				if (!tile.resource.GetComponent<UISprite>().enabled) FlowLevelData.resources--;
				tile.resource.Show();
            }
            else 
            {
            	if (tile.obstacle!=null)
            	{
            		if (!tile.obstacle.GetComponent<UISprite>().enabled) FlowLevelData.resources++;
					tile.obstacle.Show();
            	}
            }
		}
		path = new List<Tile>();
	}
    private void ButtonClick(GameObject button)
    {
    }
    private void ButtonMouseDown(GameObject button)
    {
		mouseDown = true;
    }
    private void ButtonOnRelease(GameObject button)
    {
    }
}
