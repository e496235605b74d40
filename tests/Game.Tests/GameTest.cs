using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from empty saves in a fresh folder, a reset engine, the host's scene loader and its UI root.
/// Exceptions thrown inside the game's messages or coroutines (logged, as Unity does) fail the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    GameServer.LocalServer server;

    protected GameTest()
    {
        EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        EngineHost.ServerUrl = null;
        EngineHost.IsDebugBuild = false;
        EngineHost.Reset();
        Restart();
        // The scenes' own statics start from their defaults too, as on a new start, whatever the test before left.
        ResetStatics(typeof(Scene_main), typeof(Scene_lobby), typeof(Scene_storyList), typeof(Scene_ingame), typeof(UI_Tutorial), typeof(DialogManager));
        GameScenes.Register();
        GameScenes.CreateUIRoot();
    }

    /// <summary>
    /// What a new start of the game does with the player data: PData's statics start empty and its
    /// static set-up runs again (field defaults, `new PDataBase()` and Init), loading everything from the saves.
    /// </summary>
    protected static void Restart()
    {
        ResetStatics(typeof(PData));
    }

    static void ResetStatics(params Type[] types)
    {
        foreach (Type type in types)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsInitOnly && !f.IsLiteral)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (type.TypeInitializer == null)
            {
                continue;
            }
            // (Reflection's Invoke of a type initializer does not run it again; a direct call does.)
            DynamicMethod cctor = new DynamicMethod("Reset", null, Type.EmptyTypes, type, true);
            ILGenerator il = cctor.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            cctor.Invoke(null, null);
        }
    }

    /// <summary>
    /// Starts the local server on a free port and points the game at it.
    /// </summary>
    protected void StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = GameServer.LocalServer.Start(port);
        EngineHost.ServerUrl = "http://127.0.0.1:" + port;
    }

    /// <summary>
    /// Loads a scene as the game does (pushed on the scene stack) and runs its first frame.
    /// </summary>
    protected static GameObject Load(UIManager.Scene scene, BCSceneManager.ACTION action = BCSceneManager.ACTION.ACTION_PUSH)
    {
        UIManager.LoadLevel(action, scene);
        EngineHost.Step();
        return GameObject.Find(scene.ToString());
    }

    /// <summary>
    /// A click as NGUI sends it: the script's OnClick gets the button (from the scene, else a new object of that name).
    /// </summary>
    protected static void Click(Component script, string button)
    {
        Click(script, Find(button) ?? new GameObject(button));
    }

    protected static void Click(Component script, GameObject button)
    {
        script.GetType().GetMethod("OnClick", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(script, new object[] { button });
    }

    /// <summary>
    /// An object of the current scene or of the UI root by name, inactive ones included.
    /// </summary>
    protected static GameObject Find(string name)
    {
        Transform tr = BCSceneManager.Instance.CurrentScene.GetComponentsInChildren<Transform>(true)
            .Concat(GameObject.Find("UI Root").GetComponentsInChildren<Transform>(true))
            .FirstOrDefault(t => t.name == name);
        return tr ? tr.gameObject : null;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        if (server != null)
        {
            server.Stop();
        }
        Assert.DoesNotContain(Debug.Errors, e => e.StartsWith("Exception"));
    }
}
