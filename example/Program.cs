// The host's part: Unity would load a level scene and run its frames; scenes are not written, so this builds one
// level in code (LevelScene), plays it with the mouse and prints what happens each second.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float Frame = 0.05f, Limit = 60;

    public static void Main()
    {
        Host.Reset();
        LevelScene.RegisterPrefabs();
        LevelScene.Build("Level_default_31");
        Host.Step(Frame);
        DomeBehaviourScript[] domes = GameObject.Find("Domes").GetComponentsInChildren<DomeBehaviourScript>();
        DomeBehaviourScript player = domes[0], neutral = domes[1];
        int enemySquads = 0;
        var seen = new System.Collections.Generic.HashSet<SquadBS>();
        SquadData.OwnerType[] owners = domes.Select(d => d.Owner).ToArray();
        bool dragged = false;
        for (int frame = 1; Time.time < Limit && !CurrentLevelData.Ended(); frame++) {
            Host.Step(Frame);
            if (!dragged && player.Owner == SquadData.OwnerType.PLAYER && player.Units >= 14) {
                Console.WriteLine("{0,5:0.0}s drag from the player's tower to the neutral one", Time.time);
                Drag(player.transform.position, neutral.transform.position);
                dragged = true;
            }
            foreach (SquadBS squad in UnityEngine.Object.FindObjectsOfType(typeof(SquadBS)).Cast<SquadBS>().Where(seen.Add)) {
                if (squad.Owner == SquadData.OwnerType.ENEMY)
                    enemySquads++;
                Console.WriteLine("{0,5:0.0}s {1} squad sent", Time.time, squad.Owner);
            }
            for (int i = 0; i < domes.Length; i++) {
                if (domes[i].Owner != owners[i])
                    Console.WriteLine("{0,5:0.0}s tower {1} ({2}) captured by {3}", Time.time, i, owners[i], domes[i].Owner);
                owners[i] = domes[i].Owner;
            }
            if (frame % (int)(1 / Frame) == 0)
                Console.WriteLine("{0,5:0.0}s {1}", Time.time, string.Join("  ", domes.Select(d => d.Owner + " " + d.currentType + " " + (int)d.Units)));
        }
        Console.WriteLine("level {0} after {1:0.0}s: {2}, enemy squads sent: {3}", CurrentLevelData.Ended() ? "ended" : "stopped", Time.time,
            CurrentLevelData.Ended() ? (CurrentLevelData.current.victory ? "victory" : "defeat") : "time limit", enemySquads);
    }

    /// <summary>Presses the mouse on a point of the ground, drags it to another and releases it, a frame each.</summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        Host.Mouse(Camera.main.WorldToScreenPoint(from), true);
        Host.Step(Frame);
        Host.Mouse(Camera.main.WorldToScreenPoint(to), true);
        Host.Step(Frame);
        Host.Mouse(Camera.main.WorldToScreenPoint(to), false);
        Host.Step(Frame);
    }
}
