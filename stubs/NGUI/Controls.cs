// Stand-in for NGUI: controls (buttons, toggles with groups, progress bars and sliders, inputs, localize, animated alpha)
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    protected State mState = State.Normal;

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }
}

// The button's sprite (UISprite or UI2DSprite on the same object) shows the normal sprite.
public class UIButton : UIButtonColor
{
    private string mNormalSprite;
    private Sprite mNormalSprite2D;

    // Until it is set, the normal sprite is the one the button's sprite shows.
    public string normalSprite
    {
        get
        {
            UISprite sp = GetComponent<UISprite>();
            return mNormalSprite == null && sp != null ? sp.spriteName : mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sp = GetComponent<UISprite>();
            if (sp != null)
            {
                sp.spriteName = value;
            }
        }
    }

    public Sprite normalSprite2D
    {
        get { return mNormalSprite2D; }
        set
        {
            mNormalSprite2D = value;
            UI2DSprite sp = GetComponent<UI2DSprite>();
            if (sp != null)
            {
                sp.sprite2D = value;
            }
        }
    }
}

// As in NGUI, `list` holds the enabled toggles of active objects; turning one on turns off the others of its group there.
public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();

    public int group;
    private bool mIsActive;

    protected void OnEnable()
    {
        list.Add(this);
    }

    protected void OnDisable()
    {
        list.Remove(this);
    }

    public bool value
    {
        get { return mIsActive; }
        set
        {
            mIsActive = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in list)
                {
                    if (other != this && other.group == group)
                    {
                        other.mIsActive = false;
                    }
                }
            }
        }
    }
}

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }
}

// Sets the label on the same object to the localized text of `key`.
public class UILocalize : MonoBehaviour
{
    public string key;

    protected void OnEnable()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null && !string.IsNullOrEmpty(key))
        {
            lbl.text = Localization.Get(key);
        }
    }
}

// Drives the alpha of the widget or panel on the same object.
public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    protected void LateUpdate()
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = alpha;
        }
    }
}
