using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The prologue leaflet: seven pages, the first shown; each page's "leaflet" button turns it,
    /// the last page's "leaflet2" (under its page animation) leaves for regular play.
    /// </summary>
    static void prolog(GameObject root)
    {
        Scene_prolog prolog = root.AddComponent<Scene_prolog>();
        prolog.step = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            prolog.step[i] = Add(root, "step" + i, i == 0);
            Add(prolog.step[i], i < 6 ? "leaflet" : "leaflet2");
        }
        prolog.step[6].AddComponent<Animator>();
    }
}
