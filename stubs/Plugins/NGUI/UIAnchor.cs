// Stand-in for NGUI's UIAnchor: keeps an object at one side of its container (the parent widget or panel, else the screen), shifted by pixelOffset.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        Left,
        Top,
        Right,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;

    protected virtual void Start()
    {
        Reposition();
    }

    // Moves the object to its side of the container.
    public void Reposition()
    {
        Transform parent = transform.parent;
        Vector2 size;
        Vector2 center = Vector2.zero;
        UIRect container = parent != null ? parent.GetComponent<UIWidget>() as UIRect : null;
        if (container == null && parent != null)
        {
            container = parent.GetComponent<UIPanel>();
        }
        if (container != null)
        {
            size = container.GetRectSize();
            center = container.GetRectCenter();
        }
        else
        {
            size = new Vector2(Screen.width, Screen.height);
        }

        Vector2 v = center;
        switch (side)
        {
            case Side.Left: v.x -= size.x * 0.5f; break;
            case Side.Right: v.x += size.x * 0.5f; break;
            case Side.Top: v.y += size.y * 0.5f; break;
            case Side.Bottom: v.y -= size.y * 0.5f; break;
        }
        v += pixelOffset;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), pos.z);
    }
}
