// The host's part: the in-level UI hierarchy that Unity would load with the level scene or the "UI" prefab.
using System;
using UnityEngine;

public static class LevelUI
{
    /// <summary>
    /// Where the UI stands, away from the battlefield; its camera "Camera" (drawn over the main one, UI layer only)
    /// looks at it from 100 in front, one unit a screen pixel.
    /// </summary>
    public static readonly Vector3 Position = new Vector3(0, 5000, 0);

    /// <summary>Builds the object "UI" with the children LevelUIManager and the in-level scripts look up.</summary>
    public static GameObject Build()
    {
        GameObject ui = Add(null, "UI", 0, 0, typeof(LevelUIManager), typeof(PauseBS));
        ui.transform.position = Position;
        Camera cam = Add(ui, "Camera", 0, 0, typeof(Camera)).GetComponent<Camera>();
        cam.transform.localPosition = new Vector3(0, 0, -100);
        cam.orthographic = true;
        cam.orthographicSize = 360;
        cam.depth = 1;
        cam.cullingMask = 1 << 20;

        GameObject center = Add(ui, "centerUI", 0, 0);
        Add(center, "Fade", 0, 0, typeof(UISprite));
        Add(Add(center, "LoadingLevelPanel", 0, 0, typeof(LoadingLevelPanelScript)), "Loading_TF", 0, 0, typeof(UILabel));
        Add(center, "mainTitleTF", 0, 200, typeof(UILabel));
        foreach (Type script in new[] { typeof(BankWindowScript), typeof(LevelUpWindowScript), typeof(PauseWindowScript), typeof(GameOverWindowScript) }) {
            GameObject window = Add(center, script.Name.Replace("Script", ""), 0, 0, script);
            Button(window, "BtnClose", 250, 150);
            Add(window, "titleTF", 0, 150, typeof(UILabel));
            Add(window, "linesTF", 0, 0, typeof(UILabel));
        }
        Add(center, "FirstCaptureText", 0, 100, typeof(UILabel), typeof(FirstCaptureTextBS));
        Add(center, "CorrectWrongText", 0, 50, typeof(UILabel), typeof(CorrectWrongText));
        Add(center, "ColonFlyText", 0, 0, typeof(UILabel), typeof(ColonFlyText));

        GameObject top = Add(ui, "topUI", 0, 320);
        Add(top, "LevelTimer", 0, 0, typeof(UILabel), typeof(LevelTimer));
        Add(top, "ChessModeText", 0, -40, typeof(UILabel), typeof(ChessModeText));
        Button(top, "PauseBtn", 580, 0);
        string[] tests = { "winTestBtn", "looseTestBtn", "levelupTestBtn", "bankTestBtn" };
        for (int i = 0; i < tests.Length; i++)
            Button(top, tests[i], -580 + i * 100, 0);

        GameObject skills = Add(Add(ui, "rightUI", 580, 0), "Skills", 0, 0);
        for (int i = 1; i <= 3; i++) {
            GameObject skill = Button(skills, "Skill" + i, 0, 150 - i * 100);
            Add(skill, "CountLabel", 0, 0, typeof(UILabel));
            Add(skill, "CoolDown", 0, 0, typeof(UIFilledSprite), typeof(CoolDownScript));
        }

        GameObject state = Add(Add(ui, "bottomUI", 0, -320), "StatePanel", 0, 0);
        Add(state, "PlayerUnits", -200, 0, typeof(UILabel));
        Add(state, "EnemyUnits", 200, 0, typeof(UILabel));
        Add(state, "Balance", 0, 0, typeof(UIFilledSprite));

        Add(Add(ui, "GameManagers", 0, 0), "DomeAttackManager", 0, 0, typeof(DomeAttackBS));

        // Outside centerUI: LevelUIManager registers only the windows WindowManager opens by name.
        GameObject achieve = Add(ui, "AchieveWindow", 0, 0, typeof(AchieveWindow));
        foreach (string n in new[] { "titleTF", "textTF", "rewardTF" })
            Add(achieve, n, 0, 0, typeof(UILabel));
        foreach (string n in new[] { "iconSpr", "crystalSpr", "starSpr" })
            Add(achieve, n, 0, 0, typeof(UISprite));
        Button(achieve, "BtnClose", 250, 150);
        return ui;
    }

    /// <summary>A child on the UI layer (20) at (x, y) in screen pixels from its parent.</summary>
    static GameObject Add(GameObject parent, string name, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type c in components)
            go.AddComponent(c);
        go.layer = 20;
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A tappable sprite, 80 pixels square.</summary>
    static GameObject Button(GameObject parent, string name, float x, float y)
    {
        GameObject button = Add(parent, name, x, y, typeof(UISprite), typeof(BoxCollider));
        button.GetComponent<BoxCollider>().size = new Vector3(80, 80, 1);
        return button;
    }
}
