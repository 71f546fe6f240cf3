using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PriceBS : UnityEngine.MonoBehaviour
{
    public UserDataStorage.MoneyType _money_type;
    public UILabel _txt;
    public UnityEngine.GameObject _star;
    public UnityEngine.GameObject _crystal;
    public void SetData(UserDataStorage.MoneyType type, int price) { }
    public void SetEnabled(bool enabled) { }
    public void SetMaxState() { }
    public void unsetMaxState() { }
    public void SetEnoughtColor(bool enough) { }
}
