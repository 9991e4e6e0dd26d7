/*
 * Shows the instance line-up window. On Init, ten draggable slot views are built into a grid once
 * and kept in a dictionary keyed by slot index. FirstOpen subscribes to InstanceData's update and
 * hide events, which refresh or clear one slot by index, and then requests the team. Dropping one
 * slot onto another sends a swap request carrying both indices rather than moving views locally.
 * The confirm button enters the scene for InstanceData's current instance id.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceBattleArrayMediator : BaseMediator
{
    private CLabel lbl_title_name;
    private CButton btn_close;
    private CGrid grid_item;
    private CButton btn_set;
    private CButton btn_sure;
    private CLabel lbl_sure;
    private CLabel lbl_set;

    private int generalGridNumber;//副本中上阵武将的上限

    /// <summary>
    /// Maps slot index to view. Keys run from 0 to generalGridNumber - 1 and match each view's
    /// index field.
    /// </summary>
    Dictionary<int, ComponentInsGeneralItemView> dicComponentInsGeneralItem = new Dictionary<int, ComponentInsGeneralItemView>();

    public InstanceBattleArrayMediator()
        : base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/instance/panel_instance_battle_array");
    }

    protected override void GetCom()
    {
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        grid_item = panel.GetCom("(Grid)grid_item") as CGrid;
        btn_set = panel.GetCom("(Button)btn_set") as CButton;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        lbl_sure = panel.GetCom("(Label)lbl_sure") as CLabel;
        lbl_set = panel.GetCom("(Label)lbl_set") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(78);
        SetMaskActive(true);

        // Must be set before CreateInsGeneralItemList, which reads it as the slot count.
        generalGridNumber = 10;
        btn_close.SetClickDelegate(Close);
        btn_set.SetClickDelegate(SetBtnClick);
        btn_sure.SetClickDelegate(SureBtnClick);

        dicComponentInsGeneralItem.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        CreateInsGeneralItemList();

        lbl_sure.Text = Language.GetTextByLanguageId(1100);
        lbl_set.Text = Language.GetTextByLanguageId(1101);
            
    }

    /// <summary>
    /// Slots receive general data only through UpdateInsGeneral once these events fire.
    /// </summary>
    protected override void FirstOpen()
    {
        InstanceData.Ins.UpdateInsGeneralDelegate += UpdateInsGeneral;
        InstanceData.Ins.UpdateHideInsGeneralDelegate += UpdateHideInsGeneral;

        InstanceData.Ins.SendGetDupTeamReq();
    }

    void SetBtnClick(CButton source)
    {
        InstanceData.Ins.SendFastSetDupTeamReq();
    }

    void SureBtnClick(CButton source)
    {
        BattleData.Ins.SendPlayerEnterScene(InstanceData.Ins.curInsId, 1);
    }

    void CreateInsGeneralItemList()
    {
        for (int i = 0; i < generalGridNumber; i++)
        {
            // Each slot's border click goes to its own view. Its drag and drop events go to this
            // mediator, which finds the slot by comparing references.
            ComponentInsGeneralItemView tempComponentInsGeneralItemView = grid_item.AddItem<ComponentInsGeneralItemView>();
            tempComponentInsGeneralItemView.btn_item_border.SetClickDelegate(tempComponentInsGeneralItemView.BtnClick);

            tempComponentInsGeneralItemView.dragItem.SetStartDragDelegate(StartDrag);
            tempComponentInsGeneralItemView.dragItem.SetEndDragDelegate(EndDrag);

            tempComponentInsGeneralItemView.dragItem.SetReleaseOnContainerDelegate(ReleaseOnContainer);
            tempComponentInsGeneralItemView.dragItem.SetContainerChangeDelegate(ContainerChange);
            tempComponentInsGeneralItemView.index = i;
            dicComponentInsGeneralItem.Add(i, tempComponentInsGeneralItemView);
        }

        grid_item.Reposition();
    }

    /// <summary>
    /// Ignores indices outside the grid or with no general stored in InstanceData.
    /// </summary>
    void UpdateInsGeneral(int index)
    {
        if (dicComponentInsGeneralItem.ContainsKey(index) && InstanceData.Ins.dicInsGeneral_Vo.ContainsKey(index))
        {
            GeneralVo tempVo = InstanceData.Ins.dicInsGeneral_Vo[index];
            dicComponentInsGeneralItem[index].RefreshUI(tempVo);
        }
    }

    /// <summary>
    /// Clears a slot only if its index is still present in dicInsGeneral_Vo.
    /// </summary>
    void UpdateHideInsGeneral(int index)
    {
        if (dicComponentInsGeneralItem.ContainsKey(index) && InstanceData.Ins.dicInsGeneral_Vo.ContainsKey(index))
        {
            dicComponentInsGeneralItem[index].HideGeneralUI();
        }
    }

    void StartDrag(GeneralUIDragDropItem dragItem)
    {
        foreach (ComponentInsGeneralItemView item in dicComponentInsGeneralItem.Values)
        {
            if (item.dragItem == dragItem)
            {
                item.StartDrag();
            }
        }
    }

    void EndDrag(GeneralUIDragDropItem dragItem)
    {
        // Clears hover on every slot, not only the dragged one.
        foreach (ComponentInsGeneralItemView item in dicComponentInsGeneralItem.Values)
        {
            item.OnHover(false);
            if (item.dragItem == dragItem)
            {
                item.EndDrag();
            }
        }
    }

    /// <summary>
    /// Moves the hover highlight from the slot whose container was left to the one entered.
    /// </summary>
    void ContainerChange(UIDragDropContainer oldContainer, UIDragDropContainer newContainer)
    {
        foreach (ComponentInsGeneralItemView item in dicComponentInsGeneralItem.Values)
        {
            if (item.dropContainer == oldContainer)
            {
                item.OnHover(false);
            }
            if (item.dropContainer == newContainer)
            {
                item.OnHover(true);
            }
        }
    }

    /// <summary>
    /// Both indices are the positions at which the dragged item and the target container are met
    /// while enumerating the dictionary's values. If either is not found, an error is logged and no
    /// swap request is sent.
    /// </summary>
    void ReleaseOnContainer(GeneralUIDragDropItem dragItem, UIDragDropContainer dropContainer)
    {
        int dragItemIndex = -1;
        int dropContainerIndex = -1;

        int way = 0;
        foreach (ComponentInsGeneralItemView item in dicComponentInsGeneralItem.Values)
        {
            if (item.dragItem == dragItem)
            {
                dragItemIndex = way;
                item.OnHover(false);
            }
            if (item.dropContainer == dropContainer)
            {
                dropContainerIndex = way;
                item.OnHover(false);
            }
            way++;
        }
        if (dragItemIndex != -1 && dropContainerIndex != -1)
        {
            InstanceData.Ins.SendChangedTeamIndexReq(dragItemIndex, dropContainerIndex);
        }
        else
        {
            LogUtil.LogError_sys("dragItemIndex :" + dragItemIndex + "++++++dropContainerIndex:" + dropContainerIndex, false);
        }
    }
}
