using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StandartMovie : Movie
{
    public static StandartMovie instance;
    public static bool IsPlaying() { return default; }
}
