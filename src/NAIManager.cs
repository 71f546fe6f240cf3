using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The enemy's mind and the tower graph. Towers register here; the path checks tell what lies
/// between a tower and a point, and every production period one enemy tower sends a squad at a
/// tower it can take or reinforce.
/// </summary>
public class NAIManager : MonoBehaviour
{
    public static NAIManager instance;

    /// <summary>Base seconds per enemy unit; towers add UserDataStorage.playerSkill to it.</summary>
    public float produce_unit_time = 2.0f;
    public bool inited;

    static List<DomeBehaviourScript> _domes = new List<DomeBehaviourScript>();
    float _next_move;

    /// <summary>
    /// Finds the manager of the level. It counts as inited once every tower has set itself up, so
    /// LevelInitiator calls this again each frame until then.
    /// </summary>
    public static void Init()
    {
        GameObject obj = GameObject.Find("AIManager");
        if (obj == null) return;
        instance = obj.GetComponent<NAIManager>();
        // Towers of a level left behind are gone by now and drop out of the graph.
        _domes.RemoveAll(d => d == null);
        instance.inited = DomeBehaviourScript.domes.TrueForAll(d => d._inited);
        instance._next_move = Time.time + instance.MoveTime;
    }

    public static bool IsConnected(DomeBehaviourScript dome)
    {
        return _domes.Contains(dome);
    }

    public static void ConnectDome(DomeBehaviourScript dome)
    {
        if (!IsConnected(dome)) _domes.Add(dome);
    }

    /// <summary>The "ConnectDome" message a tower sends to the AIManager object.</summary>
    void ConnectDome(Component dome)
    {
        ConnectDome((DomeBehaviourScript)dome);
    }

    /// <summary>
    /// 1 when the first type beats the second (AIR beats MELEE, SHOOTING beats AIR, MELEE beats
    /// SHOOTING), -1 when it loses to it, 0 for the same type.
    /// </summary>
    public static int TypePriority(SquadData.SquadType attacker, SquadData.SquadType defender)
    {
        if (Beats(attacker, defender)) return 1;
        if (Beats(defender, attacker)) return -1;
        return 0;
    }

    static bool Beats(SquadData.SquadType a, SquadData.SquadType b)
    {
        SquadData s = new SquadData();
        s.Type = a;
        return s.BonusAginstType(b) > 1f;
    }

    /// <summary>
    /// A squad of the tower can go toward the point unless a wall stands first in the way, or
    /// thorns that kill ground squads (air squads fly over them).
    /// </summary>
    public bool CanGoFromTo(DomeBehaviourScript from, Vector3 to)
    {
        GameObject obj = FirstOnWay(from, to);
        return obj == null || (obj.name != "Wall" && !IsThorns(obj));
    }

    /// <summary>
    /// The nearest wall, tower, teleport or thorns on the segment, found with a ray; other objects
    /// (ground, squads) are passed. A ray starting inside a collider does not hit it, so the
    /// source is never found. The squad type is the caller's; all types meet the same objects.
    /// </summary>
    public GameObject ObjectBetweenPos(Vector3 from, Vector3 to, SquadData.SquadType type = SquadData.SquadType.MELEE)
    {
        GameObject result = null;
        float best = Mathf.Infinity;
        foreach (RaycastHit hit in Physics.RaycastAll(new Ray(from, to - from), Vector3.Distance(from, to), Physics.DefaultRaycastLayers))
        {
            string n = hit.transform.name;
            if (hit.distance > best || !(n == "Wall" || n == "NeutralDomePref" || n == "teleport_trigger_collider" || IsThorns(hit.transform.gameObject))) continue;
            best = hit.distance;
            result = hit.transform.gameObject;
        }
        return result;
    }

    static bool IsThorns(GameObject obj)
    {
        return obj.name.ToLower().IndexOf("thorns") > -1;
    }

    /// <summary>What a squad of the tower meets first on its way: air squads look beyond thorns.</summary>
    GameObject FirstOnWay(DomeBehaviourScript from, Vector3 to)
    {
        GameObject obj = ObjectBetweenPos(from.transform.position, to, from.Type);
        if (obj != null && IsThorns(obj) && from.Type == SquadData.SquadType.AIR)
            obj = ObjectBetweenPos(obj.transform.position, to);
        return obj;
    }

    /// <summary>The enemy moves once per unit it breeds.</summary>
    float MoveTime
    {
        get { return produce_unit_time + UserDataStorage.playerSkill; }
    }

    void Update()
    {
        if (!inited || PauseBS.Pause || LevelTimer.Stopped() || CurrentLevelData.Ended()) return;
        // In chess the enemy moves only on its own turn.
        if (UserDataStorage.mode == Level.LevelMode.CHESS && !ChessModeTimer.IsEnemyTurn()) return;
        if (Time.time < _next_move) return;
        _next_move = Time.time + MoveTime;
        Move();
    }

    /// <summary>
    /// Picks the enemy tower and target with the best margin: a hostile tower the squad beats by
    /// units times type bonus against the garrison's units times defence and type bonus, or an
    /// own tower with fewer units than the sender keeps. The target must be the first thing on
    /// the way. In chess the enemy must move, so it sends its best squad even at a loss.
    /// </summary>
    void Move()
    {
        DomeBehaviourScript from = null, to = null;
        float best = float.MinValue;
        foreach (DomeBehaviourScript d in _domes)
        {
            if (d == null || d.Owner != SquadData.OwnerType.ENEMY) continue;
            // The share of the garrison SendSquad takes.
            float squad = Mathf.Round(d.Units * ConstantsData.UnitsPart);
            if (squad < 1) continue;
            foreach (DomeBehaviourScript t in _domes)
            {
                if (t == null || t == d || FirstOnWay(d, t.transform.position) != t.gameObject) continue;
                float margin = t.Owner == SquadData.OwnerType.ENEMY
                    ? d.Units - squad - t.Units
                    : squad * d.DataObj.BonusAginstType(t.Type) - t.Units * t.DataObj.Defence * t.DataObj.BonusAginstType(d.Type);
                if (margin <= best) continue;
                best = margin;
                from = d;
                to = t;
            }
        }
        if (from != null && (best > 0 || UserDataStorage.mode == Level.LevelMode.CHESS))
            from.SendSquad(to.transform.position, to);
    }
}
