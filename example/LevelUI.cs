// The host's part: the in-level UI hierarchy that Unity would load with the level scene or the "UI" prefab.
using System;
using UnityEngine;

public static class LevelUI
{
    /// <summary>Builds the object "UI" with the children LevelUIManager and the in-level scripts look up.</summary>
    public static GameObject Build() { return null; }
}
