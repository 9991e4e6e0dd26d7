/*
 * A popup that lists buildings under construction or being upgraded, up to two suggested buildings
 * to build or upgrade, and a random tip. Refresh rebuilds everything from BuildingData whenever
 * the popup opens or a building levels up, through the delegate subscribed in FirstOpen. It sizes
 * each section from its row count and resizes the border to fit. Update ticks each in-progress row
 * every frame. Clicking any row closes the popup and has BuildingMediator focus that building and
 * show an arrow on it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BuildingBuildMediator : BaseMediator
{
    CSprite sp_border;

    CTable tb_build;

    CGameObject go_build_building;
    CGrid grid_build_building;

    CGameObject go_build_separate;

    CGameObject go_build_can_build;
    CGrid grid_build_can_build;

    CGameObject go_build_tip;
    CLabel lbl_build_tip;

    CGameObject go_build_complete;

    CLabel lbl_d_building;
    CLabel lbl_d_canbuild;
    CLabel lbl_d_complete;

    /// <summary>
    /// These are the rows currently in the grids, kept so Update and BtnClick can reach them.
    /// </summary>
    List<ComponentBuildBuildingView> buildingViewList = new List<ComponentBuildBuildingView>();
    List<ComponentBuildCanBuildView> canBuildViewList = new List<ComponentBuildCanBuildView>();

    /// <summary>
    /// Scratch lists reused across refreshes and cleared before each use.
    /// </summary>
    List<BuildingVo> buildingVo_tempList = new List<BuildingVo>();
    List<string> string_tempList = new List<string>();

    public BuildingBuildMediator()
    { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/building/build/panel_build");
    }

    protected override void GetCom()
    {
        sp_border = panel.GetCom("(Sprite)sp_border") as CSprite;

        tb_build = panel.GetCom("(Table)tb_build") as CTable;

        go_build_building = panel.GetCom("(GameObject)go_build_building");
        grid_build_building = panel.GetCom("(Grid)grid_build_building") as CGrid;

        go_build_separate = panel.GetCom("(GameObject)go_build_separate");

        go_build_can_build = panel.GetCom("(GameObject)go_build_can_build");
        grid_build_can_build = panel.GetCom("(Grid)grid_build_can_build") as CGrid;

        go_build_tip = panel.GetCom("(GameObject)go_build_tip");
        lbl_build_tip = panel.GetCom("(Label)lbl_build_tip") as CLabel;

        go_build_complete = panel.GetCom("(GameObject)go_build_complete");

        lbl_d_building = panel.GetCom("(Label)lbl_d_building") as CLabel;
        lbl_d_canbuild = panel.GetCom("(Label)lbl_d_canbuild") as CLabel;
        lbl_d_complete = panel.GetCom("(Label)lbl_d_complete") as CLabel;
    }

    protected override void Init()
    {
        GetCom();

        SetFix(74);

        InitDefault();

        // Clicking the background mask closes the popup.
        this.maskView.btn_mask.SetClickDelegate(Close);
    }

    private void InitDefault()
    {
        lbl_d_building.Text = Language.GetTextByLanguageId(709);
        lbl_d_canbuild.Text = Language.GetTextByLanguageId(710);
        lbl_d_complete.Text = Language.GetTextByLanguageId(711);
    }

    protected override void FirstOpen()
    {
        buildingViewList.Clear();
        canBuildViewList.Clear();

        // Each level-up triggers a full Refresh.
        BuildingData.Ins.buildingLevelUpDelegate += BuildingLevelUp;
    }

    public override void Open()
    {
        base.Open();

        Refresh();
    }

    /// <summary>
    /// Only in-progress rows are ticked, since they show changing progress.
    /// </summary>
    public override void Update(float deltaTime)
    {
        for (int i = 0; i < buildingViewList.Count; i++)
        {
            buildingViewList[i].UpdateData();
        }
    }

    /// <summary>
    /// One handler serves every row and finds the clicked row by its button. Suggestion rows are
    /// checked first, and only they advance the assistant step.
    /// </summary>
    private void BtnClick(CButton source)
    {
        for (int i = 0; i < canBuildViewList.Count; i++)
        {
            ComponentBuildCanBuildView view = canBuildViewList[i];
            if (view.btn_build_can_build == source)
            {
                Close();

                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(view.buildingVo.id, null, true);
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().ShowArrowEffect(view.buildingVo.id);

                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.SuggestUpBuildFirstPos);

                return;
            }
        }

        for (int i = 0; i < buildingViewList.Count; i++)
        {
            ComponentBuildBuildingView view = buildingViewList[i];
            if (view.btn_build_building == source)
            {
                Close();

                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(view.buildingVo.id, null, true);
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().ShowArrowEffect(view.buildingVo.id);

                return;
            }
        }
    }

    private void BuildingLevelUp(int buildingId)
    {
        Refresh();
    }

    private void Refresh()
    {
        // Refreshes while closed are skipped; Open calls Refresh again anyway.
        if (!IsOpen)
            return;

        int buildingCount = 0;
        // 建造中建筑
        {
            buildingVo_tempList.Clear();
            foreach (BuildingVo vo in BuildingData.Ins.GetBuildingList())
            {
                if (vo != null)
                {
                    if (vo.state == EBuildingUIState.building ||
                        vo.state == EBuildingUIState.upgrading)
                    {
                        buildingVo_tempList.Add(vo);
                    }
                }
            }

            // The grid and list are rebuilt from scratch so no row from an earlier refresh
            // remains.
            grid_build_building.ClearItem();
            buildingViewList.Clear();
            foreach (BuildingVo vo in buildingVo_tempList)
            {
                ComponentBuildBuildingView view = grid_build_building.AddItem<ComponentBuildBuildingView>();
                view.buildingVo = vo;
                view.btn_build_building.SetClickDelegate(BtnClick);
                view.UpdateData();

                buildingViewList.Add(view);

                buildingCount++;
            }
            grid_build_building.Reposition();
        }

        int canBuildingCount = 0;
        // 可建造建筑和可升级建筑
        {
            buildingVo_tempList.Clear();
            foreach (BuildingVo vo in BuildingData.Ins.GetBuildingList())
            {
                if (vo != null)
                {
                    if (vo.state == EBuildingUIState.canBuild ||
                        vo.CanLevelUp())
                    {
                        buildingVo_tempList.Add(vo);
                    }
                }
            }

            // The list is sorted before the cut to two, so the sort order decides which
            // suggestions appear.
            SortUtil.Sort(buildingVo_tempList);

            grid_build_can_build.ClearItem();
            canBuildViewList.Clear();
            // At most two suggestion rows are shown. For example, 5 candidates give 2 rows and 1
            // candidate gives 1 row.
            for (int i = 0; i < Math.Min(buildingVo_tempList.Count, 2); i++)
            {
                ComponentBuildCanBuildView view = grid_build_can_build.AddItem<ComponentBuildCanBuildView>();
                view.buildingVo = buildingVo_tempList[i];
                view.btn_build_can_build.SetClickDelegate(BtnClick);
                view.UpdateData();

                canBuildingCount++;

                canBuildViewList.Add(view);
            }
            grid_build_can_build.Reposition();
        }

        int tipCount = 0;
        // tip
        {
            string_tempList.Clear();

            // Tip config 12 must split on ';' into exactly two parts. The first is eligible when
            // the VIP level is below the threshold, the second when the player level is below its
            // threshold.
            TipsConfigVo tipConfig = ConfigManager.Ins.Get<TipsConfigVo>(12);

            if (tipConfig != null)
            {
                string[] tips = tipConfig.text.Split(';');
                if (tips.Length == 2)
                {
                    if (RoleData.Ins.GetCurRole().vipLevel < Singleton<CurConfigManager>.Ins.AddBuildCountVipLevel)
                    {
                        string_tempList.Add(tips[0]);
                        tipCount++;
                    }

                    if (RoleData.Ins.GetCurRole().level < Singleton<CurConfigManager>.Ins.AddBuildCountPlayerLevel)
                    {
                        string_tempList.Add(tips[1]);
                        tipCount++;
                    }
                }
            }

            if (string_tempList.Count > 0)
            {
                // One eligible tip is picked at random. With none eligible, the label keeps its
                // old text but the section is hidden below.
                int pickTip = RandomUtil.RandomInt(string_tempList.Count);
                lbl_build_tip.Text = string_tempList[pickTip];
            }
        }

        // Every section is hidden first, then only the needed ones are shown.
        go_build_building.SetActive(false);
        go_build_separate.SetActive(false);
        go_build_can_build.SetActive(false);
        go_build_complete.SetActive(false);
        go_build_tip.SetActive(false);

        // This sum is the total height of the visible sections.
        int cloiseHeight = 0;
        if (buildingCount > 0)
        {
            go_build_building.SetActive(true);
            // The height is a 36 header plus 40 per row. For example, 2 rows give 116.
            go_build_building.GetWidget().height = 36 + buildingCount * 40;
            cloiseHeight += go_build_building.GetWidget().height;

            // The separator appears only under the in-progress section.
            go_build_separate.SetActive(true);
            cloiseHeight += go_build_separate.GetWidget().height;
        }

        if (canBuildingCount > 0)
        {
            go_build_can_build.SetActive(true);
            go_build_can_build.GetWidget().height = 36 + canBuildingCount * 40;
            cloiseHeight += go_build_can_build.GetWidget().height;
        }
        else
        {
            // With no suggestions, the completion section is shown instead.
            go_build_complete.SetActive(true);
            cloiseHeight += go_build_complete.GetWidget().height;
        }

        if (tipCount > 0)
        {
            go_build_tip.SetActive(true);
            cloiseHeight += go_build_tip.GetWidget().height;
        }

        tb_build.Reposition();

        // The width is fixed at 300, and the height is the section total plus 30. For example,
        // with 1 suggestion, nothing in progress and no tip, 76 + 30 = 106.
        sp_border.Size = new Vector2(300, cloiseHeight + 30);
    }

    public Vector2 FirstUpBuildPos()
    {
        // Reads the first suggestion row, so at least one must exist.
        return AssistantMgr.Ins.GetGoPos(grid_build_can_build.tf.GetChild(0));
    }
}
