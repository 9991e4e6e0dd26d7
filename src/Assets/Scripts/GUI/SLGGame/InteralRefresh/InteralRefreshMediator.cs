/*
 * Runs a popup panel for a gather event held in InteralRefreshData.Ins. It shows the event's
 * title, resource count, tips and countdown, a list of applicant rows, and one action button whose
 * label and enabled state depend on the event state and on the current role's own entry. The data
 * singleton drives the panel through five delegates hooked in FirstOpen: they create, refresh or
 * remove single rows, rebuild the whole list, or redraw after an event change, and most of them
 * end by redrawing the header through UpdateInteralRefreshUI. Rows in ApplyItemList follow the
 * order of GetGAGatherApplyInfoListBySort, so full refreshes can pair them by index. Open
 * recomputes the countdown and requests the applicant list, and Update ticks the countdown down
 * each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class InteralRefreshMediator : BaseMediator
{

	private CLabel lbl_title_name; //标题
    private CButton btn_close;    //关闭按钮

    private CScrollPanel spl_build_items;//item列表
    /// <summary>
    /// Rows in the same order as GetGAGatherApplyInfoListBySort; UpdateAllApplyItemListUI pairs the
    /// two lists by index and only logs when their counts differ.
    /// </summary>
    public List<InteralRefreshItemView> ApplyItemList = new List<InteralRefreshItemView>();//每一个item列表

    private CLabel lbl_official_name; //市政官姓名
    private CLabel lbl_role_name; //总统姓名

    private CButton btn_info;  //信息按钮

    private CSprite sp_resouce_icon; //资源icon
    private CLabel lbl_left_number; //剩余资源数量
    private CLabel lbl_content_tip; //提示内容

    private CLabel lbl_countdown_time;//剩余资源的倒计时

    private CButton btn_production; //粉笔{补充生产}/{采集}按钮

    private CLabel lbl_production;  //粉笔{补充生产}/{采集}文字

    private CLabel my_apply_numTip;//我的申请等级提示“级”
    private CLabel my_apply_num; //我的申请级别

    private CSprite sp_red_point; //红点 

    private CLabel lbl_apply_list;//申请列表Label
    private CLabel lbl_countdowntimeTip; //倒计时Label

    /// <summary>
    /// Seconds left until the current state's deadline; set in Open and UpdateInteralRefreshUI,
    /// lowered by Update each frame while above zero.
    /// </summary>
    private float interalRefreshTime; //倒计时

    public InteralRefreshMediator(){

    }

    //加载预设界面
    public override void LoadWin()
    {
		LoadWinPrefab ("panel/slg/government_affairs/panel_interal_refresh");
    }

    //获得组件
    protected override void GetCom()
    {
        // Each lookup uses a type prefix plus the node name, and the cast assumes that node holds
        // the matching component type.
        lbl_title_name = (CLabel)panel.GetCom("(Label)lbl_title_name");
        btn_close = (CButton)panel.GetCom("(Button)btn_close");
        spl_build_items = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_build_items");
        lbl_official_name = (CLabel)panel.GetCom("(Label)lbl_official_name");
        lbl_role_name = (CLabel)panel.GetCom("(Label)lbl_role_name");
        btn_info = (CButton)panel.GetCom("(Button)btn_info");
        sp_resouce_icon = (CSprite)panel.GetCom("(Sprite)sp_resouce_icon");
        lbl_left_number = (CLabel)panel.GetCom("(Label)lbl_left_number");
        lbl_content_tip = (CLabel)panel.GetCom("(Label)lbl_content_tip");
        lbl_countdown_time = (CLabel)panel.GetCom("(Label)lbl_countdown_time");
        btn_production = (CButton)panel.GetCom("(Button)btn_production");
        lbl_production = (CLabel)panel.GetCom("(Label)lbl_production");
        my_apply_numTip = (CLabel)panel.GetCom("(Label)my_apply_numTip");
        my_apply_num = (CLabel)panel.GetCom("(Label)my_apply_num");
        sp_red_point = (CSprite)panel.GetCom("(Sprite)sp_red_point");
        lbl_apply_list = (CLabel)panel.GetCom("(Label)lbl_apply_list");
        lbl_countdowntimeTip = (CLabel)panel.GetCom("(Label)lbl_countdowntimeTip");
    }

    //初始化组件
    protected override void Init()
    {
        // Components are fetched first because the click delegates and label texts set below use
        // those fields.
        GetCom();
        SetFix(35);
        SetMaskActive(true);
        btn_close.SetClickDelegate(Close);
        btn_info.SetClickDelegate(BtnClickInfo);
        btn_production.SetClickDelegate(BtnClickProduce);
        lbl_apply_list.Text = Language.GetTextByLanguageId(1030);
        lbl_countdowntimeTip.Text = Language.GetTextByLanguageId(1031);
    }
    /// <summary>
    /// Replaces the prefab font sizes of eleven labels; buttons and sprites are not touched.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_title_name.FontSize = 43;
        lbl_apply_list.FontSize = 24;
        lbl_official_name.FontSize = 24;
        lbl_role_name.FontSize = 24;
        lbl_left_number.FontSize = 20;
        lbl_content_tip.FontSize = 20;
        lbl_countdowntimeTip.FontSize = 22;
        lbl_countdown_time.FontSize = 18;
        lbl_production.FontSize = 28;
        my_apply_numTip.FontSize = 24;
        my_apply_num.FontSize = 24;
    }
    //首次初始化
    protected override void FirstOpen()
    {
        // Hooked once on first open so the data singleton can push row and event changes into this
        // panel; the header redraw after it uses whatever data is already held.
        InteralRefreshData.Ins.CreateGAGatherApplyItemDelegate += CreateItem;
        InteralRefreshData.Ins.RefreshGAGatherApplyItemDelegate += RefreshGAGatherApplyItem;
        InteralRefreshData.Ins.RemoveGAGatherApplyItemDelegate += RemoveGAGatherApplyItem;
        InteralRefreshData.Ins.UpdateGetGAGatherEventDelegate += UpdateGetGAGatherEvent;
        InteralRefreshData.Ins.UpdateInitItemListDelegate += InitGAGatherApplyInfoList;

        UpdateInteralRefreshUI();
    }
    public override void Open()
    {
        base.Open();
        // States 1 and 2 each take their duration from a different config entry (2607 and 2608),
        // and the parameter is multiplied by 60 before AddSeconds, so it counts minutes. For
        // example a parameter of "10" puts the deadline 600 seconds after stateChangedTime, and
        // GetDeltaTime of that moment becomes the countdown. Any other state keeps the previous
        // value.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1)
        {
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2607);
            if (vo != null)
            {
                int interalTime = GameUtil.IntParse(vo.parameter) * 60;
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalTime));
            }
        }
        else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)
        {
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2608);
            if (vo != null)
            {
                int interalTime = GameUtil.IntParse(vo.parameter) * 60;
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalTime));
            }
        }
        // Skipped in state 0 and while isSendGetGAGatherApplyInfo is set; CloseCurUI clears that
        // flag, so a later open asks again.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state != 0 && !InteralRefreshData.Ins.isSendGetGAGatherApplyInfo)
        {
            InteralRefreshData.Ins.SendGetGAGatherApplyInfo();//拉取整点刷新的申请信息
        }
    }

    public override void Update(float deltaTime)
    {
        // States 1 and 2 count down the same way. The label gets the whole seconds before the
        // subtraction, so with 2.7 left GetTimeString receives 2. Once the value is zero or below,
        // the label keeps its last text, and other states leave it alone.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null)
        {
            if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1)
            {
                if (interalRefreshTime > 0)
                {
                    lbl_countdown_time.Text = GameUtil.GetTimeString((int)interalRefreshTime);
                    interalRefreshTime = interalRefreshTime - deltaTime;
                }
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)
            {
                if (interalRefreshTime > 0)
                {
                    lbl_countdown_time.Text = GameUtil.GetTimeString((int)interalRefreshTime);
                    interalRefreshTime = interalRefreshTime - deltaTime;
                }
            }
        }
    }
    //补充生产/采集
    void BtnClickProduce(CButton source)
    {
        // The panel is closed before the world map moves; a city id of 0 means FindKindCityByCamp
        // found none, and then the map is not moved.
        Close();
        int cityId = WorldData.Ins.FindKindCityByCamp();
        if (cityId != 0)
        {
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(cityId,DirectArrowState.AffairDirect);
        }
    }
    //信息(帮助按钮)
    void BtnClickInfo(CButton source)
    {
        // The popup title comes from help config 103 while the body comes from HelpManager; if the
        // config entry is missing no popup opens. CloseUI is passed as the popup's close callback.
        HelpConfigVo vo = ConfigManager.Ins.Get<HelpConfigVo>(103);
        if(vo!=null)
        {
            string infoContent = Singleton<HelpManager>.Ins.interalRefresh;
            MediatorManager.Ins.OpenPopUpMediatorOne(infoContent, CloseUI, Language.GetTextByLanguageId(1), vo.title);
        }
    }


    /// <summary>
    /// Rebuilds every row from the sorted list; an empty list leaves the current rows and header as
    /// they are.
    /// </summary>
    void InitGAGatherApplyInfoList()
    {
        List<GAGatherApplyInfoMessageVo> apListMessageSort = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
        if (apListMessageSort.Count > 0)
        {
            ApplyItemList.Clear();
            spl_build_items.ClearItem();
            for (int i = 0; i < apListMessageSort.Count; i++)
            {
                // Rows are appended in sorted order, which keeps the index pairing that
                // UpdateAllApplyItemListUI relies on.
                InitCreateItem(apListMessageSort[i]);
            }
            spl_build_items.Reposition(true);
            UpdateInteralRefreshUI();
        }  
    }
    void InitCreateItem(GAGatherApplyInfoMessageVo vo)
    {
        InteralRefreshItemView itemView = spl_build_items.AddItem<InteralRefreshItemView>();
        ApplyItemList.Add(itemView);
        // Each row's approve button is wired to that row's own handler before RefreshUI fills it.
        itemView.btn_approve.SetClickDelegate(itemView.BtnClickApprove);
        itemView.RefreshUI(vo);
    }
    /// <summary>
    /// 更新申请信息
    /// </summary>
    public void UpdateInteralRefreshUI()
    {
        // Nothing is drawn while the panel is not open.
        if (isNoOpen)
        {
            return;
        }
        // Defaults for a role with no entry: text 234 in red and role name text 154. The role name
        // is then replaced by the first entry whose office is 1.
        my_apply_num.Text = Language.GetTextByLanguageId(234);
        my_apply_num.Color = new Color(202 / 255f,22/255f,22/255f);
        lbl_role_name.Text = Language.GetTextByLanguageId(154);
        List<GAGatherApplyInfoMessageVo> apListMessageSort = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
        for (int i = 0; i < apListMessageSort.Count; i++)
        {
            if (apListMessageSort[i].office == 1)
            {
                lbl_role_name.Text = apListMessageSort[i].name;
                break;
            }
        }
        // The null check comes after the role name is set, so a missing event still updates those
        // labels.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo == null)
        {
            LogUtil.Log_chq("整点刷新的事件数据为null");
            return;
        }
        // Only the two known gather types set the title and icon; any other type keeps the
        // previous ones.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.BigGet)
        {
            lbl_title_name.Text = Language.GetTextByLanguageId(215);
            sp_resouce_icon.SetSpriteName("icon_zw_0002-01");
        }
        else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.MarbleMining)
        {
            lbl_title_name.Text = Language.GetTextByLanguageId(216);
            sp_resouce_icon.SetSpriteName("icon_zw_0001-01");
        }
        // State 0 closes the panel through CloseCurUI instead of drawing it.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 0)
        {
            CloseCurUI();
        }
        else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1)
        {
            // In state 1 the button starts enabled with the callWorker label. The loop below turns
            // it off for the current role when that role holds one of the two offices, or when the
            // event's isExec is set. A role with no entry keeps it enabled and keeps the red
            // default text.
            RefreshBtnProduction((int)GAGatherEventState.callWorker, true);
            if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.BigGet)
            {
                lbl_left_number.Text = Language.GetTextByLanguageId(235, InteralRefreshData.Ins.GAGatherResourceCount);
                lbl_content_tip.Text = Language.GetTextByLanguageId(236);
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.MarbleMining)
            {
                lbl_left_number.Text = Language.GetTextByLanguageId(237, InteralRefreshData.Ins.GAGatherResourceCount);
                lbl_content_tip.Text = Language.GetTextByLanguageId(238);
            }
            //更新申请信息
            for (int i = 0; i < apListMessageSort.Count; i++)
            {
                // The current role's queue position comes from the entry's order field and is
                // shown in white.
                if (apListMessageSort[i].roleId == RoleData.Ins.GetCurRole().roleid)
                {
                    my_apply_num.Text = apListMessageSort[i].order.ToString();
                    my_apply_num.Color = new Color(1f,1f,1f);
                    if(apListMessageSort[i].office == (int)EOfficialPosition.firstClassMinister || apListMessageSort[i].office == (int)EOfficialPosition.monarch)//市政官和总统
                    {
                        RefreshBtnProduction((int)GAGatherEventState.callWorker,false);
                        my_apply_numTip.SetActive(false);
                    }
                    else
                    {
                        //如果已经审批了,则不允许发起补充生产
                        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.isExec)
                        {
                            RefreshBtnProduction((int)GAGatherEventState.callWorker, false);
                        }
                        my_apply_numTip.SetActive(true);
                    }
                }
            }

            // The countdown is recomputed here too, so an event change pushed while the panel is
            // open restarts it from the new stateChangedTime.
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2607);
            if (vo != null)
            {
                int interalTime = GameUtil.IntParse(vo.parameter) * 60;
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalTime));
            }
        }
        else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)//已经申请，还在倒计时中
        {
            // A resource count of 0 uses text 218 whatever the gather type; other counts are
            // formatted into the type's own text.
            if (InteralRefreshData.Ins.GAGatherResourceCount == 0)
            {
                lbl_left_number.Text = Language.GetTextByLanguageId(218);//已采集0次
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.BigGet)
            {
                lbl_left_number.Text = Language.GetTextByLanguageId(239, InteralRefreshData.Ins.GAGatherResourceCount);
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.MarbleMining)
            {
                lbl_left_number.Text = Language.GetTextByLanguageId(240, InteralRefreshData.Ins.GAGatherResourceCount);
            }
            lbl_content_tip.Text = Language.GetTextByLanguageId(241);
            // In state 2 the button starts disabled with the exec label. It is enabled below only
            // for the current role: office holders unless their approval state is fail, everyone
            // else only while theirs is notApproval.
            RefreshBtnProduction((int)GAGatherEventState.exec, false);
            //更新申请信息
            for (int i = 0; i < apListMessageSort.Count; i++)
            {
                if (apListMessageSort[i].roleId == RoleData.Ins.GetCurRole().roleid)
                {
                    my_apply_num.Text = apListMessageSort[i].order.ToString();
                    my_apply_num.Color = new Color(1f, 1f, 1f);
                    if (apListMessageSort[i].office == (int)EOfficialPosition.firstClassMinister || apListMessageSort[i].office == (int)EOfficialPosition.monarch)//市政官和总统
                    {
                        my_apply_numTip.SetActive(false);

                        if (apListMessageSort[i].state != (int)ApprovalState.fail)
                        {
                            RefreshBtnProduction((int)GAGatherEventState.exec, true);
                        }
                        
                    }
                    else
                    {
                        my_apply_numTip.SetActive(true);
                        if (apListMessageSort[i].state == (int)ApprovalState.notApproval)
                        {
                            RefreshBtnProduction((int)GAGatherEventState.exec, true);
                        }
                        
                    }
                }
            }
            // State 2 reads its duration from config 2608, converted the same way as in state 1.
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2608);
            if (vo != null)
            {
                int interalTime = GameUtil.IntParse(vo.parameter) * 60;
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalTime));
            }
        }
    }

    /// <summary>
    /// 关闭当前UI
    /// </summary>
    public void CloseCurUI()
    {
        // Does nothing before Init. It also does nothing when there are no rows, so with an empty
        // list the panel stays open and the data is not reset.
        if (!isInit)
        {
            return;
        }
        if (ApplyItemList.Count > 0)
        {
            // Resets both view and shared data: the countdown, the applicant dictionary, the rows,
            // and the request flag so Open fetches again. The event state is set to startReady
            // before the data singleton is told of the change.
            interalRefreshTime = 0;
            InteralRefreshData.Ins.dicGAGatherApplyInfo.Clear();
            spl_build_items.ClearItem();
            ApplyItemList.Clear();
            InteralRefreshData.Ins.isSendGetGAGatherApplyInfo = false;
            InteralRefreshData.Ins.getGAGatherEventMessageVo.SetState((int)GAGatherEventState.startReady);
            // ApplyItemList is already empty here, so if this call leads back into CloseCurUI
            // through the registered delegates, the Count check returns at once.
            InteralRefreshData.Ins.UpdateGetGAGatherEvent(InteralRefreshData.Ins.getGAGatherEventMessageVo);//刷新
            Close();
        }
    }
    /// <summary>
    /// Redraws the header; in state 2 every row is also re-filled from the sorted list by index.
    /// </summary>
    void UpdateGetGAGatherEvent()
    {
        UpdateInteralRefreshUI();
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)
        {
            UpdateAllApplyItemListUI();
        }
    }
    /// <summary>
    /// 关闭当前UI
    /// </summary>
    void CloseUI()
    {
        // Closes the TipMediator; used as the help popup's close callback.
        MediatorManager.Ins.GetBaseMediator<TipMediator>().Close();
    }
    /// <summary>
    /// 创建Item
    /// </summary>
    /// <param name="roleId"></param>
    void CreateItem(long roleId, bool isRefreshAll)
    {
        // The new row is appended at the end. With isRefreshAll every row is re-filled by index,
        // including the new one, because it is already in ApplyItemList; otherwise only the new
        // row is filled, and only if the dictionary holds roleId.
        InteralRefreshItemView itemView = spl_build_items.AddItem<InteralRefreshItemView>();
        ApplyItemList.Add(itemView);
        itemView.btn_approve.SetClickDelegate(itemView.BtnClickApprove);
        if (isRefreshAll)
        {
            UpdateAllApplyItemListUI();
        }
        else
        {
            if (InteralRefreshData.Ins.dicGAGatherApplyInfo.ContainsKey(roleId))
            {
                 itemView.RefreshUI(InteralRefreshData.Ins.dicGAGatherApplyInfo[roleId]);//刷新每一个申请之前记录下来的
            }             
        }
        spl_build_items.Reposition(true);
        // When the event is in the exec state and the new applicant holds one of the two offices,
        // the world map's affair UI is refreshed for the event's gather type.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null && InteralRefreshData.Ins.getGAGatherEventMessageVo.state == (int)GAGatherEventState.exec)
        {
            if (InteralRefreshData.Ins.dicGAGatherApplyInfo.ContainsKey(roleId) && (InteralRefreshData.Ins.dicGAGatherApplyInfo[roleId].office == (int)EOfficialPosition.firstClassMinister|| InteralRefreshData.Ins.dicGAGatherApplyInfo[roleId].office == (int)EOfficialPosition.monarch))//如果是市政官的话,刷新一下图标
            {
                if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.BigGet)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshInteralAffairUI(LittleType.BigGet);
                }
                else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.MarbleMining)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshInteralAffairUI(LittleType.MarbleMining);
                }
            }
        }
        UpdateInteralRefreshUI();
    }
    /// <summary>
    /// 根据每个玩家ID找到Item刷新
    /// </summary>
    /// <param name="roleId"></param>
    void RefreshGAGatherApplyItem(long roleId,bool isRefreshAll)
    {
        // Every row with this roleId is handled. With isRefreshAll the whole list is refreshed,
        // and the header is redrawn for each match; otherwise the row is filled from the
        // dictionary entry for roleId.
        for (int i = 0; i < ApplyItemList.Count; i++)
        {
            if (roleId == ApplyItemList[i].roleId)
            {
                if (isRefreshAll)
                {
                    UpdateAllApplyItemListUI();
                }
                else
                {
                    ApplyItemList[i].RefreshUI(InteralRefreshData.Ins.dicGAGatherApplyInfo[roleId]);
                }               
                UpdateInteralRefreshUI();
            }
        }
        // Whether or not a row matched, in the exec state the world map's affair UI is refreshed
        // for the gather type when this role's approval state is executeAddRes.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null && InteralRefreshData.Ins.getGAGatherEventMessageVo.state == (int)GAGatherEventState.exec
            &&InteralRefreshData.Ins.dicGAGatherApplyInfo.ContainsKey(roleId)&&InteralRefreshData.Ins.dicGAGatherApplyInfo[roleId].state == (int)ApprovalState.executeAddRes)
        {
            if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.BigGet)
            {
                
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshInteralAffairUI(LittleType.BigGet);
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType == (int)LittleType.MarbleMining)
            {
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshInteralAffairUI(LittleType.MarbleMining);
            }
        }
    }
    /// <summary>
    /// 根据玩家ID移除Item
    /// </summary>
    /// <param name="roleId"></param>
    void RemoveGAGatherApplyItem(long roleId)
    {
        // Matching rows are taken out of both the scroll panel and ApplyItemList before the layout
        // is recomputed.
        for (int i = 0; i < ApplyItemList.Count; i++)
        {
            if (ApplyItemList[i].roleId == roleId)
            {
                spl_build_items.RemoveItem(ApplyItemList[i]);
                ApplyItemList.RemoveAt(i);
            }
        } 
        spl_build_items.Reposition(true);
        
        // In the callWorker state the world map refreshes its CallWorker affair UI. After that all
        // rows are re-filled by index, which only happens if the row count now equals the sorted
        // list's count.
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null && InteralRefreshData.Ins.getGAGatherEventMessageVo.state == (int)GAGatherEventState.callWorker)
        {
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshInteralAffairUI(LittleType.CallWorker);
        }      
        UpdateAllApplyItemListUI();
        UpdateInteralRefreshUI();       
    }
    /// <summary>
    /// 更新申请信息
    /// </summary>
    void UpdateAllApplyItemListUI()
    {
        List<GAGatherApplyInfoMessageVo> apListMessageSort = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
        // Rows are paired with the sorted list by index. A count mismatch, e.g. 5 entries against
        // 4 rows, refreshes nothing and logs both counts. With equal counts the inner bounds check
        // is always true.
        if (apListMessageSort.Count == ApplyItemList.Count)
        {
            for (int i = 0; i < ApplyItemList.Count; i++)
            {
                if (i < apListMessageSort.Count)
                {
                    ApplyItemList[i].RefreshUI(apListMessageSort[i]);
                }
                else
                {
                    LogUtil.Log_chq("列表范围越界");
                }
            }
        }
        else
        {
            LogUtil.LogError_sys("整点刷新列表数量出错:" + apListMessageSort.Count+":"+ApplyItemList.Count);
        }
    }
    /// <summary>
    /// 根据ID刷新具体的表格项
    /// </summary>
    /// <param name="roleId"></param>
    public void RefreshApprovalGAGatherApply(long roleId)
    {
        // Only the first row with this roleId has its approve button state refreshed.
        for (int i = 0; i < ApplyItemList.Count; i++)
        {
            if (ApplyItemList[i].roleId == roleId)
            {
                ApplyItemList[i].RefreshBtnApproveState();
                break;
            }           
        }
    }
    /// <summary>
    /// 更新补充生产按钮的状态
    /// </summary>
    /// <param name="state"></param>
    /// <param name="isEnable"></param>
    public void RefreshBtnProduction(int state, bool isEnable)
    {
        // Skipped while the panel is not open. The red point and the button's enabled state both
        // follow isEnable.
        if (isNoOpen)
        {
            return;
        }
        sp_red_point.SetActive(isEnable);
        btn_production.SetEnable(isEnable);
        // Only the callWorker and exec states change the label, to texts 217 and 266; any other
        // state keeps the current label.
        if (state == (int)GAGatherEventState.callWorker)//{补充生产}
        {
            lbl_production.Text = Language.GetTextByLanguageId(217);
        }
        else if (state == (int)GAGatherEventState.exec)//{采集}
        {
            lbl_production.Text = Language.GetTextByLanguageId(266);
        }
    }
}
