/*
 * Wraps an NGUI UITable, adding one in Init if absent; Reposition enables it and lays out its
 * children by their own sizes.
 */
using UnityEngine;

//表格控件(UITable): 子节点按各自大小排列
public class CTable : CGameObject
{
    private UITable uiTable;

    public override void Init()
    {
        uiTable = _Go.GetComponent<UITable>();
        if (uiTable == null)
        {
            uiTable = _Go.AddComponent<UITable>();
        }
    }

    public void Reposition()
    {
        uiTable.enabled = true;
        uiTable.Reposition();
    }
}
