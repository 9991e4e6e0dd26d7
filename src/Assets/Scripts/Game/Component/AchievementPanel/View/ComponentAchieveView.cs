/*
 * Drives one achievement row in the list. It resolves which config tier applies and shows that
 * tier's name, points, description, progress and rewards. It also owns an expandable list of
 * ComponentAchieveDetail rows, one for each tier of the same type. RefreshItem picks the config
 * and then calls UpdateProgress, which stores the adjusted progress and extra data and sets
 * curRewardsGetType. UpdateBtnRewards reads that state to set the button, the border effect and
 * the GameObject name. The button either claims the reward or closes the achievement panel and
 * opens the screen tied to the config type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComponentAchieveView : BaseComponentView
{
    public CButton btn_item;
    public CLabel lbl_name;
    public CLabel lbl_num;
    public CLabel lbl_describe;
    public CLabel lbl_progress;
    public CScrollPanel spl_rewards;
    public CButton btn_getrewards;
    public CLabel lbl_tip;
    public CGameObject go_got_rewards;
    public CGameObject go_list;
    public CSprite sp_bg;

    public CGrid grid_list;
    public CGameObject go_eff;
    public TweenPosition tweenPosition;

    public AchieveConfigVo configVo;
    /// <summary>
    /// Adjusted progress from the last UpdateProgress, kept so that ShowDetails can pass it to each
    /// detail row.
    /// </summary>
    private float m_Cur_Progress;
    public int index;
    GameObject component_eff;
    public RewardsGetType curRewardsGetType = RewardsGetType.Not;

    /// <summary>
    /// otherData from the last task record, handed to the detail rows, which read it as a
    /// ';'-separated list of finished ids.
    /// </summary>
    private string m_ExtraStr = string.Empty;

    private List<ComponentAchieveDetail> allDetails = new List<ComponentAchieveDetail>();

    protected override void GetCom()
    {
        btn_item = panel.GetCom("(Button)btn_item") as CButton;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_num = panel.GetCom("(Label)lbl_num") as CLabel;
        lbl_describe = panel.GetCom("(Label)lbl_describe") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        spl_rewards = panel.GetCom("(ScrollPanel)spl_rewards") as CScrollPanel;
        btn_getrewards = panel.GetCom("(Button)btn_getrewards") as CButton;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        go_got_rewards = panel.GetCom("(GameObject)go_got_rewards");
        go_list = panel.GetCom("(GameObject)go_list");
        sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
        grid_list = panel.GetCom("(Grid)grid_list") as CGrid;
        go_eff = panel.GetCom("(GameObject)go_eff");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        tweenPosition = go.GetComponent<TweenPosition>();
        btn_getrewards.SetClickDelegate(OnBtnGetRewards);
    }

    /// <summary>
    /// 刷新成就界面
    /// </summary>
    public void RefreshItem(int type, TaskMessageVo taskMessageVo = null)
    {
        configVo = null;

        if (taskMessageVo == null)
        {//主界面
            // Without a task record, the first config in list order whose type matches is used.
            for (int i = 0; i < AchieveData.Ins.allAchieveConfigVo.Count; i++)
            {
                var tmpAchieveConfigVo = AchieveData.Ins.allAchieveConfigVo[i];
                if (tmpAchieveConfigVo.type == type) {
                    configVo = tmpAchieveConfigVo;
                    break;
                }
            }
        }
        else
        {
            //具体信息界面
            for (int i = 0; i < AchieveData.Ins.allAchieveConfigVo.Count; i++)
            {
                // Matches configs whose type equals the record's taskId and stops at the first
                // tier whose id exceeds receiveProgress, which is the first unclaimed tier. For
                // example, tiers 101, 102 and 103 with receiveProgress 102 select 103. With
                // receiveProgress 103, configVo stays on 103, the last matching tier.
                var tmpAchieveConfigVo = AchieveData.Ins.allAchieveConfigVo[i];
                if (tmpAchieveConfigVo.type == taskMessageVo.taskId)
                {
                    configVo = tmpAchieveConfigVo;
                    if (taskMessageVo.receiveProgress < tmpAchieveConfigVo.id) {
                        configVo = tmpAchieveConfigVo;
                        break;
                    }
                }
                else if (configVo != null)
                {//获取到了配置 且 不相等说明超出范围
                    break;
                }
            }
        }

        lbl_name.Text = configVo.name;
        lbl_num.Text = configVo.point.ToString();
        lbl_describe.Text = configVo.describ;

        UpdateProgress(taskMessageVo);

        spl_rewards.ClearItem();
        for (int i = 0; i < configVo.rewardsList.Length; i++)
        {
            spl_rewards.AddItem<ComponentItemView>().ShowItem(configVo.rewardsList[i].id, configVo.rewardsList[i].num, 0.8f);
        }
        spl_rewards.Reposition();
    }

    public void UpdateProgress(TaskMessageVo taskMessageVo = null)
    {
        // The state and extra string are reset before the null check, so a row without a config
        // keeps no claim state from before.
        curRewardsGetType = RewardsGetType.Not;
        m_ExtraStr = string.Empty;
        if (configVo == null)
        {
            return;
        }
        string curStr = string.Empty;
        string maxStr = string.Empty;
        if (taskMessageVo == null)
        {
            m_Cur_Progress = 0;
            curStr = "fdc500";
            maxStr = "bebeb7";
        }
        else {
            m_ExtraStr = taskMessageVo.otherData;
            // The adjusted progress is both displayed and compared to m_require, and it is stored
            // for ShowDetails.
            m_Cur_Progress = AchieveData.Ins.GetSpecialTaskProgress(configVo.type, configVo.id, taskMessageVo.progress);
            // A tier counts as claimed once receiveProgress has reached its id, which matches the
            // selection in RefreshItem: receiveProgress 102 marks tiers 101 and 102 as Got.
            if (taskMessageVo.receiveProgress >= configVo.id)
            {//已经领取过
                curStr = "bebeb7";
                maxStr = "bebeb7";
                curRewardsGetType = RewardsGetType.Got;
            }
            else
            {
                if (m_Cur_Progress >= configVo.m_require)
                {//达成
                    curStr = "2af00f";
                    maxStr = "2af00f";
                    curRewardsGetType = RewardsGetType.Can;
                }
                else
                {
                    curStr = "fdc500";
                    maxStr = "bebeb7";
                }
            }
        }
        // The current and required values are colored separately. They share one color once the
        // tier is reached or claimed.
        lbl_progress.Text = Const.GetColorString(AchieveData.Ins.GetNumStr(m_Cur_Progress), curStr) +
            Const.GetColorString("/" + AchieveData.Ins.GetNumStr(configVo.m_require), maxStr);


        UpdateBtnRewards();
    }

    private void UpdateBtnRewards()
    {
        go.name = string.Empty;
        // The effect is hidden first and shown again only for Can, so a row that stops being
        // claimable loses its border effect.
        ShowCompleteEff(false);
        if (curRewardsGetType == RewardsGetType.Can)
        {
            btn_getrewards.SetActive(true);
            lbl_tip.Text = Language.GetTextByLanguageId(16);
            go_got_rewards.SetActive(false);
            go.name += "1";
            ShowCompleteEff(true);
        }
        else if (curRewardsGetType == RewardsGetType.Got)
        {
            btn_getrewards.SetActive(false);
            go_got_rewards.SetActive(true);
            go.name += "3";
        }
        else if (curRewardsGetType == RewardsGetType.Not)
        {
            // An unfinished type 99 row shows neither the button nor the claimed mark.
            if (configVo.type == 99)
            {
                btn_getrewards.SetActive(false);
                go_got_rewards.SetActive(false);
            }
            else
            {
                btn_getrewards.SetActive(true);
                lbl_tip.Text = Language.GetTextByLanguageId(17);
                go_got_rewards.SetActive(false);
            }
            go.name += "2";
        }

        // The name is the state digit followed by the id, and ids below 1000 get one leading '0'.
        // For example, Can with id 205 gives "10205", and Got with id 1205 gives "31205".
        go.name += configVo.id < 1000 ? (0 + configVo.id.ToString()) : configVo.id.ToString();
    }

    #region 详情
    /// <summary>
    /// Rebuilds the detail grid with one row per config of this row's type, using the stored
    /// progress and extra string. It sizes the background to cell height times the grid's child
    /// count and returns that height for the caller's layout: four rows at a cell height of 60 give
    /// 240. An empty config list returns 0 with go_list already shown.
    /// </summary>
    public float ShowDetails()
    {
        go_list.SetActive(true);
        var tmpList = AchieveData.Ins.allAchieveConfigVo;
        if (tmpList == null || tmpList.Count <= 0)
        {
            return 0f;
        }
        grid_list.ClearItem();
        for (int i = 0; i < tmpList.Count; i++)
        {
            if (tmpList[i].type == configVo.type)
            {
                ComponentAchieveDetail detail = grid_list.AddItem<ComponentAchieveDetail>();
                detail.RefreshView(tmpList[i], m_Cur_Progress, m_ExtraStr);
                //特殊类型处理
                if (configVo.type == 99)
                {
                    // Type 99 keeps a single detail row, because that row lists its
                    // sub-achievements itself.
                    break;
                }
            }
        }
        sp_bg.GetUISprite().height = (int)grid_list.uiGrid.cellHeight * grid_list.tf.childCount;
        grid_list.Reposition();
        return sp_bg.GetUISprite().height;
    }

    public float GetHeight()
    {
        return sp_bg.GetUISprite().height;
    }

    public void HideDetails()
    {
        go_list.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Creates the border effect the first time it is needed and afterwards only toggles it, so
    /// each row holds at most one instance.
    /// </summary>
    void ShowCompleteEff(bool show)
    {
        if (!show)
        {
            if (component_eff != null)
            {
                component_eff.SetActive(false);
            }
        }
        else 
        {
            if (component_eff == null)
            {
                component_eff = Singleton<EffectManager>.Ins.PlayUiEffect("chengjiu_biankuang", go_eff.tf, btn_item.GetWidget(), 0, true);
            }
            if (component_eff != null)
            {
                component_eff.SetActive(true);
            }
        }
    }

    public void OnBtnGetRewards(CButton btn)
    {
        if (curRewardsGetType == RewardsGetType.Can)
        {//领取
            // Claiming passes 1 and the config's type, whereas the point panel passes 2 and a tier
            // id.
            AchieveData.Ins.SendReceiveAchieveReq(1, configVo.type);
        }
        else if (curRewardsGetType == RewardsGetType.Not)
        {//跳转
            if (configVo == null)
            {
                return;
            }
            // Navigation needs a current role. Without one, nothing happens and the achievement
            // panel stays open.
            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
            if (roleMessageVo == null)
            {
                return;
            }
            // The achievement panel closes before the switch runs. For a type with no case, or for
            // a target system that is not open and shows no tip, the click simply closes the
            // panel.
            MediatorManager.Ins.GetBaseMediator<AchieveMediator>().Close();
            switch (configVo.type)
            {
                case 1:
                case 2:
                    MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                    MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
                    break;
                case 3:
                case 4:
                    MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
                    break;
                case 5:  //打造一件装备
                    if (MediatorManager.Ins.IsSystemOpen<EquipMediator>())
                    { 
                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Create);
                    }
                    break;
                case 6:
                    if (MediatorManager.Ins.IsSystemOpen<EquipMediator>())
                    {
                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.StarUp);
                    }
                    break;
                case 7:
                case 8:
                    if (MediatorManager.Ins.IsSystemOpen<EquipMediator>())
                    {
                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Reinforce);
                    }
                    break;
                case 9:
                case 10:
                    if (MediatorManager.Ins.IsSystemOpen<GemMediator>())
                    {
                        MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
                    }
                    break;
                case 11:
                case 12:
                    if (MediatorManager.Ins.IsSystemOpen<StrategicsMediator>())
                    {
                        MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                    }
                    break;
                case 13:
                case 14:
                case 43:
                    MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
                    break;
                case 16: //通关1一个关卡
                    MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                    break;
                case 17:
                case 18: //将武将带出城
                case 46:
                    MediatorManager.Ins.OpenWorld();
                    MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
                    break;
                case 19: //防守都城
                    MediatorManager.Ins.OpenWorld();
                    MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.defState);
                    break;
                case 20: //加入联盟
                    MediatorManager.Ins.OpenWorld();
                    MediatorManager.Ins.GetBaseMediator<AliianceMediator>().Open();
                    break;
                case 21: //远征达到一定层数
                case 22:
                case 23: //远征取得成功
                    // Expedition types require the role level to reach ExpeditionOpenPlayerLevel.
                    // Otherwise a tip is shown instead of any screen.
                    if (roleMessageVo.level >= CurConfigManager.Ins.ExpeditionOpenPlayerLevel)
                    {
                        MediatorManager.Ins.OpenWorld();
                        ExpedInfoMessageVo expedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
                        // The expedition state decides the screen: 2 or 4 opens the accept screen,
                        // and any other state opens the main expedition screen.
                        if (expedInfoMessageVo.state == 2 || expedInfoMessageVo.state == 4)
                        {
                            MediatorManager.Ins.GetBaseMediator<ExpeditionAcceptMediator>().Open();
                        }
                        else
                        {
                            MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
                        }
                    }
                    else {
                        MediatorManager.Ins.OpenTipsMediator(726);
                    }
                    break;
                case 24: //进行押镖
                case 25: //劫取镖车
                    if (MediatorManager.Ins.IsSystemOpen<GuardMediator>())
                    {
                        MediatorManager.Ins.OpenWorld();
                        MediatorManager.Ins.GetBaseMediator<GuardMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(727);
                    }
                    break;
                case 26: //在军功商店内兑换一件装备
                case 27: //兑换一件突飞丹
                    MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().Open();
                    break;
                case 28: //对封地内的建筑进行探索
                case 29: //对建筑进行征收
                    if (MediatorManager.Ins.IsSystemOpen<FiefBuildingMediator>())
                    {
                        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open();
                    }
                    break;
                case 30:  //提升烟雨楼等级首次1级
                case 31:  //提升烟雨楼等级首次2级
                case 32:  //提升烟雨楼等级首次3级
                case 33:  //提升烟雨楼等级首次4级
                case 34:  //提升聚贤庄等级首次1级
                case 35:  //提升聚贤庄等级首次2级
                case 36:  //提升聚贤庄等级首次3级
                case 37:  //提升聚贤庄等级首次4级
                case 38:  //提升道馆等级首次1级
                case 39:  //提升道馆等级首次2级
                case 40:  //提升道馆等级首次3级
                case 41:  //提升道馆等级首次4级
                    // All building-level types share one action and open the building view.
                    MediatorManager.Ins.OpenBuilding();
                    break;

                case 42: //招募将领
                case 44: //与将领共进晚膳
                case 45: //与将领亲密接触提高亲密度
                    MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                    break;
                case 47: //在战旗点将台点将一次
                case 48: //将星套装升级
                    MediatorManager.Ins.GetBaseMediator<FlagMediator>().Open();
                    break;
                case 49: //报名参加一场领土战
                case 50: //领土战获取功勋值达到500
                case 51: //领土战获取功勋值达到1500
                case 52: //领土战获取功勋值达到5000
                case 53: //领土战获取功勋值达到10000
                case 54: //领土战获取功勋值达到25000
                    if (MediatorManager.Ins.IsSystemOpen<FiefBuildingMediator>())
                    {
                        MediatorManager.Ins.OpenWorld();
                        MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().Open();
                    }
                    break;
                case 55:
                case 56:
                    if (MediatorManager.Ins.IsSystemOpen<ConquerMediator>())
                    {
                        MediatorManager.Ins.OpenWorld();
                        MediatorManager.Ins.GetBaseMediator<ConquerMediator>().Open();
                    }
                    break;
            }
        }
    }
}
