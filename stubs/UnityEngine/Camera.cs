// Stand-in for the Unity engine: cameras and their projections (nothing is rendered).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Looks along +z turned by its transform's rotation. Screen pixels run from 0,0 bottom-left to
    /// Screen.width x Screen.height; orthographic cameras span orthographicSize world units from the centre to the
    /// top edge, perspective ones fieldOfView degrees from bottom to top. A screen point's z is the distance along
    /// the view direction.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView = 60;
        public float depth;
        public int cullingMask = -1;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The camera on the object named "MainCamera", else the first active one.</summary>
        public static Camera main
        {
            get {
                Camera[] all = allCameras;
                return Array.Find(all, c => c.gameObject.name == "MainCamera") ?? (all.Length > 0 ? all[0] : null);
            }
        }

        public static Camera mainCamera { get { return main; } }

        /// <summary>The enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get {
                var list = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera))) {
                    var c = (Camera)o;
                    if (c.enabled && c.gameObject.activeInHierarchy)
                        list.Add(c);
                }
                return list.ToArray();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            position.z = 1;
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Axis(0, 0, 1));
            return new Ray(transform.position, ScreenToWorldPoint(position) - transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // x, y from -1 to 1 across the screen, turned into the camera's own axes.
            float x = 2 * position.x / Screen.width - 1, y = 2 * position.y / Screen.height - 1;
            float half = HalfHeight(position.z);
            return transform.position + Axis(x * half * aspect, y * half, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float x = Dot(d, Axis(1, 0, 0)), y = Dot(d, Axis(0, 1, 0)), z = Dot(d, Axis(0, 0, 1));
            float half = HalfHeight(z);
            return new Vector3((x / (half * aspect) + 1) * Screen.width / 2, (y / half + 1) * Screen.height / 2, z);
        }

        // Half the view's height in world units at the given distance.
        float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360);
        }

        Vector3 Axis(float x, float y, float z) { return transform.rotation * new Vector3(x, y, z); }

        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    }
}
