/*
 * Drives the fief building window: one BuildItemComponent per configured building, plus a shared
 * ComponentFiefInfoView for the selected one. Init builds the item rows, and FirstOpen subscribes
 * to the data delegates and picks the first configured id. Each Open re-checks the selection,
 * starts the apply cooldown and asks the server for ore data. Selection is kept in
 * curSelectBuildItemID. RefreshSelectItemID, RefreshInfomaitonUI and RefreshRedPoint all read or
 * move it, and Update ticks countdowns every frame for buildings in the Building state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class FiefBuildingMediator : BaseMediator
{
    private CButton btn_close;
    private CButton btn_info;

    private CLabel lbl_out_perhour;         //铁矿石、粮草产出
    private CLabel lbl_bulid_queue;
    private CSprite sp_reward_image;
    private CProgressBar reward_hp;
    private CLabel lbl_time;

    private CScrollPanel spl_build_items;
    private CLabel oreyield;
    private CLabel buildingQueue;

    private CGameObject node_info;

    /// <summary>
    /// Set to CDState in Open when the cooldown timer is still positive.
    /// </summary>
    public ApplyFiefState curApplyFiefState = ApplyFiefState.Normal;
    /// <summary>
    /// Seconds left until feoffeeTime plus the config 1601 delay, as returned by
    /// WorldData.GetDeltaTime.
    /// </summary>
    public float timer;

    public enum ApplyFiefState : int
    {
        Normal = 0,
        CDState = 1,
    }

    /// <summary>
    /// Maps a production id to its item row, in ProductionConfigVo order. Every lookup by id checks
    /// the key first, except in FirstOpen and the fallback in GetMaxStonePos.
    /// </summary>
    private Dictionary<int, BuildItemComponent> dicbuildItem = new Dictionary<int, BuildItemComponent>();

    private ComponentFiefInfoView selectFiefItemInfoView;  //当前选中的建筑信息界面

    /// <summary>
    /// The one selected building. The info view, the red point and the production button all follow
    /// this id.
    /// </summary>
    private int curSelectBuildItemID;      //当前选择的农田物品的ID

    public FiefBuildingMediator() { }

    public override void LoadWin()
    {
        this.LoadWinPrefab("panel/slg/fiel_official/panel_fief_bulid");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_out_perhour = panel.GetCom("(Label)lbl_out_perhour") as CLabel;
        lbl_bulid_queue = panel.GetCom("(Label)lbl_bulid_queue") as CLabel;
        sp_reward_image = panel.GetCom("(Sprite)sp_reward_image") as CSprite;
        reward_hp = panel.GetCom("(ProgressBar)reward_hp") as CProgressBar;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        spl_build_items = panel.GetCom("(ScrollPanel)spl_build_items") as CScrollPanel;
        btn_info = panel.GetCom("(Button)btn_info") as CButton;

        oreyield = panel.GetCom("(Label)oreyield") as CLabel;
        buildingQueue = panel.GetCom("(Label)buildingQueue") as CLabel;
        node_info = panel.GetCom("(GameObject)node_info");
    }

    protected override void Init()
    {
        GetCom();
        SetFix(42);
        SetMaskActive(false);
        InitDefaultLabel();

        btn_close.SetClickDelegate(Close);
        btn_info.SetClickDelegate(BtnClickInfo);

        InitSelectedFiefItemInfoView();

        List<ProductionConfigVo> configVo = ConfigManager.Ins.GetList<ProductionConfigVo>();
        //a window loaded again (after a re-login's DestoryWin): the old window's items go
        dicbuildItem.Clear();
        if (configVo != null)
        {
            // Each row's click is wired to its own BtnClickItem.
            for (int i = 0; i < configVo.Count; i++)
            {
                BuildItemComponent item = spl_build_items.AddItem<BuildItemComponent>();
                dicbuildItem.Add(configVo[i].id, item);
                item.btn_item.SetClickDelegate(item.BtnClickItem);
            }
        }
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_info.tf, btn_info.GetWidget(),0, false);
    }

    protected override void FirstOpen()
    {

        // Subscribed in FirstOpen, alongside the role and salary delegates, so data changes reach
        // this window. RefreshIronNum is hooked to both the ore update and the role update.
        FiefBuildingData.Ins.UpdateFiefBuildingDelegate += UpdateFiefBuilding;
        FiefBuildingData.Ins.UpdateIronDateDelegate += RefreshIronNum;
        RoleData.Ins.updateRoleDelegate += RefreshIronNum;
        FiefSalaryData.Ins.updateRedPointDelegate += UpdateFiefSalaryRedPoint;
        InitFiefSalaryRedPoint();

        List<FiefBuildingVo> list = FiefBuildingData.Ins.GetFiefBuildingList();
        for (int i = 0; i < list.Count; i++)
        {
            // Indexes dicbuildItem directly, so every id in the data list must also be a
            // configured production id.
            dicbuildItem[list[i].itemId].RefreshItem(list[i].itemId);
        }
      
        //默认显示第一个item
        List<ProductionConfigVo> configVo = ConfigManager.Ins.GetList<ProductionConfigVo>();
        if (configVo != null)
        {
            // Default selection is the first configured building. RefreshSelectItemID in Open may
            // move it.
            curSelectBuildItemID = configVo[0].id;
        }
    }

    public override void Open()
    {
        base.Open();

        // Runs before the cooldown is computed, because it returns early when the window is not
        // open.
        RefreshSelectItemID();

        CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(1601);
        if (curConfigVo != null)
        {
            int seconds = GameUtil.IntParse(curConfigVo.parameter);
            // For example, a parameter of 3600 makes the cooldown end an hour after feoffeeTime. A
            // positive remaining time sets CDState.
            DateTime time = RoleData.Ins.GetCurRole().feoffeeTime.AddSeconds(seconds);
            this.timer = WorldData.Ins.GetDeltaTime(time);
            if (timer > 0)
            {
                this.curApplyFiefState = ApplyFiefState.CDState;
            }

            //铁矿石功能
            FiefBuildingData.Ins.SendRefreshInroReq();
        }
    }

    /// <summary>
    /// 初始化当前选择的农田信息的ui界面
    /// </summary>
    private void InitSelectedFiefItemInfoView()
    {
        // The info view is created once under node_info. Its production, apply and salary buttons
        // are routed back through this mediator.
        ComponentFiefInfoView tempComponentInfoView = node_info.AddItem<ComponentFiefInfoView>();

        tempComponentInfoView.btn_production.SetClickDelegate(BtnClickProduction);
        tempComponentInfoView.btn_apply_fief.SetClickDelegate(BtnClickApplyFief);
        tempComponentInfoView.btn_salary.SetClickDelegate(BtnClickSalary);
        tempComponentInfoView.fiefBuildingMediator = this;
        selectFiefItemInfoView = tempComponentInfoView;
    }

    private void CloseUI()
    {
        MediatorManager.Ins.GetBaseMediator<TipMediator>().Close();
    }

    public override void Update(float deltaTime)
    {
        if (selectFiefItemInfoView != null)
        {
            selectFiefItemInfoView.Update(deltaTime);
        }

        // Reads the data table directly each frame and only ticks rows that exist in dicbuildItem.
        foreach (FiefBuildingVo buildingVo in FiefBuildingData.Ins.dicNDItem_Vo.Values)
        {
            if (buildingVo.messageVo != null && buildingVo.messageVo.state == (int)BuildingState.Building)
            {
                if (this.dicbuildItem.ContainsKey(buildingVo.itemId))
                {
                    this.dicbuildItem[buildingVo.itemId].UpdateCountDownTime(deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// 点击生产按钮
    /// </summary>
    private void BtnClickProduction(CButton source)
    {
        if (selectFiefItemInfoView != null)
        {
            // Production always uses the mediator's current selection, not the view's own state.
            selectFiefItemInfoView.BtnClickProduction(curSelectBuildItemID);
        }
    }

    private void BtnClickApplyFief(CButton source)
    {
        if (selectFiefItemInfoView != null)
        {
            selectFiefItemInfoView.BtnClickApplyFief(source);
        }
    }

    private void BtnClickSalary(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<FiefSalaryMediator>().Open();
    }

    /// <summary>
    /// 点击帮助按钮
    /// </summary>
    private void BtnClickInfo(CButton source)
    {
        HelpConfigVo vo = ConfigManager.Ins.Get<HelpConfigVo>(101);
        if (vo != null)
        {
            string tipstr = Singleton<HelpManager>.Ins.fief;
            MediatorManager.Ins.OpenPopUpMediatorOne(tipstr, CloseUI, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(252), 22);
        }
    }

    #region 刷新数据
    /// <summary>
    /// 初始化默认文本
    /// </summary>
    private void InitDefaultLabel()
    {
        oreyield.Text = Language.GetTextByLanguageId(1565);
        buildingQueue.Text = Language.GetTextByLanguageId(1566);
    }

    /// <summary>
    /// 刷新当前面板显示的物品ID
    /// </summary>
    public void RefreshSelectItemID()
    {
        // When the window is closed, the selection, red points and labels are left as they are.
        if (!IsOpen)
        {
            return;
        }

        //首先显示之前的为没选择状态
        if (this.dicbuildItem.ContainsKey(curSelectBuildItemID))
        {
            // Clears the highlight of the old selection before it may change.
            this.dicbuildItem[curSelectBuildItemID].RefreshSelectUI(false);
        }

        List<FiefBuildingVo> list = FiefBuildingData.Ins.GetFiefBuildingList();

        bool isNeedHasChangeItemID = false;
        // If any other building is open, meaning its state is not NoOpen, the selection jumps to
        // list[0]. For example, with 1002 selected and 1001 open, the selection moves to the first
        // building in sort order. If only the selected building is open, the selection stays.
        foreach (FiefBuildingVo buildingVo in list)
        {
            if (buildingVo != null && buildingVo.itemId != curSelectBuildItemID)
            {
                if (buildingVo.messageVo != null && buildingVo.messageVo.state != (int)BuildingState.NoOpen)
                {
                    isNeedHasChangeItemID = true;
                    break;
                }
            }
        }

        if (isNeedHasChangeItemID)
        {
            if (list.Count > 0)
            {
                curSelectBuildItemID = list[0].itemId;
            }
            else
            {
                List<ProductionConfigVo> proListVo = ConfigManager.Ins.GetList<ProductionConfigVo>();
                if (proListVo != null && proListVo.Count > 0)
                {
                    curSelectBuildItemID = proListVo[0].id;
                }
            }
        }

        // The red point must be computed before RefreshUI, because both read the updated
        // curSelectBuildItemID.
        RefreshRedPoint();
        RefreshUI();
    }

    /// <summary>
    /// 红点处理
    /// </summary>
    public void RefreshRedPoint()
    {
        // All red points are hidden first. At most one, on the selected row, is switched back on
        // below.
        foreach (BuildItemComponent buildItemComponent in dicbuildItem.Values)
        {
            buildItemComponent.sp_redPoint.SetActive(false);
        }

        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo == null)
        {
            return;
        }
        TownConfigVo townVo = ConfigManager.Ins.Get<TownConfigVo>(roleMessageVo.manorCityId);
        if (townVo == null)
        {
            return;
        }
        if (!FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(curSelectBuildItemID))
        {
            return;
        }
        FiefBuildingVo curSelectBuildItemVo = FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID];
        if (curSelectBuildItemVo.messageVo == null)
        {
            return;
        }

        // A Normal building shows the point only when the queue is not full and
        // IsEnoughResourcesToBuild returns Enough.
        if (curSelectBuildItemVo.messageVo.state == (int)BuildingState.Normal)
        {
            if (selectFiefItemInfoView.JudgeBuildNumIsFill() == false)
            {
                BuildEnoughResources? buildResType = FiefBuildingData.Ins.IsEnoughResourcesToBuild(curSelectBuildItemID);
                if (buildResType == BuildEnoughResources.Enough)
                {
                    if (dicbuildItem.ContainsKey(curSelectBuildItemID))
                    {
                        dicbuildItem[curSelectBuildItemID].sp_redPoint.SetActive(true);
                    }                
                }
            }

        }
        else if (curSelectBuildItemVo.messageVo.state == (int)BuildingState.Confirm)
        {
            // A Confirm building always shows the point.
            if (dicbuildItem.ContainsKey(curSelectBuildItemID))
            {
                dicbuildItem[curSelectBuildItemID].sp_redPoint.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 刷新当前需要显示的UI
    /// </summary>
    public void RefreshUI()
    {
        string timelabel = string.Empty;
        if (selectFiefItemInfoView != null)
        {
            // The view may fill timelabel. An empty result keeps the label's old text.
            selectFiefItemInfoView.RefreshUI(ref timelabel);
        }
        if (!string.IsNullOrEmpty(timelabel))
        {
            lbl_out_perhour.Text = timelabel;
        }

        RefreshIronNum();
        RefreshProductionNum();
        // Also re-applies the selection highlight for the current id.
        RefreshInfomaitonUI(curSelectBuildItemID);
        RefreshBtnProduceState();
        // Refreshes the stored info of every building in the Building state so the countdown rows
        // start from fresh values.
        FiefBuildingData.Ins.UpdateCountDownTime();
    }

    public void RefreshSelectedUI(int id)
    {
        RefreshInfomaitonUI(id);
        RefreshBtnProduceState();
    }

    /// <summary>
    /// 更新农田
    /// </summary>
    private void UpdateFiefBuilding(int itemID)
    {
        BuildItemComponent item = null;
        // Ids without a row, such as a server id that is not in config, are ignored.
        if (dicbuildItem.TryGetValue(itemID, out item))
        {
            item.UpdateUI(itemID);
            RefreshBtnProduceState();
            RefreshIronNum();
            RefreshProductionNum();
        }
    }

    /// <summary>
    /// 刷新庄园战旗的铁矿石产出
    /// </summary>
    public void RefreshIronNum()
    {
        RoleMessageVo l_roleMessageVo = RoleData.Ins.GetCurRole();
        CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2013);
        if (vo != null)
        {
            // The shown value is capped at the config 2013 maximum. For example, with a maximum of
            // 1000, ore 1500 shows "1000/1000" with a full bar, and ore 250 shows "250/1000" with
            // a 0.25 bar.
            int max = GameUtil.IntParse(vo.parameter);
            if (l_roleMessageVo.ironOre > max)
            {
                lbl_time.Text = max + "/" + max;
                reward_hp.SetValue(1);
            }
            else
            {
                lbl_time.Text = l_roleMessageVo.ironOre + "/" + max;
                reward_hp.SetValue((float)l_roleMessageVo.ironOre / (float)max);
            }
        }
    }

    /// <summary>
    /// 刷新生产按钮状态
    /// </summary>
    public void RefreshBtnProduceState()
    {
        if (selectFiefItemInfoView != null)
        {
            selectFiefItemInfoView.RefreshBtnProduceState(curSelectBuildItemID);
        }
    }

    /// <summary>
    /// 刷新当前生产队列数量
    /// </summary>
    public void RefreshProductionNum()
    {
        // With no current role the maximum is null and the queue label keeps its old text.
        int? maxBuildNum = FiefBuildingData.Ins.GetMaxBuildNum();
        if (maxBuildNum.HasValue)
        {
            lbl_bulid_queue.Text = FiefBuildingData.Ins.GetBuildingStateNum() + "/" + maxBuildNum.Value;
        }
    }

    /// <summary>
    /// 刷新信息界面
    /// </summary>
    private void RefreshInfomaitonUI(int id)
    {
        // An id with no production config changes neither the highlight nor the selection.
        ProductionConfigVo proVo = ConfigManager.Ins.Get<ProductionConfigVo>(id);
        if (proVo == null)
        {
            return;
        }
     
        // The old row loses its highlight before the new id is stored, so only one row stays
        // highlighted.
        if (this.dicbuildItem.ContainsKey(curSelectBuildItemID))
        {
            this.dicbuildItem[curSelectBuildItemID].RefreshSelectUI(false);
        }
        if (this.dicbuildItem.ContainsKey(id))
        {
            this.dicbuildItem[id].RefreshSelectUI(true);
        }

        curSelectBuildItemID = id;

        if (selectFiefItemInfoView != null)
        {
            selectFiefItemInfoView.RefreshInfomaitonUI(proVo);
        }
    }

    public void RefreshItem(int itemId)
    {
        if (isNoOpen)
        {
            return;
        }
        // Updates a single row. CheckOpenLevel calls this when a building first opens.
        if (dicbuildItem != null && dicbuildItem.ContainsKey(itemId))
        {
            this.dicbuildItem[itemId].RefreshItem(itemId);
        }
    }
    #endregion

    /// <summary>
    /// 检查战旗俸禄红点状态
    /// </summary>
    private void InitFiefSalaryRedPoint()
    {
        // Shows the salary red point only when the current salary entry is in the Get state.
        FiefSalaryVo vo = FiefSalaryData.Ins.GetFiefSalaryVo(FiefSalaryData.Ins.curSalaryId);
        if (vo != null && vo.state == SalaryType.Get)
        {
            UpdateFiefSalaryRedPoint(true);
        }
        else
        {
            UpdateFiefSalaryRedPoint(false);
        }
    }

    private void UpdateFiefSalaryRedPoint(bool isShow)
    {
        if (selectFiefItemInfoView != null)
        {
            selectFiefItemInfoView.UpdateFiefSalaryRedPoint(isShow);
        }
    }

    public Vector2 GetMaxStonePos()
    {
        // The ids are tried in this order, and the first one whose state is not NoOpen wins.
        int[] itemIds = new int[] { 1003, 1002, 1001 };
        int itemId = 0;
        for (int i = 0; i < itemIds.Length; i++)
        {
            FiefBuildingVo vo = FiefBuildingData.Ins.GetFiefBuildingVo(itemIds[i]);
            if (vo != null && vo.messageVo != null && vo.messageVo.state != (int)BuildingState.NoOpen)
            {
                itemId = itemIds[i];
                break;
            }
        }
        // When no listed building is open, itemId stays 0, and the position of row 1001 is
        // returned.
        if (dicbuildItem.ContainsKey(itemId))
        {
            return AssistantMgr.Ins.GetGoPos(dicbuildItem[itemId].go.transform);
        }
        return AssistantMgr.Ins.GetGoPos(dicbuildItem[1001].go.transform);
    }

    public Vector2 BtnProductionPos {
        get {
            // Returns Vector2.zero when the info view has not been created.
            return selectFiefItemInfoView != null ? selectFiefItemInfoView.BtnProductionPos : Vector2.zero;
        }
    }

    public Vector2 BtnApplyFief {
        get {
            return selectFiefItemInfoView != null ? selectFiefItemInfoView.BtnApplyFief : Vector2.zero;
        }
    }
}

/// <summary>
/// One row of building config: the level is compared with the role level in CheckOpenLevel, and the
/// '|'-separated need_num is parsed in IsEnoughResourcesToBuild.
/// </summary>
public class ProductionConfigVo:BaseConfigVo
{
    /// <summary>
    ///中文名字
    /// </summary>
    public string nameChinese;
    /// <summary>
    /// 英文名字
    /// </summary>
    public string nameEnglish;

    /// <summary>
    ///  韩语名字
    /// </summary>
    public string nameKorean;
    /// <summary>
    ///繁体名字
    /// </summary>
    public string nameTw;
    /// <summary>
    /// 中文描述
    /// </summary>
    public string descChinese;
    /// <summary>
    /// 英文描述
    /// </summary>
    public string descEnglish;
    /// <summary>
    ///韩语描述
    /// </summary>
    public string descKorean;
    /// <summary>
    /// 繁体描述
    /// </summary>
    public string descTw;
    /// <summary>
    /// 建筑物品显示图片
    /// </summary>
    public string icon;
    /// <summary>
    /// 领主主城等级
    /// </summary>
    public int level;
    /// <summary>
    /// 品质等级
    /// </summary>
    public int frame;
    /// <summary>
    /// 建造消耗的道具
    /// </summary>
    public string need_id;
    /// <summary>
    /// 建造消耗
    /// </summary>
    public string need_num;
    /// <summary>
    /// 建筑收获时间
    /// </summary>
    public int time;
    /// <summary>
    /// 领取奖励获取的经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 领取奖励资源
    /// </summary>
    public string reward_id;
    /// <summary>
    /// 领取奖励
    /// </summary>
    public string reward_num;

    /// <summary>
    /// Passes the four language variants to GetStrByType, which chooses which one is shown.
    /// </summary>
    public string name {
        get {
            return GetStrByType (nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string desc {
        get {
            return GetStrByType (descChinese, descEnglish, descKorean, descTw);
        }
    }

    public override void Init()
    {
        
    }
}
