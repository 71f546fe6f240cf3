using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A button's look: at rest, under the pointer, or pressed.
/// </summary>
public enum ButtonState { normal, hover, armed }
