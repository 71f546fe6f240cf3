using UnityEngine;

/// <summary>
/// Offers the premium account. No store answers here, so buying fails: the window closes and the
/// error window reports the failed purchase.
/// </summary>
public class PremiumAccountWindowScript : BaseWindowScript
{
    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
        AddFuncToButton(Util.GetChildByName(transform, "BuyBtn"), OnBuyBtnClicked);
    }

    void OnBuyBtnClicked()
    {
        Hide();
        ErrorWindowScript.ShowErrorWindow(ErrorWindowScript.ERROR_TYPE.PURCHASE_FAILED);
    }
}
