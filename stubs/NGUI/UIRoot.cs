// Stand-in for NGUI 2's panel, root and image button.
using UnityEngine;

/// <summary>Holds its widgets' clipping: x, y the centre, z, w the size.</summary>
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange { get; set; }
}

/// <summary>The top of a UI hierarchy.</summary>
public class UIRoot : MonoBehaviour
{
    /// <summary>Sends the message to every object under every active UIRoot.</summary>
    public static void Broadcast(string methodName)
    {
        foreach (UnityEngine.Object root in FindObjectsOfType(typeof(UIRoot)))
            ((UIRoot)root).BroadcastMessage(methodName);
    }
}

/// <summary>NGUI's image button; the game uses only its enabled flag.</summary>
public class UIImageButton : MonoBehaviour { }
