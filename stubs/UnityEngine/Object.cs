// Stand-in for the Unity engine (UnityEngine): Object with Unity's null semantics, Instantiate, Destroy and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Object gives each engine object an instance id and Unity's null rules: a destroyed object
    /// compares equal to null and converts to false. Destroy queues objects in
    /// EngineHost.toDestroy, and DestroyImmediate hands them to EngineHost.Kill at once. The
    /// finders scan EngineHost.objects for active GameObjects. Instantiate clones a GameObject
    /// tree, remaps references into it and registers the copies.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        // A component's name is its GameObject's.
        Object Owner
        {
            get { return this is Component ? ((Component)this).go : this; }
        }

        public string name
        {
            get { return Owner.objName; }
            set { Owner.objName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return id;
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static void Destroy(Object obj)
        {
            if (Alive(obj) && !EngineHost.toDestroy.Contains(obj))
            {
                EngineHost.toDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!Alive(obj))
            {
                return;
            }
            if (obj is GameObject)
            {
                EngineHost.Kill((GameObject)obj, true);
            }
            else if (obj is Component)
            {
                EngineHost.Kill((Component)obj, true);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null)
            {
                go.keep = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.activeInHierarchy)
                {
                    Component c = go.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            found.Add((T)(Object)c);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        // Deep clone of the GameObject tree: each component is copied field by field, then every
        // reference into the original tree is pointed at its copy, as Unity does.
        public static GameObject Instantiate(GameObject src)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component)
                {
                    Remap(o, map);
                }
            }
            foreach (Object o in map.Values)
            {
                if (o is GameObject)
                {
                    EngineHost.objects.Add((GameObject)o);
                }
            }
            EngineHost.Activation(root, false);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.activeSelf = src.activeSelf;
            go.layer = src.layer;
            map[src] = go;
            go.components.Clear();
            foreach (Component c in src.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the others at their
                // defaults.
                Component copy = (Component)c.MemberwiseClone();
                copy.id = ++nextId;
                copy.go = go;
                copy.awoken = false;
                copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            Transform t = go.transform;
            t.parentT = null;
            t.children = new List<Transform>();
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(t);
            }
            return go;
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t == typeof(Transform))
                {
                    break;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v is Object && map.ContainsKey((Object)v))
                    {
                        f.SetValue(copy, map[(Object)v]);
                    }
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length && a.Rank == 1; i++)
                        {
                            Object o = a.GetValue(i) as Object;
                            if (!ReferenceEquals(o, null) && map.ContainsKey(o))
                            {
                                a.SetValue(map[o], i);
                            }
                        }
                        f.SetValue(copy, a);
                    }
                    else if (v is IList && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList list = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in (IList)v)
                        {
                            Object o = item as Object;
                            list.Add(!ReferenceEquals(o, null) && map.ContainsKey(o) ? map[o] : item);
                        }
                        f.SetValue(copy, list);
                    }
                }
            }
        }
    }
}
