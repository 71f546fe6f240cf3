using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HealthPositionScript : UnityEngine.MonoBehaviour
{
    public int max_health;
    public void UpdateMaxHealth(int health) { }
    public void UpdateHealth(int health) { }
    public void Hide() { }
}
