/*
 * Asks the player to unlock the island in Island_To_Unlock, where 0 means none. The unlock is
 * decided only after hiding completes, so the close and unlock buttons both hide the window and
 * differ only in whether the id is kept.
 */
using UnityEngine;

public class UnlockIslandWindowScript : BaseWindowScript 
{
    public int Island_To_Unlock = 0;
	
	public int price 
	{
		get
		{
			return LockedIslandData.GetPrice(Island_To_Unlock);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();		
		
		AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
		AddFuncToButton(Util.GetChildByName(transform, "UnlockBtn"), OnUnlockBtnClicked);
	}
	
	//Показать
	public override void Show()
	{
		base.Show();
		
		//Обновление информации
		Util.GetChildByName(transform, "UnlockIslandPrice").GetComponent<PriceBS>().SetData(UserDataStorage.MoneyType.STARS, price);
		
		Util.GetChildByName(transform, "titleTF").GetComponent<UILabel>().text = LockedIslandData.GetName(Island_To_Unlock);
	}
	
	public override void OnCloseBtnClicked ()
	{
        // Clearing the id first makes OnCompleteWindowHide do nothing.
        Island_To_Unlock = 0;
		
		Hide();
	}
	
	void OnUnlockBtnClicked()
	{
        Hide();
	}

	protected override void OnCompleteWindowHide ()
	{
		base.OnCompleteWindowHide();
		
		// Opens the island when stars cover the price and otherwise shows the no-money window,
		// then clears the id.
		if (Island_To_Unlock != 0)
		{
			if (UserDataStorage.stars >= price)
			{
				LocationMapManager.GetInstance().OpenLockedIsland(Island_To_Unlock);
			}
			else
			{
				WindowManager.ShowWindow("NoMoneyWindow", true);
			}
			
			Island_To_Unlock = 0;
		}
	}
}
