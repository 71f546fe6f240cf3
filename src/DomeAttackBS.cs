using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's battle manager (GameManagers/DomeAttackManager). It knows the towers (ConnectDome)
/// and the squads on their way (ConnectSquad): towers with a cannon aim at and shoot the nearest
/// hostile squad in range, the state panel shows each side's strength, and a side left with no
/// towers and no squads loses the level.
/// </summary>
public class DomeAttackBS : MonoBehaviour
{
    public static bool first_player_capture = true;
    public static bool first_enemy_capture = true;
    public GameObject statePanel;

    private List<DomeBehaviourScript> _domes = new List<DomeBehaviourScript>();
    private List<SquadBS> _squads = new List<SquadBS>();

    void Start()
    {
        first_player_capture = true;
        first_enemy_capture = true;
    }

    void ConnectDome(DomeBehaviourScript dome)
    {
        if (!_domes.Contains(dome))
            _domes.Add(dome);
    }

    void ConnectSquad(SquadBS squad)
    {
        _squads.Add(squad);
    }

    void Update()
    {
        // Squads that reached a tower, lost all units or were removed no longer count.
        _squads.RemoveAll(s => s == null || !s.enabled || !s.isAlive || s.Units <= 0);
        if (PauseBS.Pause || LevelTimer.Stopped() || CurrentLevelData.Ended()) return;

        foreach (DomeBehaviourScript dome in _domes) {
            if (dome.defaultBulletType == BulletData.BulletType.NONE) continue;
            SquadBS target = NearestHostile(dome);
            if (target == null) continue;
            dome.RotateTo(target);
            if (dome.AbleToShot)
                dome.Shot(target.transform.position);
        }

        bool player_left, enemy_left;
        int player = Strength(SquadData.OwnerType.PLAYER, out player_left);
        int enemy = Strength(SquadData.OwnerType.ENEMY, out enemy_left);
        ShowState(player, enemy);

        // The sides are counted only once every tower has joined.
        if (_domes.Count < DomeBehaviourScript.domes.Count) return;
        // King of the hill and kill the boss are won by their own rule; losing everything loses anywhere.
        if (!player_left) {
            CurrentLevelData.HandleGameOver(false);
        } else if (!enemy_left && UserDataStorage.mode != Level.LevelMode.KING_OF_THE_HILL && UserDataStorage.mode != Level.LevelMode.KILL_THE_BOSS) {
            CurrentLevelData.HandleGameOver(true);
        }
    }

    SquadBS NearestHostile(DomeBehaviourScript dome)
    {
        SquadBS nearest = null;
        float best = dome.DataObj.AttackDistance();
        foreach (SquadBS squad in _squads) {
            if (squad.Owner == dome.Owner) continue;
            float dist = Vector3.Distance(dome.transform.position, squad.transform.position);
            if (dist <= best) {
                best = dist;
                nearest = squad;
            }
        }
        return nearest;
    }

    /// <summary>The side's units in towers and squads; left tells whether it still has a tower or a squad.</summary>
    int Strength(SquadData.OwnerType owner, out bool left)
    {
        int units = 0;
        left = false;
        foreach (DomeBehaviourScript dome in _domes) {
            if (dome.Owner != owner) continue;
            units += (int)dome.Units;
            left = true;
        }
        foreach (SquadBS squad in _squads) {
            if (squad.Owner != owner) continue;
            units += (int)squad.Units;
            left = true;
        }
        return units;
    }

    /// <summary>"PlayerUnits" and "EnemyUnits" show each side's units, "Balance" the player's share.</summary>
    void ShowState(int player, int enemy)
    {
        if (statePanel == null) return;
        statePanel.transform.FindChild("PlayerUnits").gameObject.GetComponent<UILabel>().text = "" + player;
        statePanel.transform.FindChild("EnemyUnits").gameObject.GetComponent<UILabel>().text = "" + enemy;
        statePanel.transform.FindChild("Balance").gameObject.GetComponent<UIFilledSprite>().fillAmount = player + enemy > 0 ? (float)player / (player + enemy) : 0.5f;
    }
}
