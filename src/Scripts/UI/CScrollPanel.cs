/*
 * Builds a scrolling list from one node: Init makes sure the node carries a clipping UIPanel and a
 * UIScrollView and that a child named offset carries a UIGrid, creating whatever is missing. Items
 * added through AddItem go under that grid, Reposition lays them out and can scroll back to the
 * start, and the remaining properties read or write the drag offset, cell size and clip region
 * through the panel and grid.
 */
using UnityEngine;

//滚动面板控件: 节点上有UIPanel(裁剪)和UIScrollView, 子节点offset上有UIGrid, AddItem的组件放在offset下
public class CScrollPanel : CGameObject
{
    private const string OFFSET = "offset";

    public CScrollPanel()
    {
        componentType = eComponentType.ScrollPanel;
    }

    public UIPanel uip;
    private UIScrollView uiScrollView;
    private UIGrid uiGrid;

    public override void Init()
    {
        uip = _Go.GetComponent<UIPanel>();
        if (uip == null)
        {
            uip = _Go.AddComponent<UIPanel>();
        }
        uiScrollView = _Go.GetComponent<UIScrollView>();
        if (uiScrollView == null)
        {
            uiScrollView = _Go.AddComponent<UIScrollView>();
        }

        Transform offset = _Go.transform.Find(OFFSET);
        if (offset == null)
        {
            GameObject goOffset = new GameObject(OFFSET);
            UITool.AddChild(goOffset.transform, _Go.transform);
            offset = goOffset.transform;
        }
        uiGrid = offset.GetComponent<UIGrid>();
        if (uiGrid == null)
        {
            uiGrid = offset.gameObject.AddComponent<UIGrid>();
            //列表方向与滚动方向一致
            uiGrid.arrangement = uiScrollView.movement == UIScrollView.Movement.Horizontal ? UIGrid.Arrangement.Horizontal : UIGrid.Arrangement.Vertical;
        }
    }

    protected override Transform ItemParent
    {
        get { return uiGrid.transform; }
    }

    //重新排列子组件, resetDragOffset: 滚动回起点
    public void Reposition(bool resetDragOffset = false)
    {
        uiGrid.enabled = true;
        uiGrid.Reposition();
        if (resetDragOffset)
        {
            uiScrollView.ResetPosition();
        }
    }

    //滚动的距离
    public Vector2 dragOffset
    {
        get { return uip.clipOffset; }
        set
        {
            // The setter works relative to the current offset: from (0,100) to (0,250) the delta
            // is (0,150), and the content is moved by (0,-150).
            Vector2 delta = value - uip.clipOffset;
            uiScrollView.MoveRelative(new Vector3(-delta.x, -delta.y, 0f));
        }
    }

    //每个子组件占的距离(滚动方向上)
    public float gridInterval
    {
        // For example, a horizontal list returns cellWidth, and any other movement returns
        // cellHeight.
        get { return uiScrollView.movement == UIScrollView.Movement.Horizontal ? uiGrid.cellWidth : uiGrid.cellHeight; }
    }

    public int gridChildCount
    {
        // Counts every child of the grid node; items removed through RemoveItem or ClearItem are
        // detached at once and no longer counted.
        get { return uiGrid.transform.childCount; }
    }

    public float gridHeight
    {
        // Always the cell height, whatever the scroll direction.
        get { return uiGrid.cellHeight; }
    }

    //裁剪区域的尺寸
    public Vector2 clipSize
    {
        get
        {
            // baseClipRegion holds centre x, centre y, width and height; only width and height are
            // read here, and the setter keeps the centre.
            Vector4 region = uip.baseClipRegion;
            return new Vector2(region.z, region.w);
        }
        set
        {
            Vector4 region = uip.baseClipRegion;
            uip.baseClipRegion = new Vector4(region.x, region.y, value.x, value.y);
        }
    }

    public Vector2 clipSoftness
    {
        set { uip.clipSoftness = value; }
    }
}
