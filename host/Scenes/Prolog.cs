// The prologue scene: a leaflet of seven pages, each turned by its "leaflet" button, the last ("leaflet2") ending it.
using UnityEngine;

public static partial class GameScenes
{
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
