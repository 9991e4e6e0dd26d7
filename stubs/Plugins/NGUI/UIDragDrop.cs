// Stand-in for NGUI's UIDragDropItem and UIDragDropContainer: an item the player drags (UICamera.Drag) and drops, maybe into a container.
using UnityEngine;

// Where dropped items go: under reparentTarget, or under the container itself.
public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}

// A draggable item. Pressing and dragging it starts the drag (StartDragging), each drag moves it
// (OnDragDropMove), releasing drops it (OnDragDropRelease) on what it is over, then OnDragDropEnd.
public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag;
    public bool interactable = true;

    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected Collider2D mCollider2D;
    protected UIButton mButton;
    protected UIGrid mGrid;
    protected UITable mTable;
    protected UIDragScrollView mDragScrollView;
    protected UICamera.MouseOrTouch mTouch;
    protected bool mDragging;
    protected bool mPressed;

    protected virtual void Start()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
        mCollider2D = GetComponent<Collider2D>();
        mButton = GetComponent<UIButton>();
        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    // UICamera messages
    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable)
        {
            return;
        }
        mPressed = isPressed;
        if (isPressed)
        {
            mTouch = UICamera.currentTouch;
        }
    }

    protected virtual void OnDragStart()
    {
        if (!interactable || !enabled || mTouch != UICamera.currentTouch)
        {
            return;
        }
        StartDragging();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!interactable || !mDragging || !enabled || mTouch != UICamera.currentTouch)
        {
            return;
        }
        OnDragDropMove(delta);
    }

    protected virtual void OnDragEnd()
    {
        if (!interactable || !enabled || mTouch != UICamera.currentTouch)
        {
            return;
        }
        StopDragging(UICamera.currentTouch != null ? UICamera.currentTouch.current : null);
    }

    // Starts dragging this item (a copy of it, with cloneOnDrag).
    public virtual void StartDragging()
    {
        if (!interactable || mDragging)
        {
            return;
        }
        if (cloneOnDrag)
        {
            mPressed = false;
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            if (item != null)
            {
                item.mTouch = mTouch;
                item.mPressed = true;
                item.mDragging = true;
                item.Start();
                item.OnClone(gameObject);
                item.OnDragDropStart();
                if (UICamera.currentTouch != null && UICamera.currentTouch.dragged == gameObject)
                {
                    UICamera.currentTouch.dragged = clone;
                }
            }
            mTouch = null;
        }
        else
        {
            mDragging = true;
            OnDragDropStart();
        }
    }

    protected void StopDragging(GameObject go)
    {
        if (mDragging)
        {
            mDragging = false;
            OnDragDropRelease(go);
        }
    }

    // A clone made by cloneOnDrag learns which item it was copied from.
    protected virtual void OnClone(GameObject original)
    {
    }

    // The drag starts: the item stops being a button and leaves its grid/table.
    protected virtual void OnDragDropStart()
    {
        if (mTrans == null)
        {
            Start();
        }
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = false;
        }
        if (mButton != null)
        {
            mButton.isEnabled = false;
        }
        else if (mCollider != null)
        {
            mCollider.enabled = false;
        }
        else if (mCollider2D != null)
        {
            mCollider2D.enabled = false;
        }
        mParent = mTrans.parent;
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);
    }

    // Each drag moves the item by delta.
    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition = mTrans.localPosition + new Vector3(delta.x, delta.y, 0f);
    }

    // Dropped on surface: into the container there, or back where it came from; clones are destroyed.
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (!cloneOnDrag)
        {
            if (mButton != null)
            {
                mButton.isEnabled = true;
            }
            else if (mCollider != null)
            {
                mCollider.enabled = true;
            }
            else if (mCollider2D != null)
            {
                mCollider2D.enabled = true;
            }
            UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
            if (container != null)
            {
                mTrans.SetParent(container.reparentTarget != null ? container.reparentTarget : container.transform);
            }
            else
            {
                mTrans.SetParent(mParent);
            }
            mParent = mTrans.parent;
            mGrid = NGUITools.FindInParents<UIGrid>(mParent);
            mTable = NGUITools.FindInParents<UITable>(mParent);
            if (mDragScrollView != null)
            {
                mDragScrollView.enabled = true;
            }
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
            NGUITools.Destroy(gameObject);
        }
        OnDragDropEnd();
    }

    // The drag is over.
    protected virtual void OnDragDropEnd()
    {
    }

    // Invoked by name after a drop ends.
    protected void EnableDragScrollView()
    {
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = true;
        }
    }
}
