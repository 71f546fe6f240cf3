using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// End-of-level window for a win or a loss: the title "titleTF" and one line a row in "linesTF"
/// (name, value and points; a loser's rows score nothing). Its button leads back to the map.
/// </summary>
public class GameOverWindowScript : BaseWindowScript
{
    public bool winner;

    private string _lines = string.Empty;

    void Start()
    {
        Init();
        AddFuncToButton(Util.GetChildByName(transform, "BtnClose"), OnCloseBtnClicked);
    }

    /// <summary>
    /// Adds a row; the total row is set apart by an empty line, and a winner's total is added to the
    /// player's experience.
    /// </summary>
    public void AddLineData(string name, string value, int points, bool total = false)
    {
        _lines += (total ? "\n" : string.Empty) + name + " " + value + " " + (winner ? points : 0) + "\n";
        if (total && winner)
        {
            UserDataStorage.exp += points;
        }
    }

    public override void Show()
    {
        Util.GetChildByName(transform, "titleTF").GetComponent<UILabel>().text = Localization.instance.Get(winner ? "#Victory" : "#Defeat");
        Util.GetChildByName(transform, "linesTF").GetComponent<UILabel>().text = _lines;
        _lines = string.Empty;
        base.Show();
    }

    public override void OnCloseBtnClicked()
    {
        Hide();
        SceneManager.LoadLocation(true);
    }
}
