using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gives its label the font that fits the label's current text, so it is called after the text is
/// set. The NGUI stand-in draws no text and has no fonts, so here there is no font to switch.
/// </summary>
public class UILocalizeFonts : MonoBehaviour
{
    public void Localize() { }
}
