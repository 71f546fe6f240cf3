using UnityEngine;

/// <summary>
/// Pop-up telling that an achievement level is reached: its title, description, icon and reward.
/// Shown by UserDataStorage.AddAchiveState, through instance, so it must be in every scene where
/// achievements progress.
/// </summary>
public class AchieveWindow : BaseWindowScript
{
    public static AchieveWindow instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();

        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }

    T Child<T>(string name) where T : Component
    {
        return transform.FindChild(name).GetComponent<T>();
    }

    /// <summary>
    /// Fills the window for level of achievement id and marks it shown, so that further progress
    /// toward the same level does not show it again.
    /// </summary>
    public void showAchievement(string id, int level)
    {
        Child<UILabel>("titleTF").text = AchieveData.GetAchieveTitle(id, level);
        Child<UILabel>("textTF").text = AchieveData.GetAchieveDescr(id, level);
        Child<UILabel>("rewardTF").text = "+" + AchieveData.GetReward(id, level);
        Child<UISprite>("iconSpr").spriteName = AchieveData.GetIconSpriteName(id);

        bool crystal = AchieveData.GetRewardType(id, level) == UserDataStorage.MoneyType.CRYSTAL;
        Child<UISprite>("crystalSpr").enabled = crystal;
        Child<UISprite>("starSpr").enabled = !crystal;

        UserDataStorage.SetAchieveShowed(id);

        if (!isShown) {
            Show();
        }
    }
}
