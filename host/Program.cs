// The start: Unity's part (scene loader, UI root, frame loop on the simulated clock), printing the log and scene stack.
// Usage: dotnet run --project host [-- <server url, e.g. http://127.0.0.1:5123> [<seconds, default 15>]]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Saved data goes in a "game" folder under the user's local application data.
        // CreateDirectory leaves an existing folder untouched, so a second run keeps its files.
        EngineHost.PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        EngineHost.ServerUrl = args.Length > 0 ? args[0] : null;
        // With no arguments there is no server and the run lasts 15 simulated seconds. A second
        // argument that is not a number makes float.Parse throw before anything starts.
        float seconds = args.Length > 1 ? float.Parse(args[1]) : 15f;
        Debug.Echo = true;
        EngineHost.Reset();

        GameScenes.Register();
        GameScenes.CreateUIRoot();
        UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.logo);

        string shown = null;
        EngineHost.RunUntil(() =>
        {
            string stack = BCSceneManager.Instance.CurrentSceneName + " (" + BCSceneManager.Instance.SceneCount() + " on the scene stack)";
            // A line is printed only when this text changes. Because the text holds both the scene
            // name and the stack depth, pushing another scene with the same name still prints.
            if (stack != shown)
            {
                shown = stack;
                Console.WriteLine("[" + Time.time.ToString("0.0") + " s] scene: " + stack);
            }
            return false;
        }, seconds);

        Console.WriteLine("music: " + FenbeNia.UIManagerBase<UIManager>.music + ", BP " + PDataBase.wealth[0].Value + ", cash " + PDataBase.wealth[1].Value);
        // By default GetComponentsInChildren skips inactive objects, so popups built closed are
        // not listed here.
        foreach (Transform tr in BCSceneManager.Instance.CurrentScene.GetComponentsInChildren<Transform>())
        {
            if (tr.name.StartsWith("Panel_"))
            {
                Console.WriteLine("open popup: " + tr.name);
            }
        }
    }
}
