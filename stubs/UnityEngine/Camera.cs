// Stand-in for the Unity engine: cameras and their projections. Skeleton.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main;
        public static Camera mainCamera;
        public static Camera[] allCameras;
        public float orthographicSize { get; set; }
        public Ray ScreenPointToRay(Vector3 position) { return default; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return default; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return default; }
    }
}
