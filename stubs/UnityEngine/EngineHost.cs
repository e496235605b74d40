// Stand-in for the Unity engine (UnityEngine): the host side that Unity's player loop does (frames, messages, coroutines, Invoke, settings).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Unity picks persistentDataPath per platform and product; here it is one fixed folder
        /// under the system temp path unless a test sets it.
        /// </summary>
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string BundleIdentifier = "com.example.game";
        public static bool IsDebugBuild;
        public static string ServerUrl;
        public static Action<string> SceneLoader;
        public static readonly List<string> OpenedUrls = new List<string>();

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        internal static double now;
        internal static int frame;

        // The prefab becomes an asset (out of the scene, active, no messages); build it inactive to keep its Awake from running.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.transform.Attach(null);
            foreach (GameObject g in Tree(prefab))
            {
                objects.Remove(g);
                g.asset = true;
            }
            prefab.activeSelf = true;
            prefabs[path] = prefab;
        }

        // The Escape (back) key reads as pressed during the next Step.
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    Kill(Root(go), true);
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go, false);
            }
            toDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            prefabs.Clear();
            keys.Clear();
            OpenedUrls.Clear();
            Resources.cache.Clear();
            now = 0;
            frame = 0;
            Random.rng = new System.Random(0);
            Debug.Entries.Clear();
            Debug.Errors.Clear();
            PlayerPrefs.Load();
        }

        /// <summary>
        /// One call stands for one frame with no FixedUpdate, physics or rendering, which Unity's
        /// player loop also runs. Behaviours created during the frame are not in live, so they get
        /// their first Start on the next Step.
        /// </summary>
        public static void Step(float dt = 1f / 30f)
        {
            frame++;
            now += dt;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour)
                        {
                            live.Add((MonoBehaviour)c);
                        }
                    }
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    IEnumerator r = Call(b, "Start") as IEnumerator;
                    if (r != null)
                    {
                        StartRoutine(b, r);
                    }
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.started && Runs(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && Ready(c))
                {
                    Advance(c);
                }
            }
            routines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.ToArray())
            {
                for (int n = 0; n < 100 && invokes.Contains(p) && now >= p.due - 1e-6; n++)
                {
                    if (p.rate < 0f)
                    {
                        invokes.Remove(p);
                    }
                    p.due += p.rate;
                    if (Method(p.owner.GetType(), p.method, 0) == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                    }
                    Call(p.owner, p.method);
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.started && Runs(b))
                {
                    Call(b, "LateUpdate");
                }
            }
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                Object.DestroyImmediate(o);
            }
            keys.Clear();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step(dt);
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 30f, float dt = 1f / 30f)
        {
            double end = now + maxSeconds;
            while (!done())
            {
                if (now >= end - 1e-6)
                {
                    return false;
                }
                Step(dt);
            }
            return true;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour) || ((Behaviour)c).enabled;
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parentT != null)
            {
                t = t.parentT;
            }
            return t.gameObject;
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    list.Add(child.gameObject);
                }
            }
            return list;
        }

        // Sends Awake/OnEnable or OnDisable to every object under go whose activeInHierarchy changed.
        internal static void Activation(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (after == before)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                if (after)
                {
                    Wake(c);
                }
                else if (c.awoken)
                {
                    if (Enabled(c))
                    {
                        Call(c, "OnDisable");
                    }
                    if (c is MonoBehaviour)
                    {
                        StopRoutines((MonoBehaviour)c);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activation(child.gameObject, before && child.gameObject.activeSelf);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.destroyed && Enabled(c) && c.gameObject.activeInHierarchy)
            {
                Call(c, "OnEnable");
            }
        }

        internal static void Kill(GameObject go, bool messages)
        {
            if (go.destroyed)
            {
                return;
            }
            List<GameObject> tree = Tree(go);
            if (messages)
            {
                foreach (GameObject g in tree)
                {
                    if (g.activeInHierarchy)
                    {
                        foreach (Component c in g.components.ToArray())
                        {
                            if (c.awoken && !c.destroyed && Enabled(c))
                            {
                                Call(c, "OnDisable");
                            }
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            Call(c, "OnDestroy");
                        }
                    }
                }
            }
            go.transform.Attach(null);
            foreach (GameObject g in tree)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
                g.destroyed = true;
            }
            Forget();
        }

        internal static void Kill(Component c, bool messages)
        {
            // Unity logs an error when asked to destroy a Transform; this stub returns without a
            // message.
            if (c is Transform)
            {
                return;
            }
            if (messages && c.awoken)
            {
                if (c.gameObject.activeInHierarchy && Enabled(c))
                {
                    Call(c, "OnDisable");
                }
                Call(c, "OnDestroy");
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
            Forget();
        }

        static void Forget()
        {
            routines.ForEach(r => r.done |= r.owner.destroyed);
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        internal static void StopRoutines(MonoBehaviour b)
        {
            routines.ForEach(r => r.done |= ReferenceEquals(r.owner, b));
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, body = body };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame >= frame)
            {
                return false;
            }
            if (c.wait is WaitForSeconds)
            {
                return now >= c.wake - 1e-6;
            }
            if (c.wait is Coroutine)
            {
                return ((Coroutine)c.wait).done;
            }
            // Any other yielded value, a nested IEnumerator included, just resumes next frame.
            // Unity would run a yielded IEnumerator as a nested coroutine and wait for it, and
            // would hold WaitForEndOfFrame only until the current frame ends.
            return true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            object wait = c.body.Current;
            c.frame = frame;
            if (wait is WaitForSeconds)
            {
                c.wake = now + ((WaitForSeconds)wait).seconds;
            }
            c.wait = wait;
        }

        // Calls an instance method of any access level (inherited ones too); an exception is logged as Unity does.
        internal static object Call(Object target, string method, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), method, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            Tuple<Type, string, int> key = Tuple.Create(type, name, argc);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }
    }
}
