using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// A granted reward flying off: its labels show "+reward" while it rises, then it removes itself.
/// </summary>
public class FlyingReward : MonoBehaviour
{
    public int reward;

    void Start()
    {
        foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>())
        {
            label.text = "+" + reward;
        }
        HOTween.To(transform, 1f, new TweenParms().Prop("position", transform.position + new Vector3(0, 100, 0)).OnComplete(OnFlown));
    }

    void OnFlown()
    {
        Destroy(gameObject);
    }
}
