using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BaseWindowScript : UnityEngine.MonoBehaviour
{
    public delegate void ButtonFunc();                              // NAME INVENTED (System.Action would do)
    public UnityEngine.Camera camera;
    public UnityEngine.GameObject fade;
    public bool isShown;
    public UnityEngine.Transform downPositionContainer;
    public UnityEngine.Vector3 hiddenDownContainerPos;
    public Holoville.HOTween.EaseType downObjectsEaseType;
    public void Init() { }
    public virtual void Show() { }
    public void Show(UnityEngine.GameObject[] delayedChildren) { }
    public virtual void Hide() { }
    public virtual void OnCloseBtnClicked() { }
    protected virtual void OnCompleteWindowShow() { }
    protected virtual void OnCompleteWindowHide() { }
    public void AddFuncToButton(UnityEngine.GameObject button, ButtonFunc func) { }
    public void RemoveFuncFromButton(UnityEngine.GameObject button) { }
    public static void showSpark(UnityEngine.GameObject target, string effectName) { }
}
