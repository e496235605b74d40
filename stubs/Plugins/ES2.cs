// Stand-in for Easy Save 2 (ES2): one JSON file per identifier under Application.persistentDataPath
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

// Values of primitive, string and enum types, arrays of any rank of them, and objects are saved. An object is
// written and read by its fields (public and private, of those value types); it is made with its parameterless
// constructor, so its other fields keep what that gives them. Property setters are never called.
public static class ES2
{
    private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void Save<T>(T data, string identifier)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        JsonNode node = ToNode(data, typeof(T));
        File.WriteAllText(PathOf(identifier), node == null ? "null" : node.ToJsonString());
    }

    public static T Load<T>(string identifier)
    {
        return (T)FromNode(JsonNode.Parse(File.ReadAllText(PathOf(identifier))), typeof(T));
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Load<T[]>(identifier);
    }

    public static T[,] Load2DArray<T>(string identifier)
    {
        return Load<T[,]>(identifier);
    }

    public static T[,,] Load3DArray<T>(string identifier)
    {
        return Load<T[,,]>(identifier);
    }

    public static bool Exists(string identifier)
    {
        return File.Exists(PathOf(identifier));
    }

    // The file is named after the identifier, with characters unsafe in a file name %-escaped.
    private static string PathOf(string identifier)
    {
        // Unlike Easy Save 2, which reads a "?tag=" part of an identifier as a tag inside one
        // file, here the whole identifier, tag included, is escaped into the file name, so each
        // tag gets a file of its own.
        return Path.Combine(Application.persistentDataPath, Uri.EscapeDataString(identifier));
    }

    private static bool IsValue(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string);
    }

    private static bool IsSavedField(Type t)
    {
        while (t.IsArray)
        {
            t = t.GetElementType();
        }
        return IsValue(t);
    }

    private static IEnumerable<FieldInfo> SavedFields(Type t)
    {
        for (; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(FieldFlags))
            {
                if (IsSavedField(f.FieldType))
                {
                    yield return f;
                }
            }
        }
    }

    private static JsonNode ToNode(object value, Type t)
    {
        if (value == null)
        {
            return null;
        }
        if (IsValue(t))
        {
            return JsonSerializer.SerializeToNode(value, t);
        }
        if (t.IsArray)
        {
            Array arr = (Array)value;
            return ArrayToNode(arr, t.GetElementType(), 0, new int[arr.Rank]);
        }
        JsonObject obj = new JsonObject();
        foreach (FieldInfo f in SavedFields(t))
        {
            obj[f.Name] = ToNode(f.GetValue(value), f.FieldType);
        }
        return obj;
    }

    // A multi-dimensional array is written as nested JSON arrays, one level a dimension.
    private static JsonArray ArrayToNode(Array arr, Type elem, int dim, int[] idx)
    {
        JsonArray list = new JsonArray();
        for (idx[dim] = 0; idx[dim] < arr.GetLength(dim); idx[dim]++)
        {
            list.Add(dim == arr.Rank - 1 ? ToNode(arr.GetValue(idx), elem) : ArrayToNode(arr, elem, dim + 1, idx));
        }
        return list;
    }

    private static object FromNode(JsonNode node, Type t)
    {
        if (node == null)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
        if (IsValue(t))
        {
            return node.Deserialize(t);
        }
        if (t.IsArray)
        {
            int rank = t.GetArrayRank();
            int[] lengths = new int[rank];
            JsonNode level = node;
            for (int d = 0; d < rank; d++)
            {
                JsonArray a = level.AsArray();
                lengths[d] = a.Count;
                level = a.Count > 0 ? a[0] : null;
                if (level == null)
                {
                    break;
                }
            }
            Array arr = Array.CreateInstance(t.GetElementType(), lengths);
            FillArray(arr, node.AsArray(), t.GetElementType(), 0, new int[rank]);
            return arr;
        }
        object obj = Activator.CreateInstance(t, true);
        JsonObject jo = node.AsObject();
        foreach (FieldInfo f in SavedFields(t))
        {
            JsonNode fieldNode;
            if (jo.TryGetPropertyValue(f.Name, out fieldNode))
            {
                f.SetValue(obj, FromNode(fieldNode, f.FieldType));
            }
        }
        return obj;
    }

    private static void FillArray(Array arr, JsonArray list, Type elem, int dim, int[] idx)
    {
        for (idx[dim] = 0; idx[dim] < arr.GetLength(dim); idx[dim]++)
        {
            if (dim == arr.Rank - 1)
            {
                arr.SetValue(FromNode(list[idx[dim]], elem), idx);
            }
            else
            {
                FillArray(arr, list[idx[dim]].AsArray(), elem, dim + 1, idx);
            }
        }
    }
}
