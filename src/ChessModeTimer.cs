/*
 * Keeps chess-mode turn state in static fields and alternates between player and enemy when
 * SwitchTurn is called. Each frame it shows the time left in the turn or a waiting message. Start
 * gives the player the first turn and records the turn's start time. The turn checks return true
 * for both sides unless need_mode is set.
 */
using UnityEngine;

public class ChessModeTimer : MonoBehaviour 
{
	public static SquadData.OwnerType last_owner;
	public static SquadData.OwnerType owner;
	public float time_by_turn = 3.0f;
	public float max_time  = 20.0f;
	private static ChessModeTimer _instance = null;
	
	private static float _last_time;
	private static float _current_time;
	
	public static bool need_mode;
	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
		owner = SquadData.OwnerType.PLAYER;
		last_owner = owner;
		_last_time = LevelTimer.GetFactTime();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (UserDataStorage.mode != Level.LevelMode.CHESS) {
			return;
		}
		if (CurrentLevelData.Ended()) {
			return;
		}
		_current_time = LevelTimer.GetFactTime();
		if (owner != SquadData.OwnerType.NEUTRAL)
		{
			// Time left is time_by_turn minus the time since the last switch; for example, 3 -
			// (10.5 - 9) = 1.5. It can go below zero, since nothing here ends the turn.
			ChessModeText.ShowTime(owner,time_by_turn - (_current_time - _last_time));
		}
		else
		{
			// After SetTurnFlag(NEUTRAL), the label shows waiting for the last real owner.
			ChessModeText.ShowWait(last_owner);
		}
	}
	
	
	
	public static void SwitchTurn()
	{
		// Turns alternate from last_owner, so after a NEUTRAL flag the turn goes to the opposite of
		// the last real owner.
		if (last_owner == SquadData.OwnerType.ENEMY)
		{
			SwitchTurnTo(SquadData.OwnerType.PLAYER);
		}
		else
		{
			SwitchTurnTo(SquadData.OwnerType.ENEMY);
		}
	}
	
	public static void SetTurnFlag(SquadData.OwnerType type)
	{
		// Changes only owner; last_owner and the turn start time stay as they were.
		owner = type;
	}
	
	static void SwitchTurnTo(SquadData.OwnerType type)
	{
		// _current_time is the value read in the latest Update, so the new turn starts from that
		// frame's time.
		_last_time = _current_time;
		owner = type;
		last_owner = owner;
	}

	public static bool IsEnemyTurn()
	{
		// Without need_mode, both sides may always act.
		if (!need_mode) { return true; }
		return (owner == SquadData.OwnerType.ENEMY);
	}

	public static bool IsPlayerTurn()
	{
		if (!need_mode) { return true; }
		return (owner == SquadData.OwnerType.PLAYER);
	}
}
