using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Random = UnityEngine.Random;

/// <summary>
/// Static helpers: finding objects by name or path, turning objects toward a point, switching
/// objects on and off, what lies under the pointer, and chances.
/// </summary>
public class Util
{
    public struct MouseObjInfo
    {
        /// <summary>
        /// The nearest object under the pointer, null when there is none.
        /// </summary>
        public GameObject gameObj;
        /// <summary>
        /// Every object under the pointer, nearest first.
        /// </summary>
        public GameObject[] gameObjs;
    }

    /// <summary>
    /// Child by name or by '/' path ("GroupLockState/GroupUnlockBtn"); null when absent.
    /// </summary>
    public static GameObject GetChildByName(Transform parent, string name)
    {
        Transform child = parent.Find(name);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// First object of that name at any depth below parent. A '.' path ("BottomLeftAnchor.BankBtn")
    /// is searched step by step, each step at any depth below the previous one.
    /// </summary>
    public static GameObject GetChildByNameRecursively(Transform parent, string name)
    {
        Transform found = parent;
        foreach (string part in name.Split('.'))
        {
            found = FindDeep(found, part);
            if (found == null)
            {
                return null;
            }
        }
        return found.gameObject;
    }

    static Transform FindDeep(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindDeep(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Child by a path of names separated by '.' ("centerUI.Fade") or '/' ("TopLeftAnchor/PremiumAccBtn"),
    /// each step a direct child; a plain name is a direct child.
    /// </summary>
    public static GameObject GetChildByNameHierarchy(Transform parent, string path)
    {
        return GetChildByName(parent, path.Replace('.', '/'));
    }

    /// <summary>
    /// The object itself or its nearest ancestor whose name contains part, in any case; null when none does.
    /// </summary>
    public static GameObject GetParentByPartOfName(Transform child, string part)
    {
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t.name.ToLower().IndexOf(part.ToLower()) > -1)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Whether any ancestor of child is named parentName.
    /// </summary>
    public static bool IsParent(Transform child, string parentName)
    {
        for (Transform t = child.parent; t != null; t = t.parent)
        {
            if (t.name == parentName)
            {
                return true;
            }
        }
        return false;
    }

    public static void ActivateObject(GameObject obj)
    {
        obj.SetActiveRecursively(true);
    }

    /// <summary>
    /// Hides the object and its children at once; a missing object (null) is ignored.
    /// </summary>
    public static void DeactivateObject(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Stops every animation on the object and its children.
    /// </summary>
    public static void StopAllTargetAnimation(GameObject obj)
    {
        foreach (Animation anim in obj.GetComponentsInChildren<Animation>())
        {
            anim.Stop();
        }
    }

    /// <summary>
    /// Turns obj about Y to face target plus angleOffset degrees (tilted by tilt about X) and returns
    /// the Y angle it was given. Angle 0 faces +z, 90 faces +x.
    /// </summary>
    public static float RotateObjectByDirection(Transform obj, Vector3 target, float angleOffset, float tilt = 0)
    {
        float angle = AngleTo(obj, target) + angleOffset;
        obj.localEulerAngles = new Vector3(tilt, angle, obj.localEulerAngles.z);
        return angle;
    }

    /// <summary>
    /// Turns obj about Y at once to face target, keeping its other angles.
    /// </summary>
    public static void RotateObjectByDirectionInst(Transform obj, Vector3 target)
    {
        Vector3 angles = obj.localEulerAngles;
        obj.localEulerAngles = new Vector3(angles.x, AngleTo(obj, target), angles.z);
    }

    static float AngleTo(Transform obj, Vector3 target)
    {
        Vector3 from = obj.position;
        return (float) (Math.Atan2(target.x - from.x, target.z - from.z) * 180 / Math.PI);
    }

    /// <summary>
    /// True with the given probability (0..1), e.g. 0.25 for one time in four.
    /// </summary>
    public static bool GetChance(float chance)
    {
        return Random.value < chance;
    }

    /// <summary>
    /// The camera on the object of that name; null when there is no such object.
    /// </summary>
    public static Camera GetCamByName(string name)
    {
        GameObject obj = GameObject.Find(name);
        return obj == null ? null : obj.GetComponent<Camera>();
    }

    /// <summary>
    /// The objects whose colliders the camera's ray through the pointer hits.
    /// </summary>
    public static MouseObjInfo GetMouseObjectInfo(Camera cam)
    {
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition));
        MouseObjInfo info = new MouseObjInfo();
        info.gameObjs = new GameObject[hits.Length];
        for (int i = 0; i < hits.Length; i++)
        {
            info.gameObjs[i] = hits[i].transform.gameObject;
        }
        info.gameObj = hits.Length > 0 ? info.gameObjs[0] : null;
        return info;
    }

    /// <summary>
    /// Fades the object's widget from one alpha to another over time seconds.
    /// </summary>
    public static void TweenObjectAlpha(GameObject obj, float time, float from, float to)
    {
        UIWidget widget = obj.GetComponent<UIWidget>();
        widget.alpha = from;
        HOTween.To(widget, time, new TweenParms().Prop("alpha", to));
    }

    public static Vector3 CopyVector(Vector3 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }
}
