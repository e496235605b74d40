// The download scene: the progress bar, the download cat with its ball, the potion picture and the cat paws.
using UnityEngine;

public static partial class GameScenes
{
    static void download(GameObject root)
    {
        Scene_download download = root.AddComponent<Scene_download>();
        download.bar = Add<UISlider>(root, "bar");
        download.lblCnt = Add<UILabel>(root, "lblCnt");
        download.sp2d = Add<UI2DSprite>(root, "sp2d");
        download.lblPotionDesc = Add<UILabel>(root, "lblPotionDesc");
        download.lblPotionDesc.gameObject.AddComponent<TweenAlpha>();

        UI_Cat cat = Cat(root, "cat4Download");
        // Cat builds the bubble inactive, and it is switched on here before its label is looked
        // up. The scene also reuses the cat's two ball renderers instead of making its own.
        cat.ment.SetActive(true);
        download.ball = cat.ball;
        download.lblCatMent = cat.ment.GetComponentInChildren<UILabel>();

        download.trCatpawParent = Add(root, "catpaw").transform;
        // There are four paws, "catpaw0" to "catpaw3". Each is a sprite with its own alpha tween,
        // under the parent whose transform the scene keeps.
        for (int i = 0; i < 4; i++)
        {
            GameObject paw = Add(download.trCatpawParent.gameObject, "catpaw" + i);
            paw.AddComponent<UISprite>();
            paw.AddComponent<TweenAlpha>();
        }
    }
}
