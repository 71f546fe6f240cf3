using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameOverWindowScript : BaseWindowScript
{
    public bool winner;
    public void AddLineData(string name, string value, int points, bool total = false) { }  // called with 3 and 4 arguments
}
