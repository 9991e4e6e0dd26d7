/*
 * Wraps one UI node for a panel: CPanel creates the wrapper, binds it with SetGo and then calls
 * Init, which subclasses override to fetch or add their NGUI component. Besides show/hide, widget
 * and position helpers, it owns a list of child component views. AddItem builds a view node under
 * ItemParent and initialises the view with its own CPanel, while RemoveItem and ClearItem detach,
 * destroy and dispose those views.
 */
using System.Collections.Generic;
using UnityEngine;

//所有控件的基类: 包装界面上的一个节点(GameObject)
//控件由CPanel.GetCom创建(SetGo), 之后调用Init()
public class CGameObject
{
    protected GameObject _Go;
    /// <summary>
    /// Subclass constructors overwrite this to record which kind of control they are.
    /// </summary>
    protected eComponentType componentType = eComponentType.GameObject;

    //控件所在的界面
    public CPanel Panel;

    //AddItem添加的子组件
    private List<BaseComponentView> listItem = new List<BaseComponentView>();

    public GameObject Go
    {
        get { return _Go; }
    }

    public Transform tf
    {
        get { return _Go.transform; }
    }

    //AddItem添加的子组件, 按添加的顺序
    public IList<BaseComponentView> Items
    {
        // A read-only view, so items can only be added or removed through AddItem, RemoveItem and
        // ClearItem, which also handle the nodes and panels.
        get { return listItem.AsReadOnly(); }
    }

    //CPanel创建控件时调用
    internal void SetGo(GameObject go, CPanel panel)
    {
        _Go = go;
        Panel = panel;
    }

    public virtual void Init()
    {
    }

    public void SetActive(bool active)
    {
        // SetActive is only called when the state actually changes.
        if (_Go.activeSelf != active)
        {
            _Go.SetActive(active);
        }
    }

    public bool GetActive()
    {
        return _Go.activeSelf;
    }

    public virtual UIWidget GetWidget()
    {
        return _Go.GetComponent<UIWidget>();
    }

    //本地坐标(二维), z不变
    public Vector2 Position
    {
        get
        {
            Vector3 v3 = _Go.transform.localPosition;
            return new Vector2(v3.x, v3.y);
        }
        set
        {
            Vector3 v3 = _Go.transform.localPosition;
            // Only x and y are replaced; the node keeps its current z.
            _Go.transform.localPosition = new Vector3(value.x, value.y, v3.z);
        }
    }

    public Vector3 EulerAngles
    {
        set { _Go.transform.localEulerAngles = value; }
    }

    //子组件放在哪个节点下(滚动面板放在offset下)
    protected virtual Transform ItemParent
    {
        get { return _Go.transform; }
    }

    //添加一个子组件: 创建组件节点, 挂到本控件下, 初始化组件
    public T AddItem<T>() where T : BaseComponentView, new()
    {
        GameObject itemGo = ComponentManager.Ins.CreateViewGo(typeof(T));
        // ItemParent is virtual, so a scroll panel can put items under its grid node instead of
        // directly under this node.
        UITool.AddChild(itemGo.transform, ItemParent);

        T item = new T();
        // The item gets its container and is listed before its Init runs, so code in Init already
        // sees both.
        item.container = this;
        listItem.Add(item);
        item.Init(new CPanel(itemGo));
        return item;
    }

    //移除一个子组件
    public void RemoveItem(BaseComponentView item)
    {
        // A null item, or one not owned by this control (already removed, or added elsewhere), is
        // ignored and nothing is destroyed.
        if (item == null || !listItem.Remove(item))
        {
            return;
        }
        DestroyItem(item);
    }

    //移除所有子组件
    public void ClearItem()
    {
        // The list is copied and cleared before destroying, so Items is already empty while the
        // items are torn down.
        List<BaseComponentView> list = new List<BaseComponentView>(listItem);
        listItem.Clear();
        foreach (BaseComponentView item in list)
        {
            DestroyItem(item);
        }
    }

    private void DestroyItem(BaseComponentView item)
    {
        item.container = null;
        if (item.go != null)
        {
            //立刻移出父节点, 布局(Reposition)时不再计算
            item.go.SetActive(false);
            item.go.transform.parent = null;
            // Unity only carries out Object.Destroy at the end of the frame, which is why the node
            // is deactivated and unparented first.
            Object.Destroy(item.go);
        }
        if (item.panel != null)
        {
            // Disposing the item's panel removes its root and placeholder registrations from
            // CPanel's shared sets.
            item.panel.Dispose();
        }
    }
}
