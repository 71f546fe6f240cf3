// Stand-in for the Unity engine: cameras and their projections (nothing is rendered).
using System;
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
        internal float fieldOfView = 60;
        public float depth;
        public int cullingMask = -1;
        internal float aspect { get { return (float)Screen.width / Screen.height; } }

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
                    if (c.enabled)
                        list.Add(c);
                }
                return list.ToArray();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // x, y from -1 to 1 across the screen, scaled to the view's half size and turned with the camera.
            float half = HalfHeight(position.z);
            var local = new Vector3((2 * position.x / Screen.width - 1) * half * aspect, (2 * position.y / Screen.height - 1) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            return new Vector3((local.x / (half * aspect) + 1) * Screen.width / 2, (local.y / half + 1) * Screen.height / 2, local.z);
        }

        // Half the view's height in world units at the given distance.
        float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360);
        }
    }
}
