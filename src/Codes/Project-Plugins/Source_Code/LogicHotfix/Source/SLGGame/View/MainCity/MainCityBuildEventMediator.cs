/*
 * Window that lists buildings with active events, plus one trailing special row counting down to
 * the next refresh. Open rebuilds every row from BuildingData's sorted event-building list.
 * BuildingData's update delegate calls UpdateBuildEvents, which adds or removes one row and then
 * reassigns all rows to the newly sorted list, so the display order follows the sort. Update runs
 * the overall countdown and closes the window when time runs out or the finish cap is reached. It
 * also ticks every row and refreshes the refresh-button and empty-tip state. Close clears all rows
 * so the next Open starts from an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

public class MainCityBuildEventMediator : BaseMediator
{

	private CLabel lbl_title_name;

	private CButton btn_close;
	
	private CScrollPanel spl_items;

	private CButton btn_refresh_now;
	private CLabel lbl_refresh_btn_name;

	private CLabel lbl_left_total_time;
	private CLabel lbl_timer;

    public CLabel lbl_empty_tip;

    /// <summary>
    /// Config value 8602 times 60. Update feeds it to AddSeconds, so it is a number of seconds.
    /// </summary>
    private float totalTime;

    private double leftTime;

    public double refreshIntervalTime;

	//item view list
	private List<ComponentBuildEventItemView> buildEventViewList = new List<ComponentBuildEventItemView>();

	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/main_city_event/panel_main_city_event");
	}
    #region override function

    protected override void GetCom()
	{
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
		spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;

		btn_refresh_now = panel.GetCom("(Button)btn_refresh_now") as CButton;
		lbl_refresh_btn_name = panel.GetCom("(Label)lbl_refresh_btn_name") as CLabel;
		lbl_left_total_time = panel.GetCom("(Label)lbl_left_total_time") as CLabel;
		lbl_timer = panel.GetCom("(Label)lbl_timer") as CLabel;
        lbl_empty_tip = panel.GetCom("(Label)lbl_empty_tip") as CLabel;
    }

    protected override void FirstOpen()
	{
        
        // The handler is registered here in FirstOpen, not in Open. While the window is closed,
        // UpdateBuildEvents returns straight away.
        BuildingData.Ins.updateBuildingDelegate += UpdateBuildEvents;

        totalTime = Singleton<CurConfigManager>.Ins.GetCurConfigValue(8602) * 60;

        refreshIntervalTime = Singleton<CurConfigManager>.Ins.GetCurConfigValue(8603) * 60;

    }

	//每次刷新事件内容，都会走次函数
	public void UpdateBuildEvents(int buildId)
	{
        

        if (!IsOpen)
        {
            LogUtil.Log_lj("界面关闭，不做UI处理");
            return;
        }

		BuildingVo _buildvo = BuildingData.Ins.GetBuilding(buildId);

		if (_buildvo != null && _buildvo.messageVo != null)
		{
			int eventId = _buildvo.messageVo.eventId;

			// isExistItem ends true only when no row's building has this eventId. In that case a
			// new row is added. Otherwise the building's row is deleted if its event id is 0 or
			// its event is disposed.
			bool isExistItem = true;
			foreach (ComponentBuildEventItemView tempView in buildEventViewList)
			{
				if (tempView.buildingVo != null && tempView.buildingVo.messageVo.eventId == eventId)
				{
					isExistItem = false;
					break;
				}
			}

			if (isExistItem)
			{
				// The new row starts hidden. The reassignment pass below decides what it shows and
				// whether it is visible.
				ComponentBuildEventItemView itemView = spl_items.AddItem<ComponentBuildEventItemView>();
				itemView.buildingVo = _buildvo;

				itemView.btn_go.SetClickDelegate(ClickGo);
				itemView.UpdateData();
                itemView.SetActive(false);
                buildEventViewList.Add(itemView);
            }
            else
			{
				if (eventId == 0 || _buildvo.messageVo.isEventDispose)
				{
					DeleteItem(buildId);
				}
			}

            // All rows are hidden first. The first list.Count rows then take buildings in sorted
            // order, the first leftover row becomes the special row, and any further leftovers
            // stay hidden. For example, 3 rows and 2 event buildings give rows 0 and 1 as normal
            // and row 2 as special.
            foreach (ComponentBuildEventItemView tempView in buildEventViewList)
            {
                tempView.SetActive(false);
            }

            List<BuildingVo> list = BuildingData.Ins.GetBuildingContainBuildEventList();
            SortUtil.SortBuildingEvent(list);

            int i = 0;
            bool hasSpecial = false;
            foreach (ComponentBuildEventItemView view in buildEventViewList)
            {
                if (i <= list.Count - 1)
                {
                    view.buildingVo = list[i++];
                    view.normal = true;
                    view.UpdateData();
                    view.SetActive(true);
                }
                else
                {
                    if (!hasSpecial)
                    {
                        hasSpecial = true;
                        view.normal = false;
                        view.buildingVo = null;
                        view.SetActive(true);
                    }
                    else
                    {
                        view.normal = false;
                        view.buildingVo = null;
                        view.SetActive(false);
                    }
                }
            }

            // Hides the special rows if refreshing is not possible. Otherwise it shows the special
            // row, creating one if none exists.
            AddSpecialItem();

            // The panel is laid out again after rows are added, removed or hidden.
            spl_items.Reposition(true);
        }
    }

	/// <summary>
	/// Finds the row whose buildingVo is the same object BuildingData currently holds for this id.
	/// It removes that row from both the panel and the list. The break stops the enumeration right
	/// after the list has been changed.
	/// </summary>
	private void DeleteItem(int buildId)
	{
		BuildingVo _buildingVo = BuildingData.Ins.GetBuilding(buildId);

		foreach (ComponentBuildEventItemView tempView  in buildEventViewList)
		{
			if (tempView.buildingVo == _buildingVo && _buildingVo != null)
			{
				spl_items.RemoveItem(tempView);

				buildEventViewList.Remove(tempView);
				break;
			}
		}
	}

	private void UpdateRefreshBtnState()
	{
        // The empty tip shows only when all building events are finished and either no refreshes
        // are left or the finish cap is reached.
        bool hasEmptyStatus = (BuildingData.Ins.LeftRefreshCount() <= 0 || BuildingData.Ins.IsReachMaxFinishEventCount()) && BuildingData.Ins.IsFinishAllBuildingEvent();
        lbl_empty_tip.SetActive(hasEmptyStatus);

        // The refresh button is enabled or disabled every frame from CantRefresh.
        btn_refresh_now.SetEnable(!BuildingData.Ins.CantRefresh());
    }

	protected override void Init()
    {
		// Components are fetched before the labels and click delegates that use them are set up.
		GetCom();
        SetFix(143);
        InitDefaultLabel();
        btn_refresh_now.SetClickDelegate(RefreshNow);
        btn_close.SetClickDelegate(Close);
	}

    public override void Open()
    {
        base.Open();
        ShowMainCityEvent();
    }

	public override void Update (float deltaTime)
	{
		if (BuildingData.Ins.buildEventInfo != null)
		{
			// Counts down to startRefreshEventTime plus totalTime seconds. The window closes at
			// zero or once the finish cap is reached. The label is still written in the same
			// frame.
			int tempTime = WorldData.Ins.GetDeltaTime(BuildingData.Ins.buildEventInfo.startRefreshEventTime.AddSeconds(totalTime));
			if (tempTime <= 0 || BuildingData.Ins.IsReachMaxFinishEventCount())
            {
				Close();
            }
			
			lbl_left_total_time.Text = GameUtil.GetTimeString(tempTime);
		}

		foreach(ComponentBuildEventItemView tempView in buildEventViewList)
		{
			// Each row ticks its own timer label.
			tempView.Update(deltaTime);

		}
        
        UpdateRefreshBtnState();
    }
    #endregion

	/// <summary>
	/// Checks run in order, and each one returns early. If the cap is reached it returns silently.
	/// If no refreshes are left, or every building already has an event, it shows a tip. Otherwise
	/// the cost comes from the current refresh count, tip 331 has "%s" replaced by that cost, and
	/// SendRefreshNow is only called from the gold-check callback.
	/// </summary>
	private void RefreshNow(CButton source)
	{
        if (BuildingData.Ins.IsReachMaxFinishEventCount())
        {
            return;
        }
            
        //剩余资源刷新不足
        if ( BuildingData.Ins.LeftRefreshCount() <= 0)
        {
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(Language.LANGUAGE_ID_1595));
            return;
        }
        
        //全部建筑都是事件建筑
        if (BuildingData.Ins.IsAllBuildingContainEvent())
        {
			MediatorManager.Ins.OpenTipsMediator("没有可以刷新内务的建筑");
            return;
        }

        int costNum = BuildingData.Ins.GetRefreshCost(BuildingData.Ins.GetCurRefreshNum());

		string tipsStr = string.Empty;
          
		TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(331);
		if (tipsConfigVo != null)
		{
			tipsStr = tipsConfigVo.text.Replace("%s", costNum.ToString());
		}
      
        MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
        {
            BuildingData.Ins.SendRefreshNow();
        }, Const.ITEM_GOLD, costNum, tipsStr, Language.GetTextByLanguageId(1116));

    }

	private void ClickGo(CButton source)
	{
        // If the world map is open, the building view is opened first and the jump runs once after
        // a 0.02-second timer. If the building view is already open, the jump happens at once. In
        // any other case nothing happens.
        if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
        {
            MediatorManager.Ins.OpenBuilding();
            TimerMgr.Ins.AddTimer(args =>
            {
                JumpToSelectBuilding(source);
            }, 0.02f, TimerMgr.eTaskType.OneTime);
            return;
        }
        if (MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
        {
            JumpToSelectBuilding(source);
            return;
        }        
    }

    /// <summary>
    /// Looks for the row whose go button was clicked. Only normal rows jump, because special rows
    /// have no building.
    /// </summary>
    private void JumpToSelectBuilding(CButton source)
    {
        foreach (ComponentBuildEventItemView itemView in buildEventViewList)
        {
            if (itemView.btn_go == source && itemView.normal)
            {
                // Close clears buildEventViewList while it is being enumerated. That is why the
                // loop breaks straight after using the itemView it already holds.
                Close();
                //jump and focus
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(itemView.buildingVo.id);
                //show special effect
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().ShowArrowEffect(itemView.buildingVo.id);
                break;
            }
        }
    }

    public override void Close(CButton source = null)
    {
        base.Close(source);
        if (spl_items != null)
        {
            // Removing the rows here means a reopen, or a later delegate call, starts from an
            // empty row list.
            spl_items.ClearItem();
        }
        buildEventViewList.Clear();
    }

    private void InitDefaultLabel()
	{
        lbl_title_name.Text = Language.GetTextByLanguageId(Language.LANGUAGE_ID_1592);
        lbl_refresh_btn_name.Text = Language.GetTextByLanguageId(Language.LANGUAGE_ID_1593);
        lbl_timer.Text = Language.GetTextByLanguageId(Language.LANGUAGE_ID_1594);
        lbl_empty_tip.Text = Language.GetTextByLanguageId(Language.LANGUAGE_ID_1595);
    }

    /// <summary>
    /// 打开模态窗口主要逻辑
    /// </summary>
	private void ShowMainCityEvent()
	{
        // Rows are cleared from both the panel and the list before the rebuild, so opening again
        // never duplicates rows.
        spl_items.ClearItem();
        buildEventViewList.Clear();
        List<BuildingVo> list = BuildingData.Ins.GetBuildingContainBuildEventList();

        SortUtil.SortBuildingEvent(list);

        foreach (BuildingVo vo in list)
        {
            // Each building's info is refreshed before its row reads it in UpdateData.
            vo.UpdateInfo();
            ComponentBuildEventItemView itemView = spl_items.AddItem<ComponentBuildEventItemView>();
            itemView.buildingVo = vo;
            itemView.normal = true;

            itemView.btn_go.SetClickDelegate(ClickGo);
            itemView.UpdateData();
            buildEventViewList.Add(itemView);
            itemView.SetActive(true);
        }

        AddSpecialItem();
		spl_items.Reposition(true);
    }
    /// <summary>
    /// 把特殊条目添加到最后， 如果没有触发事件建筑的话
    /// </summary>
    private void AddSpecialItem()
    {
        // When refreshing is not possible, special rows are hidden but kept. Otherwise the first
        // special row is shown, or one is created with no building if none exists.
        if (BuildingData.Ins.CantRefresh())
        {
            foreach (ComponentBuildEventItemView itemView in buildEventViewList)
            {
                if (!itemView.normal)
                {
                    itemView.SetActive(false);
                }
            }
        }
        else
        {
            bool isExist = false;
            foreach (ComponentBuildEventItemView itemView in buildEventViewList)
            {
                if (!itemView.normal)
                {
                    isExist = true;
                    itemView.SetActive(true);
                    break;
                }
            }
            if (!isExist)
            {
                ComponentBuildEventItemView itemView = spl_items.AddItem<ComponentBuildEventItemView>();
                itemView.normal = false;
                itemView.buildingVo = null;

                itemView.btn_go.SetClickDelegate(ClickGo);
                itemView.UpdateData();
                itemView.SetActive(true);
                buildEventViewList.Add(itemView);
            }
        }
    }
    
}
