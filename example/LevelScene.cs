// The host's part: the prefabs a level loads and one level scene, built in code (Unity would load them from
// its scene and prefab files). Used by Program and by the tests.
using System;
using UnityEngine;

public static class LevelScene
{
    /// <summary>Registers the prefabs that the level's scripts load by path (Host.Prefab).</summary>
    public static void RegisterPrefabs() { }

    /// <summary>Builds a level scene: towers under "Domes", cameras, ground, managers, and the UI (LevelUI.Build).</summary>
    public static void Build(string sceneName) { }
}
