using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Util
{
    public struct MouseObjInfo
    {
        public UnityEngine.GameObject gameObj;
        public UnityEngine.GameObject[] gameObjs;
    }
    public static UnityEngine.GameObject GetChildByName(UnityEngine.Transform parent, string name) { return default; }
    public static UnityEngine.GameObject GetChildByNameRecursively(UnityEngine.Transform parent, string name) { return default; }
    public static UnityEngine.GameObject GetChildByNameHierarchy(UnityEngine.Transform parent, string path) { return default; }
    public static UnityEngine.GameObject GetParentByPartOfName(UnityEngine.Transform child, string part) { return default; }
    public static bool IsParent(UnityEngine.Transform child, string parentName) { return default; }
    public static void ActivateObject(UnityEngine.GameObject obj) { }
    public static void DeactivateObject(UnityEngine.GameObject obj) { }
    public static void StopAllTargetAnimation(UnityEngine.GameObject obj) { }
    public static float RotateObjectByDirection(UnityEngine.Transform obj, UnityEngine.Vector3 target, float angleOffset, float y = 0) { return default; }  // called with 3 and 4 args
    public static void RotateObjectByDirectionInst(UnityEngine.Transform obj, UnityEngine.Vector3 target) { }
    public static bool GetChance(float chance) { return default; }
    public static UnityEngine.Camera GetCamByName(string name) { return default; }
    public static MouseObjInfo GetMouseObjectInfo(UnityEngine.Camera cam) { return default; }
    public static void TweenObjectAlpha(UnityEngine.GameObject obj, float time, float from, float to) { }
    public static UnityEngine.Vector3 CopyVector(UnityEngine.Vector3 v) { return default; }
}
