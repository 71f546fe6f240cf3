using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Base of every pop-up window. Init hides it; Show grows it in with the fade behind it and the
/// bottom container sliding up from hiddenDownContainerPos, Hide shrinks it away again (HOTween);
/// OnCompleteWindowShow and OnCompleteWindowHide run when those motions end. A button bound with
/// AddFuncToButton runs its function when clicked.
/// </summary>
public class BaseWindowScript : MonoBehaviour
{
    public delegate void ButtonFunc();
    public Camera camera;
    /// <summary>
    /// Shown behind the window while it is open.
    /// </summary>
    public GameObject fade;
    public bool isShown;
    public Transform downPositionContainer;
    public Vector3 hiddenDownContainerPos;
    public EaseType downObjectsEaseType;

    /// <summary>
    /// Seconds the show and hide motions take.
    /// </summary>
    const float MOTION_TIME = 0.3f;

    private bool _remembered;
    private Vector3 _shownScale;
    private Vector3 _shownDownPos;
    private Dictionary<GameObject, ButtonFunc> _buttons = new Dictionary<GameObject, ButtonFunc>();

    /// <summary>
    /// Hides the window unless it has already been asked to show.
    /// </summary>
    public void Init()
    {
        Remember();
        if (!isShown)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The window's full size and the bottom container's resting place, taken before the first motion.
    /// </summary>
    void Remember()
    {
        if (_remembered)
        {
            return;
        }
        _remembered = true;
        _shownScale = transform.localScale;
        if (downPositionContainer != null)
        {
            _shownDownPos = downPositionContainer.localPosition;
        }
    }

    public virtual void Show()
    {
        Show(null);
    }

    /// <summary>
    /// Shows the window; the delayed children stay inactive while it grows.
    /// </summary>
    public void Show(GameObject[] delayedChildren)
    {
        Remember();
        isShown = true;
        gameObject.SetActive(true);
        if (delayedChildren != null)
        {
            foreach (GameObject child in delayedChildren)
            {
                child.SetActiveRecursively(false);
            }
        }
        if (fade != null)
        {
            fade.active = true;
        }
        transform.localScale = Vector3.zero;
        HOTween.To(transform, MOTION_TIME, new TweenParms().Prop("localScale", _shownScale).Ease(EaseType.EaseOutBack).OnComplete(OnCompleteWindowShow));
        if (downPositionContainer != null)
        {
            downObjectsEaseType = EaseType.EaseOutCubic;
            downPositionContainer.localPosition = hiddenDownContainerPos;
            HOTween.To(downPositionContainer, MOTION_TIME, new TweenParms().Prop("localPosition", _shownDownPos).Ease(downObjectsEaseType));
        }
    }

    public virtual void Hide()
    {
        isShown = false;
        HOTween.To(transform, MOTION_TIME, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInCubic).OnComplete(OnCompleteWindowHide));
        if (downPositionContainer != null)
        {
            HOTween.To(downPositionContainer, MOTION_TIME, new TweenParms().Prop("localPosition", hiddenDownContainerPos).Ease(downObjectsEaseType));
        }
    }

    public virtual void OnCloseBtnClicked()
    {
        Hide();
    }

    /// <summary>
    /// Runs when the show motion has ended.
    /// </summary>
    protected virtual void OnCompleteWindowShow() { }

    /// <summary>
    /// Runs when the hide motion has ended: the window and the fade go away and the next queued
    /// window opens. A window shown again meanwhile stays.
    /// </summary>
    protected virtual void OnCompleteWindowHide()
    {
        if (isShown)
        {
            return;
        }
        gameObject.SetActive(false);
        if (fade != null)
        {
            fade.active = false;
        }
        WindowManager.OnWindowClosed(this);
    }

    /// <summary>
    /// A click on button runs func; a second binding replaces the first. The button's ButtonListener
    /// (added when it has none) sends the click here.
    /// </summary>
    public void AddFuncToButton(GameObject button, ButtonFunc func)
    {
        _buttons[button] = func;
        ButtonListener listener = button.GetComponent<ButtonListener>();
        if (listener == null)
        {
            listener = button.AddComponent<ButtonListener>();
        }
        listener.receiver = gameObject;
    }

    public void RemoveFuncFromButton(GameObject button)
    {
        _buttons.Remove(button);
    }

    protected void ButtonClick(GameObject button)
    {
        ButtonFunc func;
        if (_buttons.TryGetValue(button, out func))
        {
            func();
        }
    }

    /// <summary>
    /// Puts the effect Resources "Effects/&lt;effectName&gt;" on the target.
    /// </summary>
    public static void showSpark(GameObject target, string effectName)
    {
        GameObject spark = (GameObject) Instantiate(Resources.Load("Effects/" + effectName));
        spark.name = effectName;
        spark.transform.parent = target.transform;
        spark.transform.localPosition = Vector3.zero;
    }
}
