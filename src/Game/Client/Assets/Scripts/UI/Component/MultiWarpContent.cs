/*
 * Extends NGUI's UIWrapContent to recycle child items laid out as a grid of perRowOrColNum items
 * per row when scrolling vertically, or per column when scrolling horizontally. Spacing is
 * itemSize along x and itemSizeY along y. Start lays the children out in hierarchy order and hooks
 * clip movement, which leads to WrapContent. WrapContent moves children that leave the view by the
 * grid's full span to the far side, within minIndex and maxIndex, and can deactivate off-view
 * children. Each item's data index is recomputed from its grid position, so a moved child reports
 * the cell it now occupies.
 */
using UnityEngine;

public class MultiWarpContent : UIWrapContent
{
    public int perRowOrColNum = 3;


    public int itemSizeY = 100;

	/// <summary>
	/// Clearing mFirstTime stops later WrapContent calls from refreshing children that did not
	/// move.
	/// </summary>
	protected override void Start ()
	{
		SortBasedOnScrollMovement();
		if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
		mFirstTime = false;
	}

    /// <summary>
    /// Vertical example with perRowOrColNum 3 and both sizes 100: child 5 goes to column 2, row 1,
    /// i.e. (200, -100). Horizontally it goes to (100, -200). Each child is refreshed right after
    /// it is placed.
    /// </summary>
    protected override void ResetChildPositions()
    {
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i / perRowOrColNum * itemSize, -(i % perRowOrColNum) * itemSizeY, 0f) : new Vector3(i % perRowOrColNum * itemSize, -(i / perRowOrColNum) * itemSizeY, 0f);


            UpdateItem(t, i);
        }
    }

    /// <summary>
    /// index is passed through unchanged, while realIndex comes from position: row is |round(y /
    /// itemSizeY)| and col is |round(x / itemSize)|. Vertically that gives row * N + col, so (200,
    /// -300) with sizes 100 and N 3 is row 3, col 2, index 11. Horizontally it is row + N * col.
    /// Nothing happens without onInitializeItem.
    /// </summary>
    protected override void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            int realIndex = Mathf.Abs(Mathf.RoundToInt(item.localPosition.y / itemSizeY));
            int col = Mathf.Abs(Mathf.RoundToInt(item.localPosition.x / itemSize));
            realIndex = mHorizontal ? realIndex + perRowOrColNum * col : perRowOrColNum * realIndex + col;

            onInitializeItem(item.gameObject, index, realIndex);
        }
    }

    /// <summary>
    /// Returns early when no scroll view is found. Otherwise it collects direct children in
    /// hierarchy order, skipping inactive ones when hideInactive is set, and lays them out again.
    /// </summary>
    public override void SortBasedOnScrollMovement()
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

    /// <summary>
    /// extents is half the span of complete rows or columns, and integer division drops a partial
    /// one. For example, 10 children at 3 per row with itemSizeY 100 count as 3 rows, giving
    /// extents 150 and a jump of 300.
    /// </summary>
    public override void WrapContent()
    {
        float extents = 0.0f;

        if (mHorizontal)
        {

            extents = itemSize * (mChildren.Count / perRowOrColNum) * 0.5f;
        }
        else
        {
            extents = itemSizeY * (mChildren.Count / perRowOrColNum) * 0.5f;
        }
        // The panel corners are converted into this transform's space, and the centre is midway
        // between the opposite corners 0 and 2.
        Vector3[] corners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        bool allWithinRange = true;
        float ext2 = extents * 2f;

        if (mHorizontal)
        {
            float min = corners[0].x - itemSize;
            float max = corners[2].x + itemSize;

            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.x - center.x;

                // A child more than extents behind the centre jumps forward by the full span, and
                // the reverse case jumps back. The move happens only when minIndex equals maxIndex
                // (no limit) or the new position rounds to an index inside that range. Otherwise
                // the child stays and allWithinRange becomes false.
                if (distance < -extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.x += ext2;

                    distance = pos.x - center.x;
                    int realIndex = Mathf.RoundToInt(pos.x / itemSize);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else allWithinRange = false;
                }
                else if (distance > extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.x -= ext2;
                    distance = pos.x - center.x;
                    int realIndex = Mathf.RoundToInt(pos.x / itemSize);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else allWithinRange = false;
                }
                else if (mFirstTime)
                {
                    Debug.LogError("mFirstTime: " + mFirstTime);
                    UpdateItem(t, i);
                }

                // With culling on, a child is active only while its offset from the visible centre
                // lies strictly inside the view widened by one item on each side. A child
                // currently pressed keeps its state.
                if (cullContent)
                {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max));
                }
            }
        }
        else
        {

            float min = corners[0].y - itemSizeY;
            float max = corners[2].y + itemSizeY;

            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.y - center.y;

                if (distance < -extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.y += ext2;
                    distance = pos.y - center.y;
                    // Vertical indices come from y, which is negative below the origin, so
                    // minIndex and maxIndex are compared against those signed values.
                    int realIndex = Mathf.RoundToInt(pos.y / itemSizeY);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else allWithinRange = false;
                }
                else if (distance > extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.y -= ext2;
                    distance = pos.y - center.y;
                    int realIndex = Mathf.RoundToInt(pos.y / itemSizeY);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else allWithinRange = false;
                }
                else if (mFirstTime) UpdateItem(t, i);

                if (cullContent)
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max));
                }
            }
        }
        // If any child could not move, the scroll view is restricted to the panel. Bounds are then
        // recalculated for the new positions.
        mScroll.restrictWithinPanel = !allWithinRange;
        mScroll.InvalidateBounds();
    }
}
