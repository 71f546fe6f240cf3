using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marks a shop item; the hint panel tells a shown shop item from a lab item by it.
/// </summary>
public class ShopItemScript : MonoBehaviour { }
