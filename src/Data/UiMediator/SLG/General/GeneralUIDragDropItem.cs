/*
 * Extends the drag-drop item so that a drag reports start, container change, release and end to
 * four delegates set by the owner. It also clamps movement to an optional local rectangle and
 * tracks which container lies under the item. With cloneOnDrag, StartDragging spawns a copy that
 * receives the same delegates and limit, loses its 2D box colliders and keeps dragStartItem
 * pointing back to the original. Every callback therefore reports the original item while the copy
 * moves, and the copy is destroyed on release. Without cloning, the item itself moves and is
 * reparented into the container it is dropped on.
 */
using System;
using UnityEngine;


/// <summary>
/// 将改脚本挂在被拖动的object上
/// </summary>
public class GeneralUIDragDropItem : UIDragDropItem
{
    /// <summary>
    /// Set only through the Set methods; StartDragging copies them onto a clone.
    /// </summary>
    private Action<GeneralUIDragDropItem> startDragDelegate;
    private Action<GeneralUIDragDropItem> endDragDelegate;
    private Action<UIDragDropContainer, UIDragDropContainer> containerChangeDelegate;
    private Action<GeneralUIDragDropItem, UIDragDropContainer> releaseOnContainerDelegate;

    /// <summary>
    /// The item reported to the start, release and end delegates: this item when not cloning, the
    /// source item when this object is a clone.
    /// </summary>
    private GeneralUIDragDropItem dragStartItem;

    /// <summary>
    /// Container under the item at the last move, or null over none; release uses it to choose the
    /// target.
    /// </summary>
    private UIDragDropContainer curContainer;

    /// <summary>
    /// Packs minX, maxX, minY, maxY into x, y, z, w; Vector4.zero turns clamping off.
    /// </summary>
    private Vector4 localPositionLimit = Vector4.zero;

    /// <summary>
    /// 开始拖动
    /// </summary>
    public override void StartDragging()
    {
        if (!interactable )
        {
            return;
        }
        if (!this.mDragging)
        {
            if (this.cloneOnDrag)
            {
                this.mPressed = false;
                GameObject clone = NGUITools.AddChild(base.transform.parent.gameObject, base.gameObject);
                clone.transform.localPosition = base.transform.localPosition;
                clone.transform.localRotation = base.transform.localRotation;
                clone.transform.localScale = base.transform.localScale;
                UIButtonColor colorComp = clone.GetComponent<UIButtonColor>();
                if (colorComp != null)
                {
                    colorComp.defaultColor = base.GetComponent<UIButtonColor>().defaultColor;
                }
                // Hands the active touch over to the copy, so the same finger keeps dragging it.
                if (this.mTouch != null && this.mTouch.pressed == base.gameObject)
                {
                    this.mTouch.current = clone;
                    this.mTouch.pressed = clone;
                    this.mTouch.dragged = clone;
                    this.mTouch.last = clone;
                }

                // Removes every BoxCollider2D from the copy, so the moving copy has none that 2D
                // physics queries could hit.
                BoxCollider2D[] collider2ds = clone.GetComponentsInChildren<BoxCollider2D>();
                if (collider2ds != null && collider2ds.Length > 0)
                {
                    foreach (var item in collider2ds)
                    {
                        GameObject.Destroy(item);
                    }
                }

                GeneralUIDragDropItem item2 = clone.GetComponent<GeneralUIDragDropItem>();

                // The copy is given the same limit and delegates here, so its callbacks reach the
                // same owner.
                item2.localPositionLimit = localPositionLimit;
                item2.startDragDelegate = startDragDelegate;
                item2.endDragDelegate = endDragDelegate;
                item2.releaseOnContainerDelegate = releaseOnContainerDelegate;
                item2.containerChangeDelegate = containerChangeDelegate;

                // Links the copy back to the source, so callbacks report the source rather than
                // the copy.
                item2.dragStartItem = this;

                item2.mTouch = this.mTouch;
                item2.mPressed = true;
                item2.mDragging = true;
                // Marks the copy pressed and dragging before OnDragDropStart, which fires the
                // start delegate with the source item.
                item2.Start();
                item2.OnClone(base.gameObject);
                item2.OnDragDropStart();
                if (UICamera.currentTouch == null)
                {
                    UICamera.currentTouch = this.mTouch;
                }
                // The original gives up its touch and is sent press-off and hover-off, so it stops
                // reacting while the copy is dragged.
                this.mTouch = null;
                UICamera.Notify(base.gameObject, "OnPress", false);
                UICamera.Notify(base.gameObject, "OnHover", false);
            }
            else
            {
                // The non-clone path drags this object itself and reports itself.
                dragStartItem = this;
                mDragging = true;
                OnDragDropStart();
            }
        }
    }

