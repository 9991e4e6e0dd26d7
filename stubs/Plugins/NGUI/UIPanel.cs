// Stand-in for NGUI's UIPanel, UIRoot, UIScrollView and UIDragScrollView: the clipped, scrollable areas that hold widgets.
using UnityEngine;

// A panel: draws its widgets at a depth, optionally clipped to baseClipRegion moved by clipOffset.
public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    // Called whenever the clipping moves (the panel scrolled).
    public OnClippingMoved onClipMove;

    private int mDepth;
    private float mAlpha = 1f;
    private Vector2 mClipOffset = Vector2.zero;
    private Vector4 mClipRange = Vector4.zero;
    private Vector2 mClipSoftness = new Vector2(4f, 4f);

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value)
            {
                return;
            }
            mClipOffset = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    // The clip rectangle: centre x, y and width, height (zero size: no clipping, the screen).
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    // Rebuilds what the panel draws. Nothing is drawn headless.
    public void Refresh()
    {
    }

    internal override Vector2 GetRectSize()
    {
        if (mClipRange.z > 0f && mClipRange.w > 0f)
        {
            return new Vector2(mClipRange.z, mClipRange.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    internal override Vector2 GetRectCenter()
    {
        return new Vector2(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y);
    }
}

// The UI's root: the virtual screen size the UI is laid out for.
public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
}

// A panel whose content the player drags to scroll. Scrolling moves the content transform one way and the
// panel's clipOffset the other, so the visible area follows.
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Vertical;
    public bool restrictWithinPanel = true;

    private UIPanel mPanel;

    private UIPanel Panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    // The content changed. Bounds are measured when asked for, so nothing is cached to throw away.
    public void InvalidateBounds()
    {
    }

    // Scrolls by relative (in the panel's local space).
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = Panel;
        if (p != null)
        {
            p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
        }
    }

    // Scrolls back to the start.
    public void ResetPosition()
    {
        UIPanel p = Panel;
        Vector2 offset = p != null ? p.clipOffset : Vector2.zero;
        MoveRelative(new Vector3(offset.x, offset.y, 0f));
    }

    protected void OnDrag(Vector2 delta)
    {
        MoveRelative(movement == Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
    }
}

// Forwards drags on an item to the scroll view that holds it.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView != null ? scrollView : NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null && enabled)
        {
            sv.MoveRelative(sv.movement == UIScrollView.Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
        }
    }
}
