using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Price widget: the amount in _txt beside the star or crystal icon (activations show no icon).
/// A disabled price is hidden; at max level the word max replaces the price.
/// </summary>
public class PriceBS : MonoBehaviour
{
    public UserDataStorage.MoneyType _money_type;
    public UILabel _txt;
    public GameObject _star;
    public GameObject _crystal;

    private int _price;
    private bool _enabled = true;
    private bool _max;

    public void SetData(UserDataStorage.MoneyType type, int price)
    {
        _money_type = type;
        _price = price;
        Refresh();
    }

    public void SetEnabled(bool enabled)
    {
        _enabled = enabled;
        Refresh();
    }

    public void SetMaxState()
    {
        _max = true;
        _txt.color = LabItemBS.MAX_LABEL_COLOR;
        Refresh();
    }

    public void unsetMaxState()
    {
        _max = false;
        Refresh();
    }

    /// <summary>
    /// White when the player can pay, red when not.
    /// </summary>
    public void SetEnoughtColor(bool enough)
    {
        _txt.color = enough ? Color.white : LabItemBS.RED_COLOR;
    }

    void Refresh()
    {
        _txt.text = _max ? Localization.instance.Get("#max") : _price.ToString();
        _txt.enabled = _enabled || _max;
        _star.active = _enabled && !_max && _money_type == UserDataStorage.MoneyType.STARS;
        _crystal.active = _enabled && !_max && _money_type == UserDataStorage.MoneyType.CRYSTAL;
    }
}
