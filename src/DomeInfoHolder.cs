using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the towers' info panels and the squads' counters in the level UI, and keeps each over
/// its place in the world: a world point goes through the main camera to the screen and from
/// there through the UI camera. There is none outside levels, so towers wait for it.
/// </summary>
public class DomeInfoHolder : MonoBehaviour
{
    static DomeInfoHolder _instance;

    /// <summary>Panels sit this far over their tower's text holder.</summary>
    public Vector3 offset = new Vector3(0, 12, 0);

    Hashtable _panels = new Hashtable();
    Camera _ui_camera;

    void Awake()
    {
        _instance = this;
    }

    public static DomeInfoHolder GetInstance()
    {
        return _instance;
    }

    public static void ResetDomeHolder()
    {
        _instance = null;
    }

    public void ConnectDome(DomeBehaviourScript dome, DomeInfoBS info)
    {
        info.transform.parent = transform;
        _panels[dome] = info;
        Place(info.transform, dome.textHolder.transform.position + offset);
    }

    public void NumberConnect(SquadTooltippBS tooltip)
    {
        tooltip.transform.parent = transform;
    }

    public void MoveSquadNumber(SquadTooltippBS tooltip, Vector3 pos)
    {
        Place(tooltip.transform, pos);
    }

    void LateUpdate()
    {
        foreach (DictionaryEntry e in _panels)
            Place(((DomeInfoBS)e.Value).transform, ((DomeBehaviourScript)e.Key).textHolder.transform.position + offset);
    }

    void Place(Transform t, Vector3 world)
    {
        if (_ui_camera == null) _ui_camera = Util.GetCamByName("Camera");
        Vector3 pos = _ui_camera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(world));
        pos.z = transform.position.z;
        t.position = pos;
    }
}
