// Stand-in for NGUI: NGUITools.AddChild and Localization.Get (from Resources/Localization.txt)
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // Instantiates the prefab under the parent, at the parent's origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}

// Resources/Localization.txt: one `key,value` a line (the value runs to the line's end; "\n" in it is a line break).
public static class Localization
{
    private static Dictionary<string, string> mDict;

    public static string Get(string key)
    {
        if (mDict == null)
        {
            mDict = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int comma = line.IndexOf(',');
                if (comma > 0)
                {
                    mDict[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
        string val;
        return mDict.TryGetValue(key, out val) ? val : key;
    }
}
