/*
 * Shows the detail window for the instance type currently held in InstanceData.selectInsType. Init
 * runs once per loaded window and builds four fixed item slots. Open then sets the title from that
 * type's config row and fills the slots from InstanceData.insIdList. Closing goes through the
 * close button's delegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceDetailMediator : BaseMediator
{
    /// <summary>
    /// 标题
    /// </summary>
    private CLabel lbl_title_name;

    private CButton btn_close;
    private CScrollPanel spl_items;
    private List<ComponentInsItemView> insItemViewList=new List<ComponentInsItemView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/instance/panel_instance_detail");
    }

    protected override void GetCom()
    {
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(77);
        SetMaskActive(true);
        btn_close.SetClickDelegate(Close);
        CreateInstanceItemList();
    }

    public override void Open()
    {
        base.Open();
        var insTypeVo = ConfigManager.Ins.Get<InstanceTypeConfigVo>(InstanceData.Ins.selectInsType);
        if (insTypeVo != null)
        {
            lbl_title_name.Text = insTypeVo.name;
        }
        RefreshInstanceItemList();
    }

    private void CreateInstanceItemList()
    {
        insItemViewList.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        // The slot count is fixed at four. RefreshInstanceItemList indexes this list by insIdList
        // position, so insIdList must hold at most four ids; GetInstanceList builds exactly four.
        // If there are fewer ids, the remaining slots keep whatever they last showed.
        for (int i = 0; i < 4; i++)
        {
            var item = spl_items.AddItem<ComponentInsItemView>();
            item.btn_Bg.SetClickDelegate(item.BtnClick);
            insItemViewList.Add(item);
        }
        spl_items.Reposition(true);
    }

    public void RefreshInstanceItemList()
    {
        // Slot i shows level id i. The list is refreshed on every Open, so it follows the most
        // recent GetInstanceList call.
        for(var i=0;i<InstanceData.Ins.insIdList.Count;i++)
        {
            insItemViewList[i].RefreshItem(InstanceData.Ins.insIdList[i]);
        }
    }

}
