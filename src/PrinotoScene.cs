/*
 * Holds an empty scene component and a layer type. The layer registers itself with the current
 * scene when enabled, and when ended it hides or destroys itself and closes the related popup.
 */
using System.Linq;
using UnityEngine;
using FenbeNia;


public class PrinotoScene : MonoBehaviour
{

}

public class PrinotoLayer : BCLayer
{

    public bool destroy = false;

    public void OnEnable()
    {
        // Registers only when a scene exists, so layers enabled before any scene stay
        // unregistered.
        if (BCSceneManager.Instance.SceneCount() > 0)
        {
            BCSceneManager.Instance.AddLayerForCurrentScene(this);
        }
    }

    public override void EndLayer()
    {
        base.EndLayer();

        if (!gameObject)
            return;

        gameObject.SetActive(false);

        // Unity runs Destroy at frame end, so the name checks below still read this object.
        if (this.destroy)
            Destroy(this.gameObject);

        if (this.gameObject.name.Contains("Panel_puCharge"))
        {
            PrinoToSingletonNewGameObject<UIManager>.Instance.OnClick(new GameObject("closePuCharge"));
        }
        else if (UIManager.IsPuName("Panel_puSetting"))
        {
            UIManager.ClosePu(0);
        }
        else if (UIManager.IsPuName("Panel_puEvent"))
        {
            UIManager.ClosePu(0);
            BC21ADLib.ReqADIcon(false);
        }

    }

}
