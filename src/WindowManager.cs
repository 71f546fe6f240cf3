using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens the scene's pop-up windows by name, one at a time. A window is an object below this one
/// named "&lt;Name&gt;Window" and carrying the component "&lt;Name&gt;WindowScript".
/// </summary>
public class WindowManager : MonoBehaviour
{
    public static WindowManager instance;
    /// <summary>
    /// The window on screen first, then those waiting for it to close.
    /// </summary>
    public List<BaseWindowScript> windowsQueue = new List<BaseWindowScript>();

    void Awake()
    {
        instance = this;
        SceneManager.tutorWindow = GetWindow("TutorialWindow") as TutorialWindowScript;
    }

    /// <summary>
    /// The window of that name; null when this scene has none.
    /// </summary>
    public static BaseWindowScript GetWindow(string name)
    {
        GameObject window = Util.GetChildByNameRecursively(instance.transform, name);
        return window == null ? null : window.GetComponent(name + "Script") as BaseWindowScript;
    }

    /// <summary>
    /// Queued (the default), the window waits until the windows before it have closed; otherwise it
    /// opens at once in front of them, as errors and sponsor bonuses do. A window already open or
    /// waiting is not added twice.
    /// </summary>
    public static void ShowWindow(string name, bool queued = true)
    {
        BaseWindowScript window = GetWindow(name);
        List<BaseWindowScript> queue = instance.windowsQueue;
        if (queue.Contains(window))
        {
            return;
        }
        if (!queued)
        {
            queue.Insert(0, window);
            window.Show();
            return;
        }
        queue.Add(window);
        if (queue.Count == 1)
        {
            window.Show();
        }
    }

    /// <summary>
    /// Closes every open window and drops the waiting ones.
    /// </summary>
    public static void CloseAllWindows()
    {
        instance.windowsQueue.Clear();
        foreach (BaseWindowScript window in instance.gameObject.GetComponentsInChildren<BaseWindowScript>())
        {
            if (window.isShown)
            {
                window.Hide();
            }
        }
    }

    /// <summary>
    /// Called by a window once it has closed: it leaves the queue and the next waiting one opens.
    /// </summary>
    public static void OnWindowClosed(BaseWindowScript window)
    {
        if (instance == null)
        {
            return;
        }
        List<BaseWindowScript> queue = instance.windowsQueue;
        queue.Remove(window);
        if (queue.Count > 0 && !queue[0].isShown)
        {
            queue[0].Show();
        }
    }
}
