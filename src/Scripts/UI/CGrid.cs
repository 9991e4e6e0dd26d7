/*
 * Wraps an object's UIGrid, adding one if it is absent. Reposition re-enables the grid and lays it
 * out again, and does nothing before Init.
 */
using UnityEngine;

//格子组件
public class CGrid : CGameObject
{
    public CGrid()
    {
        componentType = eComponentType.Grid;
    }

    public UIGrid uiGrid;

    public override void Init()
    {
        uiGrid = _Go.GetComponent<UIGrid>();
        if(uiGrid == null)
        {
            uiGrid = _Go.AddComponent<UIGrid>();
        }
    }

    public void Reposition()
    {
        if (uiGrid != null)
        {
            uiGrid.enabled = true;
            uiGrid.Reposition();
        }
    }

}
