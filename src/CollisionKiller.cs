/*
 * Kills ground squads that reach this object by trigger or by collision. It reports the squad to
 * the optional _killer, sends KillAll to the squad and switches the chess turn. Air squads are
 * ignored.
 */
using UnityEngine;

public class CollisionKiller : MonoBehaviour 
{
	private GameObject _last_collision;
	
	//Killer game object for reaction
	public GameObject _killer;
	
	
	public bool killAirUnits = true;

	void OnTriggerEnter(Collider c)
	{
		// _last_collision skips the same squad object if it arrives again right away, including
		// through the other callback.
		if (c.gameObject.name == SquadBS.COLLIDER_NAME && _last_collision != c.gameObject)
		{
			_last_collision = c.gameObject;
			
			SquadBS squad = c.gameObject.GetComponent<SquadBS>();
			if (squad.Type == SquadData.SquadType.AIR){
				return;
			}
			// Plays the thorns sound for objects whose name contains "thorns" in any letter case.
			if(name.ToLower().IndexOf("thorns")>-1) {
				SoundManager.Play(SoundManager.THORNS, 10, false, 0.2f);
			}
			if (_killer != null)
			{
				_killer.SendMessage("Killer", squad);
			}
			c.gameObject.SendMessage("KillAll");
			ChessModeTimer.SwitchTurn();
		}
	}
	
	void OnCollisionEnter(Collision c)
	{
		if (c.gameObject.name == SquadBS.COLLIDER_NAME && _last_collision != c.gameObject)
		{
			_last_collision = c.gameObject;

			SquadBS squadbs = c.gameObject.GetComponent<SquadBS>();
			if (squadbs.Type == SquadData.SquadType.AIR){
				return;
			}
			if(name.ToLower().IndexOf("thorns")>-1) {
				SoundManager.Play(SoundManager.THORNS, 10, false, 1);
			}

			// This path switches the turn before notifying the killer; the trigger path does it
			// after.
			ChessModeTimer.SwitchTurn();
			if (_killer != null)
			{

				_killer.SendMessage("Killer", squadbs);
			}
			c.gameObject.SendMessage("KillAll");
		}
	}

}
