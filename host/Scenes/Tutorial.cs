// The tutorial panel prefab that ingame, lobby, choice and storyList add while the first tutorial runs.
using UnityEngine;
using FenbeNia;

public static partial class GameScenes
{
    /// <summary>
    /// Registers the tutorial panel; the arrows are shown in child order, one for each table step of type 1 or 2.
    /// </summary>
    static void TutorialPrefab()
    {
        GameObject panel = new GameObject("Panel_Tutorial");
        panel.SetActive(false);
        UI_Tutorial tutorial = panel.AddComponent<UI_Tutorial>();
        tutorial.puTutorial_go = Add(panel, "puTutorial", false);
        Add(tutorial.puTutorial_go, "nextTutorial");
        GameObject bubble = Add(tutorial.puTutorial_go, "bubble");
        tutorial.puTutorial_sp2d = Add<UI2DSprite>(bubble, "chr");
        tutorial.puTutorial_lbl = Add<UILabel>(bubble, "ment");
        tutorial.puTutorial_sp = new Sprite[] { Resources.Load<Sprite>("image/tutorial/chr0"), Resources.Load<Sprite>("image/tutorial/chr1") };
        Add(panel, "skipTutorial");

        tutorial.trStepParent = Add(panel, "steps").transform;
        int arrows = 0;
        foreach (XMLTable.TutorialTable step in XMLTableManager.Load<XMLTable.TutorialTable>(null))
        {
            if (step.type != 0)
            {
                Add(tutorial.trStepParent.gameObject, "arrow" + arrows++, false);
            }
        }
        EngineHost.RegisterPrefab("prefab/Panel_Tutorial", panel);
    }
}
