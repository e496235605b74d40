// Stand-in for NGUI: tweens (UITweener, TweenAlpha/Position/Scale/Rotation) that jump to their end values when played
using UnityEngine;

// An enabled tween is playing: on its next Update it lands on its end (`to` forward, `from` in reverse) and
// disables itself. PlayForward, Toggle and Begin land at once.
public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    private float mFactor;
    private bool mForward = true;

    public void PlayForward()
    {
        Play(true);
    }

    private void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
        Finish();
    }

    // Plays backwards from the end it is at, forwards from the start.
    public void Toggle()
    {
        Play(mFactor <= 0f);
    }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    protected void Update()
    {
        Finish();
    }

    private void Finish()
    {
        mFactor = mForward ? 1f : 0f;
        OnUpdate(mFactor);
        enabled = false;
    }

    // Sets the tweened value: `from` at factor 0, `to` at factor 1.
    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        return comp;
    }
}

// Drives the alpha of the widget or panel on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    private float mAlpha = 1f;

    public float value
    {
        get
        {
            UIRect rect = GetComponent<UIRect>();
            return rect != null ? rect.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            UIRect rect = GetComponent<UIRect>();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = factor > 0f ? to : from;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.PlayForward();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = factor > 0f ? to : from;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.PlayForward();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = factor > 0f ? to : from;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.PlayForward();
        return comp;
    }
}

// `from` and `to` are Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(factor > 0f ? to : from);
    }
}
