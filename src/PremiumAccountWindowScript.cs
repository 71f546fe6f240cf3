using UnityEngine;

/// <summary>
/// Offers the premium account: it shows, and its close button hides it.
/// </summary>
public class PremiumAccountWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }
}