    //开始拖动
    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        if (startDragDelegate != null)
        {
            startDragDelegate(dragStartItem);
        }
    }

    //移动
    protected override void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition = mTrans.localPosition + mTrans.InverseTransformDirection(delta);

        // Clamp example with limit (-460, 460, -30, -30): a position of (500, 10) becomes (460,
        // -30); z is also reset to 0.
        if (localPositionLimit != Vector4.zero)
        {
            float posX = mTrans.localPosition.x;
            float posY = mTrans.localPosition.y;

            if (posX <= localPositionLimit.x)
            {
                posX = localPositionLimit.x;
            }
            if (posX >= localPositionLimit.y)
            {
                posX = localPositionLimit.y;
            }
            if (posY <= localPositionLimit.z)
            {
                posY = localPositionLimit.z;
            }
            if (posY >= localPositionLimit.w)
            {
                posY = localPositionLimit.w;
            }

            mTrans.localPosition = new Vector3(posX, posY, 0);
        }

        // Casts from the item's screen position and tests the point 10 units along the ray against
        // colliders on layer 9 only (mask 1 << 9). The first hit with a UIDragDropContainer in its
        // parents wins.
        Vector3 worldPos = UICamera.currentCamera.WorldToScreenPoint(mTrans.position);
        Ray r = UICamera.currentCamera.ScreenPointToRay(worldPos);

        //获取所有射线碰撞到的物体，并返回UIDragDropContainer
        var gos = Physics2D.OverlapPointAll(r.GetPoint(10), 1 << 9);
        UIDragDropContainer uIDragDropContainer = null;
        foreach (var item in gos)
        {
            uIDragDropContainer = NGUITools.FindInParents<UIDragDropContainer>(item.gameObject);
            if (uIDragDropContainer != null)
            {
                break;
            }
        }

        // Fires only when the container changes, with either argument possibly null, and then
        // records the new one.
        if(uIDragDropContainer != curContainer)
        {
            LogUtil.Log_sl("newContainer = " + uIDragDropContainer + "     oldContainer = " + curContainer);
            if (containerChangeDelegate != null)
            {
                containerChangeDelegate(curContainer, uIDragDropContainer);
            }
            curContainer = uIDragDropContainer;
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("OnDragDropRelease : " + transform.name);
        
        // The release delegate runs only when the item was over a container at its last move.
        if (curContainer != null)
        {
            Debug.Log("Container : " + curContainer.transform.name);
            if (releaseOnContainerDelegate != null)
            {
                releaseOnContainerDelegate(dragStartItem, curContainer);
            }
        }

        // The non-clone path restores input on this object, then parents it to the container's
        // reparentTarget or transform with z zeroed. With no container it returns to its previous
        // parent, and any grid or table above is marked for reposition.
        if (!this.cloneOnDrag)
        {
            UIDragScrollView[] scrollViews = base.GetComponentsInChildren<UIDragScrollView>();
            foreach (UIDragScrollView scrollView in scrollViews)
            {
                scrollView.scrollView = null;
            }
            if (this.mButton != null)
            {
                this.mButton.isEnabled = true;
            }
            else if (this.mCollider != null)
            {
                this.mCollider.enabled = true;
            }
            else if (this.mCollider2D != null)
            {
                this.mCollider2D.enabled = true;
            }
            //修改，如果有目标容器，父级设置目标容器
            if (curContainer != null)
            {
                mTrans.parent = curContainer.reparentTarget != null ? curContainer.reparentTarget : curContainer.transform;
                Vector3 pos = mTrans.localPosition;
                pos.z = 0f;
                mTrans.localPosition = pos;
            }
            else
            {
                mTrans.parent = mParent;
            }
            mParent = mTrans.parent;
            mGrid = NGUITools.FindInParents<UIGrid>(mParent);
            mTable = NGUITools.FindInParents<UITable>(mParent);
            if (mDragScrollView != null)
            {
                // Scroll dragging is re-enabled after a short delay instead of right away.
                Invoke("EnableDragScrollView", 0.001f);
            }
            NGUITools.MarkParentAsChanged(base.gameObject);
            if (mTable != null)
            {
                mTable.repositionNow = true;
            }
            if (mGrid != null)
            {
                mGrid.repositionNow = true;
            }
        }
        else
        {
            // A clone is destroyed once the drop is handled.
            NGUITools.Destroy(base.gameObject);
        }
        // Runs on both paths, so the end delegate always fires with dragStartItem.
        OnDragDropEnd();
    }

    protected override void OnDragDropEnd()
    {
        base.OnDragDropEnd();

        if (endDragDelegate != null)
        {
            endDragDelegate(dragStartItem);
        }
    }

    public void SetStartDragDelegate(Action<GeneralUIDragDropItem> startDragAction)
    {
        startDragDelegate = startDragAction;
    }

    public void SetEndDragDelegate(Action<GeneralUIDragDropItem> endDragAction)
    {
        endDragDelegate = endDragAction;
    }

    public void SetContainerChangeDelegate(Action<UIDragDropContainer, UIDragDropContainer> containerChangeAction)
    {
        containerChangeDelegate = containerChangeAction;
    }

    public void SetReleaseOnContainerDelegate(Action<GeneralUIDragDropItem, UIDragDropContainer> releaseOnContainerAction)
    {
        releaseOnContainerDelegate = releaseOnContainerAction;
    }

    /// <summary>
    /// Argument order is minX, maxX, minY, maxY, stored as x, y, z, w.
    /// </summary>
    public void SetLocalPositionLimit(float minX, float maxX, float minY, float maxY)
    {
        localPositionLimit = new Vector4(minX, maxX, minY, maxY);
    }
}
