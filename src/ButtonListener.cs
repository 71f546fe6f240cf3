using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Passes NGUI's click, press and release on its object to receiver as ButtonClick, ButtonMouseDown
/// and ButtonOnRelease, each with this object. A disabled listener passes nothing.
/// </summary>
public class ButtonListener : MonoBehaviour
{
    public GameObject receiver;

    void OnClick()
    {
        Send("ButtonClick");
    }

    void OnPress(bool isDown)
    {
        Send(isDown ? "ButtonMouseDown" : "ButtonOnRelease");
    }

    void Send(string message)
    {
        if (enabled)
        {
            receiver.SendMessage(message, gameObject);
        }
    }
}
