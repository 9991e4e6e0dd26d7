/*
 * Shows daily vitality tasks and reward boxes. On first open it builds one task row per
 * ActivityConfigVo and one box per ActivityRewardConfigVo, registering placeholder vos in
 * VitalityData. It then subscribes to vitality, role-level and day-change events and refreshes
 * everything once. Later changes arrive through those subscriptions: task rows are refilled from
 * the sorted list, boxes are refreshed by task id, and the label and bar follow the vitality
 * value. On a day change, InitUI clears VitalityData's dictionaries, zeroes the value and rebuilds
 * both lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class VitalityMediator : BaseMediator
{
    private CLabel lbl_vitality_value_tip;
    private CLabel lbl_vitality_value;

    private CLabel lbl_title;
    private CButton btn_close;

    private CProgressBar pb_vitality_value;

    private CScrollPanel spl_items;
    private CGrid grid_box;

    /// <summary>
    /// Filled by InitVitalityTaskList; UpdateVitalityTaskList hands data to rows by enumeration
    /// position, not by this key.
    /// </summary>
    private Dictionary<int, ComponentVitalityView> dicVitalityView = new Dictionary<int, ComponentVitalityView>();

    /// <summary>
    /// Box view per reward config id, used by UpdateVitalityNumTask and HundredRewardPos to find a
    /// box by id.
    /// </summary>
    private Dictionary<int, ComponentBoxView> dicBoxView = new Dictionary<int, ComponentBoxView>();

    public VitalityMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/vitality/panel_vitality");
    }

    protected override void GetCom()
    {
        lbl_vitality_value_tip = panel.GetCom("(Label)lbl_vitality_value_tip") as CLabel;
        lbl_vitality_value = panel.GetCom("(Label)lbl_vitality_value") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        pb_vitality_value = panel.GetCom("(ProgressBar)pb_vitality_value") as CProgressBar;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        grid_box = panel.GetCom("(Grid)grid_box") as CGrid;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(40);
        SetMaskActive(true);

        btn_close.SetClickDelegate(Close);

        lbl_title.Text = Language.GetTextByLanguageId(73);
        lbl_vitality_value_tip.Text = Language.GetTextByLanguageId(1007);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 28;
        lbl_vitality_value_tip.FontSize = 23;
        lbl_vitality_value.FontSize = 28;
    }

    public override void Open()
    {
        base.Open();
    }

    /// <summary>
    /// Both lists are built before subscribing and then refreshed from current data, so existing
    /// progress shows without waiting for an event.
    /// </summary>
    protected override void FirstOpen()
    {
        InitVitalityTaskList();
        InitVitalityNumTaskList();

        VitalityData.Ins.UpdateVitalityDelegate += UpdateVitalityTaskList;
        VitalityData.Ins.UpdateVitalityNumDelegate2 += UpdateVitalityNumTask;
        VitalityData.Ins.UpdateVitalityValueDelegate += UpdateVitalityValue;

        RoleData.Ins.updateRoleLevelDelegate += UpdateRoleLevel;

        // Each box is refreshed by the task ids VitalityData reports, so boxes without an entry
        // there keep their placeholder state.
        UpdateVitalityTaskList();
        List<VitalityNumVo> voList = VitalityData.Ins.GetVitalityNumVoList();
        for (int i = 0; i < voList.Count; i++)
        {
            UpdateVitalityNumTask(voList[i].taskId);
        }

        UpdateVitalityValue(VitalityData.Ins.vitalityValue);

        // On a day change InitUI resets both the data and the views.
        Game.Ins.CheckAcrossDayDelegate += InitUI;
    }

    public void InitUI()
    {
        // Clearing first lets the Init methods below register fresh placeholder vos, since they
        // only add ids not already present.
        VitalityData.Ins.dicVitalityNumItem_Vo.Clear();
        VitalityData.Ins.dicVitalityItem_Vo.Clear();
        VitalityData.Ins.UpdateVitalityValue(0);
        InitVitalityTaskList();
        InitVitalityNumTaskList();
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().GetMenuTopView().RefreshVitalityRedPointShow(0);
    }

    public void InitVitalityTaskList()
    {
        spl_items.ClearItem();
        // The dictionary was just cleared, so the Count == 0 test always passes; a null config
        // list leaves the panel empty.
        dicVitalityView.Clear();

        List<ActivityConfigVo> voList = ConfigManager.Ins.GetList<ActivityConfigVo>();
        if (voList != null && dicVitalityView.Count == 0)
        {
            for (int i = 0; i < voList.Count; i++)
            {
                ComponentVitalityView component = spl_items.AddItem<ComponentVitalityView>();

                int roleLevel = RoleData.Ins.GetCurRoleLevel();
                // Rows above the role's level are built but hidden; UpdateRoleLevel reveals them
                // later.
                if (roleLevel >= voList[i].openlevel)
                {
                    component.SetActive(true);
                }
                else
                {
                    component.SetActive(false);
                }

                int taskId = voList[i].id;
                dicVitalityView.Add(taskId, component);

                // Each row starts with a blank TaskMessageVo. An existing VitalityData entry for
                // the id is kept, but the row shows the new blank vo until an update arrives.
                TaskMessageVo task = new TaskMessageVo();
                VitalityVo vo = new VitalityVo(taskId, task);

                if (!VitalityData.Ins.dicVitalityItem_Vo.ContainsKey(taskId))
                {
                    VitalityData.Ins.dicVitalityItem_Vo.Add(taskId, vo);
                }

                component.RefreshItem(vo);
                component.btn_task_state.SetClickDelegate(component.BtnClickTaskState);
            }
            spl_items.Reposition(true);
        }
    }

    public void UpdateVitalityTaskList()
    {
        // Rows take the sorted list item by item, so the task a row shows can change between
        // calls; rows beyond the list length keep their old data.
        List<VitalityVo> taskInfo = VitalityData.Ins.GetVitalitySortedList();
        int index = 0;
        foreach (ComponentVitalityView view in dicVitalityView.Values)
        {
            if (index < taskInfo.Count)
            {
                view.RefreshItem(taskInfo[index]);
                index++;
            }
        }
    }

    public void InitVitalityNumTaskList()
    {
        grid_box.ClearItem();
        dicBoxView.Clear();

        List<ActivityRewardConfigVo> voList = ConfigManager.Ins.GetList<ActivityRewardConfigVo>();
        // As with task rows, the check always passes after the Clear above; box tasks are also
        // given their id through task.Init.
        if (voList != null && dicBoxView.Count == 0)
        {
            for (int i = 0; i < voList.Count; i++)
            {
                ComponentBoxView component = grid_box.AddItem<ComponentBoxView>();
                int taskId = voList[i].id;
                dicBoxView.Add(taskId, component);

                TaskMessageVo task = new TaskMessageVo();
                task.Init(taskId);
                VitalityNumVo vo = new VitalityNumVo(taskId, task);

                if (!VitalityData.Ins.dicVitalityNumItem_Vo.ContainsKey(taskId))
                {
                    VitalityData.Ins.dicVitalityNumItem_Vo.Add(taskId, vo);
                }

                component.btn_box_icon.SetClickDelegate(component.BtnClickBox);
                component.btn_box_icon.SetPressDownDeleate(component.BtnPressDownBoxByVitality);
                component.btn_box_icon.SetPressUpDeleate(component.BtnPressUpBoxByArena);

                component.RefreshItem(vo);
            }
            grid_box.Reposition();
        }
    }

    /// <summary>
    /// Logs and skips when the id is unknown to VitalityData or has no box view, for example a box
    /// id that is absent from the reward config.
    /// </summary>
    public void UpdateVitalityNumTask(int taskId)
    {
        if (VitalityData.Ins.dicVitalityNumItem_Vo.ContainsKey(taskId))
        {
            if (dicBoxView.ContainsKey(taskId))
            {
                dicBoxView[taskId].RefreshItem(VitalityData.Ins.dicVitalityNumItem_Vo[taskId]);
            }
            else
            {
                LogUtil.Log_chq("活跃宝箱任务字典中没有该ui任务id:" + taskId);
            }
        }
        else
        {
            LogUtil.Log_chq("活跃宝箱任务字典中没有该任务id:" + taskId);
        }
    }

    public void UpdateVitalityValue(int value)
    {
        lbl_vitality_value.Text = value.ToString();
        // The bar fill is value / 100, so 50 gives 0.5, and values above 100 pass more than 1 to
        // SetValue.
        pb_vitality_value.SetValue(value / 100f);
    }

    /// <summary>
    /// Only reveals rows whose openlevel is now met; rows are never hidden here, and the list is
    /// repositioned so newly shown rows are laid out.
    /// </summary>
    private void UpdateRoleLevel()
    {
        foreach (ComponentVitalityView view in dicVitalityView.Values)
        {
            ActivityConfigVo vo = ConfigManager.Ins.Get<ActivityConfigVo>(view.curTaskId);
            if (vo != null)
            {
                int roleLevel = RoleData.Ins.GetCurRoleLevel();
                if (roleLevel >= vo.openlevel)
                {
                    view.SetActive(true);
                }
            }
        }

        spl_items.Reposition(true);
    }

    /// <summary>
    /// Position from AssistantMgr for the box whose reward id is 5, or Vector2.zero when no such
    /// box was built.
    /// </summary>
    public Vector2 HundredRewardPos
    {
        get 
        {
            if (dicBoxView.ContainsKey(5))
            {
                return AssistantMgr.Ins.GetGoPos(dicBoxView[5].go.transform);
            }
            return Vector2.zero;
        }
    }
}
