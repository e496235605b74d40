// The boy choice scene: the scroll of the four boys with its page dots and speech bubble.
using UnityEngine;

public static partial class GameScenes
{
    static void choice(GameObject root)
    {
        TutorialPrefab();
        Scene_choice choice = root.AddComponent<Scene_choice>();
        choice.goScroll = Add(root, "scroll");
        // The spring is added switched off, so the scroll does not snap until it is enabled.
        choice.goScroll.AddComponent<SpringPanel>().enabled = false;
        GameObject grid = Add(choice.goScroll, "grid");
        grid.AddComponent<UIGrid>();
        choice.sp2dDot = new UI2DSprite[4];
        for (int i = 0; i < 4; i++)
        {
            // Boy i and dot i share the index, so the dot array lines up with the boys' chIdx
            // values 0 to 3.
            StoryBoy(grid, "boy" + i).chIdx = i;
            choice.sp2dDot[i] = Add<UI2DSprite>(root, "dot" + i);
        }
        // Index 0 is the unlit dot and index 1 the lit one.
        choice.spDot = new Sprite[] { Resources.Load<Sprite>("image/ui/dot_off"), Resources.Load<Sprite>("image/ui/dot_on") };
        choice.lblMent = Add<UILabel>(Add(root, "bubble"), "ment");
        Add(root, "back");
        Add(root, "choice");
        Add(root, "btnOfferwall", false);
    }
}
