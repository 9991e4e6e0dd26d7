// Stand-in for NGUI's UITweener and TweenPosition, TweenAlpha, TweenScale, TweenRotation: components that move a value from `from` to `to` over `duration` seconds of the frame loop, then fire onFinished.
using System.Collections.Generic;
using UnityEngine;

// A tween runs while it is enabled: each frame (Update, with Time.deltaTime) it advances; at the end it
// sets the final value, disables itself and fires onFinished.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private bool mForward = true;

    protected virtual void Update()
    {
        if (!enabled)
        {
            return;
        }
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += mForward ? step : -step;
        bool done = mForward ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    // Plays the tween from where it is towards `to`.
    public void PlayForward()
    {
        mForward = true;
        enabled = true;
    }

    // Back to the start: the value becomes `from` (or `to` for a tween that played backwards).
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    // Sets the value for factor (0 = from, 1 = to).
    protected abstract void OnUpdate(float factor);
}

// Moves the transform's localPosition.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

// Fades the widget or panel on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect rect = GetComponent<UIWidget>();
        if (rect == null)
        {
            rect = GetComponent<UIPanel>();
        }
        if (rect != null)
        {
            rect.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

// Scales the transform's localScale.
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

// Turns the transform's local rotation between two sets of Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localEulerAngles = from * (1f - factor) + to * factor;
    }
}
