using UnityEngine;

/// <summary>
/// The window a tapped map level opens (Level.OnVirtualClick fills the fields): the level's name
/// and mode, and the play button that starts the level's scene in that mode.
/// </summary>
public class NGameWindowScript : BaseWindowScript
{
    public string level_name;
    public int level_number;
    public Level level;
    public Level.LevelMode mode;

    void Start()
    {
        Init();

        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
        AddFuncToButton(Util.GetChildByName(transform, "PlayBtn"), OnPlayBtnClicked);
    }

    public override void Show()
    {
        base.Show();

        Util.GetChildByName(transform, "titleTF").GetComponent<UILabel>().text = level_name;
        Util.GetChildByName(transform, "ModeIcon").GetComponent<UISprite>().spriteName = IconModeData.GetNormalName(mode);
    }

    /// <summary>
    /// The level scene is named "Level_map_" + level number; LevelInitiator takes the level from
    /// CurrentLevelData and, started not normal, the mode from UserDataStorage.
    /// </summary>
    void OnPlayBtnClicked()
    {
        CurrentLevelData.current = new CurrentLevelData();
        CurrentLevelData.current.level_number = level_number;
        CurrentLevelData.current.real_level_number = level.number_real;
        UserDataStorage.mode = mode;
        LevelInitiator.StartNormal(false);
        Application.LoadLevel("Level_map_" + level_number);
    }
}
