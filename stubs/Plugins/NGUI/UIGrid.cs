// Stand-in for NGUI's UIGrid, UITable and UIWrapContent: the containers that lay their children out in cells.
using System.Collections.Generic;
using UnityEngine;

// Lays its (active) children out in fixed cellWidth x cellHeight cells, maxPerLine to a line (0: one line),
// lines running right-then-down (Horizontal) or down-then-right (Vertical), the block placed by pivot.
// What UIGrid and UITable share: lay the children out on Start, and again the frame after repositionNow is set.
public abstract class UILayoutContainer : MonoBehaviour
{
    public bool hideInactive = true;

    private bool mReposition;

    // Set to lay the children out again on the next frame.
    public bool repositionNow
    {
        get { return mReposition; }
        set
        {
            mReposition = value;
            if (value)
            {
                enabled = true;
            }
        }
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }

    public abstract void Reposition();

    // The children to lay out, in order (the active ones, unless hideInactive is off); clears repositionNow.
    protected List<Transform> ChildrenToLayOut()
    {
        mReposition = false;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }
}

public class UIGrid : UILayoutContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    public override void Reposition()
    {
        List<Transform> list = ChildrenToLayOut();

        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        foreach (Transform t in list)
        {
            Vector3 pos = t.localPosition;
            float depth = pos.z;
            pos = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            t.localPosition = pos;

            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        if (pivot != UIWidget.Pivot.TopLeft)
        {
            Vector2 po = NGUITools.GetPivotOffset(pivot);
            float fx;
            float fy;
            if (arrangement == Arrangement.Horizontal)
            {
                fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
                fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
            }
            else
            {
                fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
                fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
            }
            foreach (Transform t in list)
            {
                Vector3 pos = t.localPosition;
                pos.x -= fx;
                pos.y -= fy;
                t.localPosition = pos;
            }
        }
    }
}

// Lays its (active) children out in a table, columns to a row (0: one row), each column as wide and each row
// as high as its largest child widget, padding between cells, starting at the top-left and going down.
public class UITable : UILayoutContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;

    public override void Reposition()
    {
        List<Transform> list = ChildrenToLayOut();
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(1, rows)];
        Vector2[] sizes = new Vector2[list.Count];
        for (int i = 0; i < list.Count; ++i)
        {
            sizes[i] = SizeOf(list[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], sizes[i].x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], sizes[i].y);
        }
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols; ++c)
            {
                int i = r * cols + c;
                if (i >= list.Count)
                {
                    break;
                }
                Vector3 pos = list[i].localPosition;
                list[i].localPosition = new Vector3(x + padding.x, y - padding.y, pos.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
    }

    // A child's size: the largest widget on it.
    private static Vector2 SizeOf(Transform t)
    {
        Vector2 size = Vector2.zero;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>(false))
        {
            if (w.transform == t)
            {
                size = new Vector2(Mathf.Max(size.x, w.width), Mathf.Max(size.y, w.height));
            }
        }
        return size;
    }
}

// A scroll view's endless list: a few children, itemSize apart along the scroll direction, moved from one end
// to the other as the panel scrolls, each move reported through onInitializeItem(child, childIndex, realIndex).
// minIndex..maxIndex bound the real indices (equal: unbounded).
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;
    public bool hideInactive;
    public OnInitializeItem onInitializeItem;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    // read from outside too (the game's MultiWarpContent users)
    public bool mHorizontal;
    protected bool mFirstTime = true;
    protected List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        if (mScroll != null)
        {
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
        }
        mFirstTime = false;
    }

    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    // Finds the panel and scroll view above; false if there is no panel. With no scroll view (nothing scrolls the
    // content) the children are still laid out and reported from the start, and never wrapped.
    protected bool CacheScrollView()
    {
        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (mScroll != null)
        {
            mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        }
        return mPanel != null;
    }

    // Takes the children in order and lays them out from the start.
    public virtual void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView())
        {
            return;
        }
        mChildren.Clear();
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            Transform t = mTrans.GetChild(i);
            if (hideInactive && !t.gameObject.activeInHierarchy)
            {
                continue;
            }
            mChildren.Add(t);
        }
        ResetChildPositions();
    }

    protected virtual void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    // Moves the children that scrolled out of one end of the panel to the other end.
    public virtual void WrapContent()
    {
        if (mScroll == null || mTrans == null)
        {
            return;
        }
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            corners[i] = mTrans.InverseTransformPoint(corners[i]);
        }
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        bool allWithinRange = true;
        float ext2 = extents * 2f;

        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            Vector3 pos = t.localPosition;
            float along = mHorizontal ? pos.x : pos.y;
            float c = mHorizontal ? center.x : center.y;
            float distance = along - c;
            float shift = 0f;
            if (distance < -extents)
            {
                shift = ext2;
            }
            else if (distance > extents)
            {
                shift = -ext2;
            }
            if (shift != 0f)
            {
                float moved = along + shift;
                int realIndex = Mathf.RoundToInt(moved / itemSize);
                if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                {
                    if (mHorizontal)
                    {
                        pos.x = moved;
                    }
                    else
                    {
                        pos.y = moved;
                    }
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
                else
                {
                    allWithinRange = false;
                }
            }
            else if (mFirstTime)
            {
                UpdateItem(t, i);
            }

            if (cullContent)
            {
                float min = (mHorizontal ? corners[0].x : corners[0].y) - itemSize;
                float max = (mHorizontal ? corners[2].x : corners[2].y) + itemSize;
                float at = (mHorizontal ? t.localPosition.x : t.localPosition.y);
                if (!UICamera.IsPressed(t.gameObject))
                {
                    NGUITools.SetActive(t.gameObject, at > min && at < max);
                }
            }
        }
        if (mScroll != null)
        {
            mScroll.restrictWithinPanel = !allWithinRange;
            mScroll.InvalidateBounds();
        }
    }

    // Reports a child's new place: real index along the scroll direction (vertical lists count down as negative y).
    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            int realIndex = mHorizontal
                ? Mathf.RoundToInt(item.localPosition.x / itemSize)
                : Mathf.RoundToInt(item.localPosition.y / itemSize);
            onInitializeItem(item.gameObject, index, realIndex);
        }
    }
}
