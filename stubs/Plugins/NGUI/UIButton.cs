// Stand-in for NGUI's UIButtonColor and UIButton: a button's state colours and sprites, its enabled state and its onClick delegates.
using System.Collections.Generic;
using UnityEngine;

// Tints tweenTarget's widget by the button's state: normal, hover, pressed or disabled.
public class UIButtonColor : MonoBehaviour
{
    protected enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;
    /// <summary>
    /// Duration is never read here and the colour changes at once, whereas NGUI tweens to the new
    /// colour over this many seconds.
    /// </summary>
    public float duration = 0.2f;

    private Color mDefaultColor = Color.white;
    private bool mEnabled = true;
    protected State mState = State.Normal;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            ApplyState();
        }
    }

    // A disabled button gets no clicks (UICamera.Click skips it) and shows disabledColor.
    public virtual bool isEnabled
    {
        // The enabled state is a plain flag in this stub, while NGUI's UIButton reads it from the
        // collider's enabled state and sets that state.
        get { return mEnabled && enabled; }
        set
        {
            mEnabled = value;
            mState = value ? State.Normal : State.Disabled;
            ApplyState();
        }
    }

    protected UIWidget TargetWidget
    {
        get
        {
            GameObject target = tweenTarget != null ? tweenTarget : gameObject;
            return target.GetComponent<UIWidget>();
        }
    }

    protected virtual void ApplyState()
    {
        UIWidget w = TargetWidget;
        if (w == null)
        {
            return;
        }
        switch (mState)
        {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    // UICamera messages
    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        mState = isPressed ? State.Pressed : State.Normal;
        ApplyState();
    }
}

// A clickable button: fires onClick when clicked while enabled, swaps its sprite by state.
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;

    private string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                SetSprite(value);
            }
        }
    }

    protected override void ApplyState()
    {
        base.ApplyState();
        switch (mState)
        {
            case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
            case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    private void SetSprite(string sprite)
    {
        if (string.IsNullOrEmpty(sprite))
        {
            return;
        }
        UISprite s = TargetWidget as UISprite;
        if (s != null)
        {
            s.spriteName = sprite;
        }
    }

    // UICamera message
    protected virtual void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
