// Stand-in for the Unity engine: renderers, materials, textures, text assets, animation, navigation, particles
// and Resources.Load. Nothing is drawn, played or baked; they keep their state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] shared = new Material[0];
        [NonSerialized] Renderer materialsOwner;

        /// <summary>This renderer's own copy of its first material (made on first use, as in Unity).</summary>
        public Material material {
            get { return materials.Length > 0 ? shared[0] : null; }
            set { materials = new[] { value }; }
        }

        /// <summary>This renderer's own copies of its materials.</summary>
        public Material[] materials {
            get {
                if (materialsOwner != this) {
                    if (shared.Length == 0) shared = new[] { new Material() };
                    for (int i = 0; i < shared.Length; i++)
                        if (shared[i] != null) shared[i] = new Material(shared[i]);
                    materialsOwner = this;
                }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); materialsOwner = this; }
        }
    }

    public partial class Material : Object
    {
        internal Material() { name = "Blank material"; }

        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    public partial class Texture : Object { }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public partial class TextAsset : Object { public string text = ""; }

    /// <summary>Remembers the clip it plays; nothing moves.</summary>
    public sealed partial class Animation : Behaviour
    {
        [NonSerialized] string playing;
        public void CrossFade(string animation) { playing = animation; }
        public void Stop() { playing = null; }
    }

    /// <summary>Walks its object straight toward the destination at its speed, each frame.</summary>
    public sealed partial class NavMeshAgent : Behaviour
    {
        [NonSerialized] bool walking;
        internal float speed { get; set; } = 3.5f;
        internal Vector3 destination { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            walking = true;
            return true;
        }

        public void Stop() { walking = false; }

        void Update()
        {
            if (!walking) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (transform.position == destination) walking = false;
        }
    }

    public sealed partial class ParticleSystem : Component { }

    public sealed partial class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>What the host registered for the path; else the text of Resources/path.xml|.txt|.html beside the
        /// game; else a blank placeholder of the type (a GameObject prefab when any type will do) named after the
        /// path's last part.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            var key = path + "|" + systemTypeInstance.FullName;
            if (loaded.TryGetValue(key, out asset)) return asset;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".xml", ".txt", ".html" }) {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                    if (asset != null) break;
                }
            if (asset == null) {
                var type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
                asset = type == typeof(GameObject) ? new GameObject(name, false) : (Object)Activator.CreateInstance(type, true);
                asset.name = name;
            }
            return loaded[key] = asset;
        }
    }
}
