using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Switches between the world map and the laboratory and remembers which one is current.
/// </summary>
public class SceneManager
{
    public enum Scene { LOCATIONS, LABORATORY, ACHIEVE_LIST }

    public const string LOCATIONS_SCENE = "locations";
    public const string LABORATORY_SCENE = "laboratory";

    public static Scene curScene;
    /// <summary>
    /// The current scene's tutorial window; WindowManager sets it when it starts.
    /// </summary>
    public static TutorialWindowScript tutorWindow;
    /// <summary>
    /// Real number of the level whose capture makes the free-reward window offer videos: the first level.
    /// </summary>
    public static int showFlurryWindowLevel = 31;

    public static void LoadLaboratory()
    {
        curScene = Scene.LABORATORY;
        Application.LoadLevel(LABORATORY_SCENE);
    }

    /// <summary>
    /// Loads the world map; showLoading asks the loading panel to show while it loads.
    /// </summary>
    public static void LoadLocation(bool showLoading)
    {
        LoadingLevelPanelScript.isLoading = showLoading;
        curScene = Scene.LOCATIONS;
        Application.LoadLevel(LOCATIONS_SCENE);
    }
}
