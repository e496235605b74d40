// The scene loader: each scene name gets a root object carrying its Scene_<name> script and the objects it looks up.
using System.Reflection;
using UnityEngine;
using FenbeNia;

public static partial class GameScenes
{
    public static void Register()
    {
        EngineHost.SceneLoader = name => typeof(GameScenes).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new GameObject(name) });
    }

    /// <summary>
    /// The UI root the framework looks up; it outlives the scenes and holds the wealth labels.
    /// </summary>
    public static void CreateUIRoot()
    {
        GameObject root = new GameObject("UI Root");
        Object.DontDestroyOnLoad(root);
        root.AddComponent<UIFramework>();
        root.AddComponent<UIManager>();
        Add<UILabel>(root, "lblWealth0");
        Add<UILabel>(root, "lblWealth1");
    }

    static GameObject Add(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Add(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// A closed popup: the panel and its content (child 0), holding the named labels.
    /// </summary>
    static GameObject Popup(GameObject parent, string name, params string[] labels)
    {
        GameObject pu = Add(parent, name, false);
        GameObject content = Add(pu, "content");
        foreach (string label in labels)
        {
            Add<UILabel>(content, label);
        }
        return pu;
    }

    /// <summary>
    /// A closed popup that no button of its own dismisses: its content carries a PrinotoLayer, so that the back key ends it.
    /// </summary>
    static GameObject LayerPopup(GameObject parent, string name, params string[] labels)
    {
        GameObject pu = Popup(parent, name, labels);
        Content(pu).AddComponent<PrinotoLayer>();
        return pu;
    }

    static GameObject Content(GameObject pu)
    {
        return pu.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// The cat with its ball, item sprites, speech bubble and quest marker.
    /// </summary>
    static UI_Cat Cat(GameObject parent, string name)
    {
        GameObject go = Add(parent, name, false);
        UI_Cat cat = go.AddComponent<UI_Cat>();
        cat.ment = Add(go, "ment", false);
        Add<UILabel>(cat.ment, "lbl");
        Add(go, "quest");
        GameObject ballParent = Add(go, "ball");
        cat.ball = new MeshRenderer[] { Add<MeshRenderer>(ballParent, "ball0"), Add<MeshRenderer>(ballParent, "ball1") };
        cat.spItem = new UISprite[7];
        for (int i = 0; i < 7; i++)
        {
            cat.spItem[i] = Add<UISprite>(go, "spItem" + i);
        }
        cat.spItem[3].gameObject.AddComponent<UIButton>();
        cat.spItem[3].gameObject.AddComponent<UIEventTrigger>();
        go.AddComponent<UIPanel>();
        cat.tex0 = new Texture[10];
        cat.tex1 = new Texture[10];
        go.SetActive(true);
        return cat;
    }

    static void logo(GameObject root)
    {
        root.AddComponent<Scene_logo>().go = Add(root, "intro");
        Add(root, "brandCover");
    }

    static void main(GameObject root)
    {
        Scene_main main = root.AddComponent<Scene_main>();
        foreach (string button in new[] { "ingame", "lobby", "album", "coupon", "puName", "puSetting", "puEvent" })
        {
            Add(root, button);
        }
        Add<UIInput>(root, "couponInput");
        main.sliderOption = new UISlider[] { Add<UISlider>(root, "sliderMusic"), Add<UISlider>(root, "sliderSound"), Add<UISlider>(root, "sliderVoice") };
        Cat(Content(LayerPopup(root, "Panel_puDaily")), "cat4Pu");
        LayerPopup(root, "Panel_puSetting", "name");
        LayerPopup(root, "Panel_puBuyItem", "puBuyItem_lbl0", "puBuyItem_lbl1");
        LayerPopup(root, "Panel_puPreOrder");

        // The wealth events 3 to 7, each a row of its done mark and its button.
        GameObject eventPu = LayerPopup(root, "Panel_puEvent");
        PuWealthEvent wealthEvent = eventPu.AddComponent<PuWealthEvent>();
        wealthEvent.goClearEvent = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject row = Add(Content(eventPu), "event" + i);
            wealthEvent.goClearEvent[i] = Add(row, "clear", false);
            Add(row, ((Enums.WealthEvent)(i + 3)).ToString());
        }

        GameObject namePu = new GameObject("Panel_puName");
        namePu.SetActive(false);
        GameObject content = Add(namePu, "content");
        namePu.AddComponent<UI_puName>().myname = new UIInput[] { Add<UIInput>(content, "name0"), Add<UIInput>(content, "name1") };
        Add(content, "ok");
        EngineHost.RegisterPrefab("prefab/Panel_puName", namePu);
    }
}
