// Stand-in for the Unity engine (UnityEngine): assets (blank placeholders), Resources, AssetBundle, renderers, colliders and Animator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
    }

    public class AnimationCurve
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public class MeshRenderer : Component
    {
        Material shared;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>
        /// The first read makes a blank Material named after this renderer, and every later read
        /// returns that same one. Unity's renderer.material instead gives this renderer its own
        /// copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (shared == null)
                {
                    shared = new Material { name = name };
                }
                return shared;
            }
        }
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    // Every state lasts `length` seconds; normalizedTime grows from Play (0) past 1 when the state is over.
    // The state a new Animator starts in counts as just finished (normalizedTime 1); tests may set normalizedTime.
    public class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public float length = 1f;
        double start = EngineHost.now - 1.0;

        public float normalizedTime
        {
            get { return (float)((EngineHost.now - start) / length); }
            set { start = EngineHost.now - value * length; }
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        /// <summary>
        /// The state name and layer are only recorded in played, and time restarts at once. Unity
        /// applies Play during the next animator update, so state info read in the same frame still
        /// shows the old state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            played.Add(stateName);
            this.normalizedTime = normalizedTime;
        }

        public void PlayInFixedTime(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = normalizedTime, length = length };
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // Prefabs come from EngineHost.RegisterPrefab, text from <output>/Resources, everything else is a blank placeholder.
        static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (EngineHost.prefabs.TryGetValue(path, out prefab))
            {
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(type);
            }
            if (type == typeof(GameObject))
            {
                return null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".txt", ".xml" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
                    }
                }
                return null;
            }
            // Unity returns null for a path with no asset, but here any type not handled above
            // comes back non-null.
            return Placeholder(type, path);
        }

        internal static Object Placeholder(Type type, string path)
        {
            string key = type.FullName + ":" + path;
            Object asset;
            if (!cache.TryGetValue(key, out asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject go = new GameObject(name, false);
                    go.asset = true;
                    go.activeSelf = false;
                    asset = type == typeof(GameObject) ? go : go.AddComponent(type);
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = name;
                }
                cache[key] = asset;
            }
            return asset;
        }
    }

    // The downloaded bundles are blank placeholder files: every asset asked for is a blank placeholder of that name.
    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)Resources.Placeholder(typeof(T), this.name + "/" + name);
        }
    }
}
