/*
 * Drives the achievement window. Five tab checkboxes each list one row per achievement type whose
 * belong matches the tab, and a second page lists achievement-point rewards. Rows are pooled in
 * itemsList, reused across tabs and numbered from 10 by SetItemIndex. At most one row is expanded
 * at a time, and FoldItem shifts the rows below it by hand. Progress and red-point state come from
 * AchieveData; after a claim, AchieveData.OnGetRewards calls back here to refresh the affected row
 * or the point page and the tab red points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class AchieveMediator : BaseMediator
{
    private CButton btn_close;
    /// <summary>
    /// 将领成就
    /// </summary>
    private CCheckbox cb_role;
    private CSprite sp_redpoint_cb_role;
    /// <summary>
    /// 游历
    /// </summary>
    private CCheckbox cb_deity;
    private CSprite sp_redpoint_cb_deity;
    /// <summary>
    /// 战斗
    /// </summary>
    private CCheckbox cb_fight;
    private CSprite sp_redpoint_cb_fight;
    /// <summary>
    /// 城市
    /// </summary>
    private CCheckbox cb_city;
    private CSprite sp_redpoint_cb_city;
    /// <summary>
    /// 累积
    /// </summary>
    private CCheckbox cb_accumulation;
    private CSprite sp_redpoint_cb_accumulation;

    private CScrollPanel spl_items;

    /// <summary>
    /// Containers of the achievement and point pages; ShowPointPage keeps exactly one of them
    /// visible.
    /// </summary>
    private CGameObject go_achieve;
    private CGameObject go_point;
    private CScrollPanel spl_points;

    private CGameObject go_switch_achieve;
    /// <summary>
    /// 成就点切换按钮
    /// </summary>
    private CButton btn_switch;
    /// <summary>
    /// 当前成就点
    /// </summary>
    CLabel lbl_cur_point;
    /// <summary>
    /// 成就点领取宝箱按钮
    /// </summary>
    CSprite sp_box;

    /// <summary>
    /// Box effect that ShowPointPage creates once and afterwards only toggles; it is visible while
    /// a point reward can be claimed.
    /// </summary>
    GameObject pointCanGetEff;

    private CGameObject go_switch_point;
    /// <summary>
    /// 成就页面返回按钮
    /// </summary>
    private CButton btn_backachieve;
    /// <summary>
    /// 达成全部成就
    /// </summary>
    private CGameObject go_reach_all;

    //------------翻译
    private CLabel lbl_d_reachall;
    private CLabel lbl_d_role;
    private CLabel lbl_d_deity;
    private CLabel lbl_d_fight;
    private CLabel lbl_d_city;
    private CLabel lbl_d_accumulation;
    private CLabel lbl_d_pointreward;
    private CLabel lbl_d_backachieve;

    /// <summary>
    /// GameObject of the expanded row, or null when every row is collapsed.
    /// </summary>
    private GameObject m_CurUnFoldItem;

    /// <summary>
    /// Shared group list that all five tabs join.
    /// </summary>
    private List<CCheckbox> checkboxGroup = new List<CCheckbox>();
    /// <summary>
    /// Point rows, built on the first switch to the point page and kept from then on.
    /// </summary>
    private List<ComponentAchievePoint> pointList = new List<ComponentAchievePoint>();
    /// <summary>
    /// First config of each type on the current tab, in config order; each one gets a row.
    /// </summary>
    List<AchieveConfigVo> showList = new List<AchieveConfigVo>();
    /// <summary>
    /// Types already placed in showList during ShowPage.
    /// </summary>
    List<int> recordTypeList = new List<int>();

    /// <summary>
    /// Pooled achievement rows; rows beyond showList are hidden, not destroyed.
    /// </summary>
    List<ComponentAchieveView> itemsList = new List<ComponentAchieveView>();

    /// <summary>
    /// Refers to AchieveData's scratch list rather than a copy, so it changes on the next
    /// GetRedPointBelongList call.
    /// </summary>
    List<int> showRedPointBelongList = new List<int>();
    /// <summary>
    /// Scratch list of visible row names used by SetItemIndex.
    /// </summary>
    List<int> temp = new List<int>();


    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/achieve/panel_achieve");
    }

    protected override void GetCom()
    {
        // Components are looked up by "(Kind)name" keys; the as-cast yields null if the found
        // component is of another kind.
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_role = panel.GetCom("(Checkbox)cb_role") as CCheckbox;
        sp_redpoint_cb_role = panel.GetCom("(Sprite)sp_redpoint_cb_role") as CSprite;
        cb_deity = panel.GetCom("(Checkbox)cb_deity") as CCheckbox;
        sp_redpoint_cb_deity = panel.GetCom("(Sprite)sp_redpoint_cb_deity") as CSprite;
        cb_fight = panel.GetCom("(Checkbox)cb_fight") as CCheckbox;
        sp_redpoint_cb_fight = panel.GetCom("(Sprite)sp_redpoint_cb_fight") as CSprite;
        cb_city = panel.GetCom("(Checkbox)cb_city") as CCheckbox;
        sp_redpoint_cb_city = panel.GetCom("(Sprite)sp_redpoint_cb_city") as CSprite;
        cb_accumulation = panel.GetCom("(Checkbox)cb_accumulation") as CCheckbox;
        sp_redpoint_cb_accumulation = panel.GetCom("(Sprite)sp_redpoint_cb_accumulation") as CSprite;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;

        go_point = panel.GetCom("(GameObject)go_point");
        go_achieve = panel.GetCom("(GameObject)go_achieve");
        spl_points = panel.GetCom("(ScrollPanel)spl_points") as CScrollPanel;
        go_switch_achieve = panel.GetCom("(GameObject)go_switch_achieve");
        btn_switch = panel.GetCom("(Button)btn_switch") as CButton;
        lbl_cur_point = panel.GetCom("(Label)lbl_cur_point") as CLabel;
        sp_box = panel.GetCom("(Sprite)sp_box") as CSprite;
        go_switch_point = panel.GetCom("(GameObject)go_switch_point");
        btn_backachieve = panel.GetCom("(Button)btn_backachieve") as CButton;
        go_reach_all = panel.GetCom("(GameObject)go_reach_all");

        //-----------翻译
        lbl_d_reachall = panel.GetCom("(Label)lbl_d_reachall") as CLabel;
        lbl_d_role = panel.GetCom("(Label)lbl_d_role") as CLabel;
        lbl_d_deity = panel.GetCom("(Label)lbl_d_deity") as CLabel;
        lbl_d_fight = panel.GetCom("(Label)lbl_d_fight") as CLabel;
        lbl_d_city = panel.GetCom("(Label)lbl_d_city") as CLabel;
        lbl_d_accumulation = panel.GetCom("(Label)lbl_d_accumulation") as CLabel;
        lbl_d_pointreward = panel.GetCom("(Label)lbl_d_pointreward") as CLabel;
        lbl_d_backachieve = panel.GetCom("(Label)lbl_d_backachieve") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(95);
        SetMaskActive(false);


        // Labels are filled before the lists are cleared and the tabs rewired.
        InitDefault();
        //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
        checkboxGroup.Clear();
        itemsList.Clear();
        pointList.Clear();
        // Every tab reports to CheckboxStateChange, which acts only when a tab turns on.
        cb_role.SetGroup(checkboxGroup);
        cb_role.SetStateChange(CheckboxStateChange);
        cb_deity.SetGroup(checkboxGroup);
        cb_deity.SetStateChange(CheckboxStateChange);
        cb_fight.SetGroup(checkboxGroup);
        cb_fight.SetStateChange(CheckboxStateChange);
        cb_city.SetGroup(checkboxGroup);
        cb_city.SetStateChange(CheckboxStateChange);
        cb_accumulation.SetGroup(checkboxGroup);
        cb_accumulation.SetStateChange(CheckboxStateChange);

        btn_close.SetClickDelegate(OnCloseClicked);
        btn_switch.SetClickDelegate(OnBtnSwitch);
        btn_backachieve.SetClickDelegate(OnBackAchieve);

    }

    /// <summary>
    /// 翻译
    /// </summary>
    void InitDefault()
    {
        lbl_d_reachall.Text = Language.GetTextByLanguageId(633);
        lbl_d_role.Text = Language.GetTextByLanguageId(634);
        lbl_d_deity.Text = Language.GetTextByLanguageId(635);
        lbl_d_fight.Text = Language.GetTextByLanguageId(636);
        lbl_d_city.Text = Language.GetTextByLanguageId(637);
        lbl_d_accumulation.Text = Language.GetTextByLanguageId(638);
        lbl_d_pointreward.Text = Language.GetTextByLanguageId(639);
        lbl_d_backachieve.Text = Language.GetTextByLanguageId(640);
    }

    protected override void FirstOpen()
    {
        // Subscribes to claim results; AchieveData.Reset clears this delegate.
        AchieveData.Ins.OnGetRewards += OnGetRewards;
    }

    public override void Open()
    {
        base.Open();
        // Opens on the role tab with the achievement page showing, then refreshes the red points
        // for that state.
        cb_role.IsChecked = true;
        ShowPointPage(false);
        UpdateRedPoint();
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Open();
    }


    void CheckboxStateChange(CCheckbox checkbox, bool state)
    {
        // Uncheck events are ignored, so only the tab that turns on rebuilds the list.
        if (state == true)
        {
            if (checkbox == cb_role)
            {
                ShowPage(AchievePageType.Role);
            }
            else if (checkbox == cb_deity)
            {
                ShowPage(AchievePageType.Deity);
            }
            else if (checkbox == cb_fight)
            {
                ShowPage(AchievePageType.Fight);
            }
            else if (checkbox == cb_city)
            {
                ShowPage(AchievePageType.City);
            }
            else if (checkbox == cb_accumulation)
            {
                ShowPage(AchievePageType.Accumulation);
            }
        }
    }

    void ShowPage(AchievePageType pageType)
    {
        // Rebuilds the row list for one tab. Rows are taken from the pool or created, each gets
        // its type and stored task, the rest are hidden, and the rows are then laid out and
        // renumbered.
        showList.Clear();
        recordTypeList.Clear();
        AchieveConfigVo theAchieveConfigVo = null;
        for (int i = 0; i < AchieveData.Ins.allAchieveConfigVo.Count; i++)
        {
            theAchieveConfigVo = AchieveData.Ins.allAchieveConfigVo[i];
            // Only the first config of each type in table order becomes a row; the row is
            // refreshed by type, not by that config.
            if (theAchieveConfigVo.belong == (int)pageType && !recordTypeList.Contains(theAchieveConfigVo.type))
            {
                recordTypeList.Add(theAchieveConfigVo.type);
                showList.Add(theAchieveConfigVo);
            }
        }

        ComponentAchieveView theView = null;
        for (int i = 0; i < showList.Count; i++)
        {
            if (i < itemsList.Count)
            {
                itemsList[i].SetActive(true);
                theView = itemsList[i];
            }
            else
            {
                theView = spl_items.AddItem<ComponentAchieveView>();
                // Sets a new row's reward panel two depth levels above the window panel.
                theView.spl_rewards.tf.GetComponent<UIPanel>().depth = panel.go.GetComponent<UIPanel>().depth + 2;
                theView.btn_item.SetClickDelegate(OnItemClicked);

                itemsList.Add(theView);
            }

            TaskMessageVo taskMessageVo = null;
            for (int j = 0; j < AchieveData.Ins.curAchiveTasks.Count; j++)
            {
                if (AchieveData.Ins.curAchiveTasks[j].taskId == showList[i].type)
                {
                    taskMessageVo = AchieveData.Ins.curAchiveTasks[j];
                    break;
                }
            }
            // A type with no stored task passes null.
            theView.RefreshItem(showList[i].type, taskMessageVo);
        }

        // Surplus pooled rows are hidden rather than destroyed.
        for (int i = showList.Count; i < itemsList.Count; i++)
        {
            itemsList[i].SetActive(false);
        }

        spl_items.Reposition(true);
        // Indices are reassigned after the visible set changes, because folding and scrolling look
        // rows up by them.
        SetItemIndex();
        lbl_cur_point.Text = RoleData.Ins.GetCurRole().achievePoint.ToString();
        // A row left expanded from the previous tab is collapsed, and the marker is cleared.
        if (m_CurUnFoldItem != null)
        {
            FoldItem(GetItemIndex(m_CurUnFoldItem), true);
            m_CurUnFoldItem = null;
        }
    }


    void OnItemClicked(CButton btn)
    {
        // The button sits under the row's GameObject, so its parent identifies the row. Clicking
        // the expanded row collapses it; clicking another row collapses the expanded one first and
        // then expands the clicked one.
        var clickIndex = GetItemIndex(btn.tf.parent.gameObject);
        if (m_CurUnFoldItem == null)
        {
            FoldItem(clickIndex, false);
            m_CurUnFoldItem = btn.tf.parent.gameObject;

            if (IsClickLast(clickIndex))
            {
                // Scrolls to the row: index minus 10 is its visible position, so index 13 with
                // gridInterval 120 gives (0, -360). With nothing expanded before, this happens
                // only when the clicked row is the last visible one.
                spl_items.dragOffset = new Vector2(0, -(clickIndex - 10) * spl_items.gridInterval);
            }
        }
        else
        {
            var lastIndex = GetItemIndex(m_CurUnFoldItem);
            if (lastIndex == clickIndex)
            {
                FoldItem(lastIndex, true);
                m_CurUnFoldItem = null;
            }
            else
            {
                FoldItem(lastIndex, true);
                FoldItem(clickIndex, false);
                m_CurUnFoldItem = btn.tf.parent.gameObject;

                spl_items.dragOffset = new Vector2(0, -(clickIndex - 10) * spl_items.gridInterval);
            }
        }
    }
    /// <summary>
    /// 折叠收起
    /// </summary>
    /// <param name="clickIndex"></param>
    /// <param name="m_IsFold"></param>
    void FoldItem(int clickIndex, bool m_IsFold)
    {
        // Changes one row's height and moves every row with a higher index by the difference,
        // since row positions are adjusted by hand here. Folding moves later rows up by the
        // GetHeight value read before HideDetails. Unfolding moves them down by what ShowDetails
        // returns, e.g. 200 gives -200 on y.
        float theHeightVal = 0f;

        for (int i = 0; i < itemsList.Count; i++)
        {
            int theIndex = GetItemIndex(itemsList[i].go);
            if (theIndex == clickIndex)
            {
                if (m_IsFold)
                {
                    theHeightVal = itemsList[i].GetHeight();
                    itemsList[i].HideDetails();
                }
                else
                {
                    theHeightVal = -itemsList[i].ShowDetails();
                }
                break;
            }
        }

        for (int i = 0; i < itemsList.Count; i++)
        {
            int theIndex = GetItemIndex(itemsList[i].go);
            // Rows at or above the changed row stay where they are.
            if (theIndex > clickIndex)
            {
                itemsList[i].go.transform.localPosition += new Vector3(0, theHeightVal, 0);
            }
        }
    }

    /// <summary>
    /// 框体位移动画
    /// </summary>
    /// <param name="view"></param>
    /// <param name="reginPosition"></param>
    /// <param name="targetPosition"></param>
    void GameObjectPositioAnim(ComponentAchieveView view, Vector3 reginPosition, Vector3 targetPosition)
    {
        // Restarts the row's tween from reginPosition to targetPosition over 0.2 s; a row without
        // a tween is left as it is.
        var theTweenPosition = view.tweenPosition;
        if (theTweenPosition != null)
        {
            theTweenPosition.ResetToBeginning();
            theTweenPosition.from = reginPosition;
            theTweenPosition.to = targetPosition;
            theTweenPosition.enabled = true;
            theTweenPosition.duration = 0.2f;
            theTweenPosition.PlayForward();
        }
    }

    void OnCloseClicked(CButton btn)
    {
        this.Close();
    }

    void OnBtnSwitch(CButton btn)
    {
        // Shows the point page, creates its rows from the config table only the first time, then
        // refreshes every row's progress. OnGetRewards calls it with null, so btn is not used.
        ShowPointPage(true);
        if (pointList.Count <= 0)
        {
            var temp = ConfigManager.Ins.GetList<AchievePointConfigVo>();
            for (int i = 0; i < temp.Count; i++)
            {
                var theItem = spl_points.AddItem<ComponentAchievePoint>();
                theItem.RefreshView(temp[i]);

                pointList.Add(theItem);
            }
        }
        RefreshPointProgress();
        spl_points.Reposition(true);
    }
    void OnBackAchieve(CButton btn)
    {
        ShowPointPage(false);
    }

    void RefreshPointProgress()
    {
        // Each point row gets the stored task whose taskId equals its config id, or null when
        // there is none.
        for (int i = 0; i < pointList.Count; i++)
        {
            TaskMessageVo taskMessageVo = null;
            for (int j = 0; j < AchieveData.Ins.curAchivePointTasks.Count; j++)
            {
                if (AchieveData.Ins.curAchivePointTasks[j].taskId == pointList[i].configVo.id)
                {
                    taskMessageVo = AchieveData.Ins.curAchivePointTasks[j];
                    break;
                }
            }
            pointList[i].UpdateProgress(taskMessageVo);
        }
    }

    void OnGetRewards(int type, TaskMessageVo task)
    {
        // For an achievement claim, refreshes the row of that type. If that row is no longer
        // claimable, or no row matches, the expanded row is collapsed and the list is laid out
        // again. A point claim rebuilds the point page through OnBtnSwitch, which also switches to
        // that page.
        if (type == 1)
        {
            bool tempBool = false;
            for (int i = 0; i < itemsList.Count; i++)
            {
                if (itemsList[i].configVo.type == task.taskId)
                {
                    itemsList[i].RefreshItem(task.taskId, task);
                    // Read after RefreshItem, so it reflects the claim just applied.
                    tempBool = itemsList[i].curRewardsGetType == RewardsGetType.Can;
                    break;
                }
            }
            SetItemIndex();
            if (!tempBool)
            {
                if (m_CurUnFoldItem != null)
                {
                    FoldItem(GetItemIndex(m_CurUnFoldItem), true);
                    m_CurUnFoldItem = null;
                }
                spl_items.Reposition(true);
            }
        }
        else if (type == 2)
        {
            OnBtnSwitch(null);
        }

        UpdateRedPoint();
    }

    void ShowPointPage(bool show)
    {
        // The achievement and point containers, and their switch areas, are always shown opposite
        // to each other.
        go_point.SetActive(show);
        go_achieve.SetActive(!show);

        go_switch_point.SetActive(show);
        go_switch_achieve.SetActive(!show);

        if (!show)
        {
            // The box effect is created on the first return to the achievement page; after that it
            // is only shown while a point reward is claimable.
            if (pointCanGetEff == null)
            {
                pointCanGetEff = Singleton<EffectManager>.Ins.PlayUiEffect("baoxiangkelinqu", sp_box.tf, sp_box.GetWidget(), 0, false);
            }
            if (pointCanGetEff != null)
            {
                pointCanGetEff.SetActive(AchieveData.Ins.IsAchieveShowRedPoint());
            }
        }
    }

    void UpdateRedPoint()
    {
        // Each tab's red point shows when its AchievePageType value appears among the belong
        // values that have a claimable achievement. The reach-all marker shows once every
        // achievement is complete.
        showRedPointBelongList = AchieveData.Ins.GetRedPointBelongList();

        sp_redpoint_cb_role.SetActive(showRedPointBelongList.Contains((int)AchievePageType.Role));
        sp_redpoint_cb_deity.SetActive(showRedPointBelongList.Contains((int)AchievePageType.Deity));
        sp_redpoint_cb_fight.SetActive(showRedPointBelongList.Contains((int)AchievePageType.Fight));
        sp_redpoint_cb_city.SetActive(showRedPointBelongList.Contains((int)AchievePageType.City));
        sp_redpoint_cb_accumulation.SetActive(showRedPointBelongList.Contains((int)AchievePageType.Accumulation));

        go_reach_all.SetActive(AchieveData.Ins.IsCompleteAllAchieve());
    }


    int GetItemIndex(GameObject go)
    {
        // Rows are matched by GameObject name, so names must be unique. An unknown row gives 0,
        // which is below every assigned index, since those start at 10.
        for (int i = 0; i < itemsList.Count; i++)
        {
            if (itemsList[i].go.name == go.name)
            {
                return itemsList[i].index;
            }
        }
        return 0;
    }

    /// <summary>
    /// 设置item排序索引
    /// </summary>
    void SetItemIndex()
    {
        // Row names are numbers. Visible rows are ranked by name and given 10, 11, ... in that
        // order, e.g. visible names 3, 1, 2 get 12, 10, 11. Hidden rows keep their old index.
        temp.Clear();
        for (int i = 0; i < itemsList.Count; i++)
        {
            if (itemsList[i].go.activeInHierarchy)
            {
                temp.Add(int.Parse(itemsList[i].go.name));
            }
        }

        temp.Sort();

        for (int i = 0; i < temp.Count; i++)
        {
            for (int j = 0; j < itemsList.Count; j++)
            {
                if (temp[i] == int.Parse(itemsList[j].go.name))
                {
                    itemsList[j].index = 10 + i;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 判断最后一个item是否选择
    /// </summary>
    /// <param name="clickIndex"></param>
    /// <returns></returns>
    bool IsClickLast(int clickIndex)
    {
        // True when no visible row has a higher index than clickIndex.
        for (int i = 0; i < itemsList.Count; i++)
        {
            if (itemsList[i].go.activeInHierarchy && clickIndex < GetItemIndex(itemsList[i].go))
            {
                return false;
            }
        }
        return true;
    }
}
