using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MovieDomeParameters : UnityEngine.MonoBehaviour
{
    public SquadData.OwnerType defaultOwner;
    public float units;
    public float max_units;
    public SquadData.SquadType type;
}
