/*
 * Drives the fief information panel: the fief name, the official rank with its hourly income, the
 * selected production's cost and rewards, and the production and apply-fief buttons. GetCom binds
 * every widget from the panel by its "(Type)name" key, and the Refresh methods rebuild their parts
 * from RoleData, ConfigManager, ItemManager and FiefBuildingData whenever they are called. Update
 * counts down the apply-fief cooldown held on fiefBuildingMediator, sharing timer and state with
 * it. The click handlers read the selected building's server state: depending on that state they
 * start, cancel or collect production through FiefBuildingData, or move to the world map for a
 * fief application.
 */
using UnityEngine;
using System;

public class ComponentFiefInfoView : BaseComponentView
{
    /// <summary>
    /// Each widget field is filled in GetCom; a key string that does not match the panel leaves its
    /// field null.
    /// </summary>
    public CLabel lbl_fief_name;
    public CSprite sp_offical_icon;
    public CButton btn_apply_fief;
    public CSprite sp_applyFief_redPoint;
    public CLabel lbl_apply_fief;
    public CButton btn_salary;
    public CLabel lbl_salary;
    public CSprite sp_salary_redPoint;
    public CLabel lbl_build_name;
    public CSprite sp_item_frame;
    public CSprite sp_build_image;
    public CLabel lbl_build_time;
    public CGameObject go_item_parent;
    public CLabel lbl_reward_textTip;
    public CLabel lbl_reward1;
    public CLabel lbl_reward2;
    public CSprite rewardIcon1;
    public CLabel lbl_reward_num1;
    public CSprite rewardIcon2;
    public CLabel lbl_reward_num2;
    public CGrid grid_reward_Icon;
    public CButton btn_production;
    public CLabel lbl_production;
    public CLabel lbl_applyFief_time;
    public CSprite sp_applyFief_time;
    public CLabel fengdi;
    public CLabel guanzhi;
    public CLabel labelGet;//采邑已领取
    public CSprite sp_direct; //邑提示

    public CGameObject go_info_empty;
    public CLabel label_empty_tip;
    
    /// <summary>
    /// Shared cooldown owner: Update reads and writes its timer and curApplyFiefState, so this
    /// field must be assigned before the first Update.
    /// </summary>
    public FiefBuildingMediator fiefBuildingMediator;


    /// <summary>
    /// Each lookup uses the "(Type)name" key format and casts the result; the two CGameObject
    /// fields take the result without a cast.
    /// </summary>
    protected override void GetCom()
    {
        lbl_fief_name = panel.GetCom("(Label)lbl_fief_name") as CLabel;
        sp_offical_icon = panel.GetCom("(Sprite)sp_offical_icon") as CSprite;
        btn_apply_fief = panel.GetCom("(Button)btn_apply_fief") as CButton;
        sp_applyFief_redPoint = panel.GetCom("(Sprite)sp_applyFief_redPoint") as CSprite;
        lbl_apply_fief = panel.GetCom("(Label)lbl_apply_fief") as CLabel;
        btn_salary = panel.GetCom("(Button)btn_salary") as CButton;
        lbl_salary = panel.GetCom("(Label)lbl_salary") as CLabel;
        sp_salary_redPoint = panel.GetCom("(Sprite)sp_salary_redPoint") as CSprite;
        lbl_build_name = panel.GetCom("(Label)lbl_build_name") as CLabel;
        sp_item_frame = panel.GetCom("(Sprite)sp_item_frame") as CSprite;
        sp_build_image = panel.GetCom("(Sprite)sp_build_image")as CSprite;
        lbl_build_time = panel.GetCom("(Label)lbl_build_time") as CLabel;
        go_item_parent = panel.GetCom("(GameObject)go_item_parent");
        lbl_reward_textTip = panel.GetCom("(Label)lbl_reward_textTip") as CLabel;
        lbl_reward1 = panel.GetCom("(Label)lbl_reward1") as CLabel;
        lbl_reward2 = panel.GetCom("(Label)lbl_reward2") as CLabel;
        rewardIcon1 = panel.GetCom("(Sprite)rewardIcon1") as CSprite;
        lbl_reward_num1 = panel.GetCom("(Label)lbl_reward_num1") as CLabel;
        rewardIcon2 = panel.GetCom("(Sprite)rewardIcon2") as CSprite;
        lbl_reward_num2 = panel.GetCom("(Label)lbl_reward_num2") as CLabel;
        grid_reward_Icon = panel.GetCom("(Grid)grid_reward_Icon") as CGrid;
        btn_production = panel.GetCom("(Button)btn_production") as CButton;
        lbl_applyFief_time = panel.GetCom("(Label)lbl_applyFief_time") as CLabel;
        sp_applyFief_time = panel.GetCom("(Sprite)sp_applyFief_time") as CSprite;
        lbl_production = panel.GetCom("(Label)lbl_production") as CLabel;
        fengdi = panel.GetCom("(Label)fengdi") as CLabel; 
        guanzhi = panel.GetCom("(Label)guanzhi") as CLabel;  
        labelGet = panel.GetCom("(Label)labelGet") as CLabel;
        sp_direct = panel.GetCom("(Sprite)sp_direct") as CSprite;
        go_info_empty = panel.GetCom("(GameObject)go_info_empty");
        label_empty_tip = panel.GetCom("(Label)label_empty_tip") as CLabel;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="panel"></param>
    public override void Init(CPanel panel)
    {
        // InitDefaultLabel writes to fengdi, guanzhi and labelGet, so those fields must already be
        // bound when it runs.
        base.Init(panel);
        InitDefaultLabel();
    }

    /// <summary>
    /// Counts the apply-fief cooldown down by the frame's deltaTime; nothing happens unless the
    /// mediator is in CDState.
    /// </summary>
    public override void Update(float deltaTime)
    {
        //如果是CD状态
        if (fiefBuildingMediator.curApplyFiefState == FiefBuildingMediator.ApplyFiefState.CDState)
        {
            if (fiefBuildingMediator.timer > 0)
            {
                lbl_applyFief_time.SetActive(true);

                sp_applyFief_time.SetSpriteColor(Color.gray);
                // The label shows the timer truncated to whole seconds, so a timer of 2.7 is shown
                // as 2.
                lbl_applyFief_time.Text = GameUtil.GetTimeString((int)fiefBuildingMediator.timer);
                fiefBuildingMediator.timer -= deltaTime;

                // The apply button stays hidden for the whole cooldown and only comes back in the
                // else branch.
                btn_apply_fief.SetActive(false);
            }
            else
            {
                lbl_applyFief_time.SetActive(false);

                btn_apply_fief.SetActive(true);

                // Once the timer reaches 0 or below, the state returns to Normal, so later frames
                // skip this block until the mediator sets CDState again.
                fiefBuildingMediator.curApplyFiefState = FiefBuildingMediator.ApplyFiefState.Normal;
            }
        }
    }

    /// <summary>
    /// 初始化默认Label
    /// </summary>
    private void InitDefaultLabel()
    {
        fengdi.Text = Language.GetTextByLanguageId(1567);
        guanzhi.Text = Language.GetTextByLanguageId(1568);
        labelGet.Text = Language.GetTextByLanguageId(1569);
    }

    /// <summary>
    /// 刷新UI  每小时收益
    /// </summary>
    public void RefreshUI(ref string outPerHour)
    {
        RoleMessageVo curRoleInfo = RoleData.Ins.GetCurRole();
        // The hint sprite is shown only when the role has no fief city, which is marked by
        // manorCityId -1.
        sp_direct.SetActive(curRoleInfo.manorCityId == -1);
        TownConfigVo townVo = ConfigManager.Ins.Get<TownConfigVo>(curRoleInfo.manorCityId);
        if(townVo != null)
        {
            lbl_fief_name.Text = townVo.name;
        }
        else
        {
            lbl_fief_name.Text = Language.GetTextByLanguageId(154);
        }
        // Config 2012 holds one ';'-separated entry per official rank, each as '|'-separated
        // fields; the second field is a per-second amount that is turned into an hourly one below.
        string[] splitStrs = ConfigManager.Ins.Get<CurConfigConfigVo>(2012).parameter.Split(';');

        double adminMoney = 0;
        EOfficialPosition be = (EOfficialPosition)curRoleInfo.officialPosition;

        // A monarch cannot apply for a fief: the button is disabled and greyed. The red point is
        // shown only for the civilians rank.
        btn_apply_fief.SetEnable(be != EOfficialPosition.monarch);
        lbl_apply_fief.SetColor(be == EOfficialPosition.monarch ? Const.ColorGray : Const.yellowTextColor);
        sp_applyFief_redPoint.SetActive(be == EOfficialPosition.civilians);

        switch (be)
        {
            case EOfficialPosition.none:
                break;
            //采邑页面的职位图标
            case EOfficialPosition.monarch://君主
            case EOfficialPosition.firstClassMinister://左相
            case EOfficialPosition.secondClassMinister://右相
            case EOfficialPosition.duke://都督
            case EOfficialPosition.deputyDuke://副都督
            case EOfficialPosition.civilians://太守
                // The icon name is built from the rank number, so position 3 gives
                // "icon_fd_0001_03".
                sp_offical_icon.SetSpriteName("icon_fd_0001_0" + curRoleInfo.officialPosition);
                // Entries are indexed by rank minus 1. Example: for the parameter "a|0.5;b|0.25"
                // and position 2, the second entry gives ceil(0.25 × 3600) = 900.
                adminMoney = System.Math.Ceiling(double.Parse(splitStrs[curRoleInfo.officialPosition - 1].Split('|')[1]) * 3600);
                break;

            default:
                break;
        }
        // Per-second config values are turned into hourly ints; multiplying by 3600 truncates, so
        // 0.3 gives 1080.
        int taxiationPerHour = (int)(float.Parse(ConfigManager.Ins.Get<CurConfigConfigVo>(2008).parameter) * 3600);
        int itemCount = WorldData.Ins.GetMyTampTown().Count;
        int fiefRewardPerHour = (int)(float.Parse(ConfigManager.Ins.Get<CurConfigConfigVo>(2010).parameter) * 3600);

        CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2009);
        if (curConfigVo != null)
        {
            int tempConfigNum = GameUtil.IntParse(curConfigVo.parameter);
            // Each town beyond the config 2009 threshold adds 45 per hour. Example: 5 towns with a
            // threshold of 3 add 90, and exactly 3 towns add 0.
            if (itemCount >= tempConfigNum)
            {
                fiefRewardPerHour += (itemCount - tempConfigNum) * 45;
            }
            // Written only when config 2009 exists; otherwise the caller's string is left as it
            // was. The double term makes the sum print as a double value.
            outPerHour = (taxiationPerHour + fiefRewardPerHour + adminMoney) + "/" + Language.GetTextByLanguageId(253);
        }
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    public void RefreshInfomaitonUI(ProductionConfigVo productionVo)
    {
        RoleMessageVo roleInfo = RoleData.Ins.GetCurRole();
        if (roleInfo != null)
        {
            // A role without a fief (manorCityId -1) gets the empty-info panel instead of the
            // reward grid.
            bool b = roleInfo.manorCityId != -1;
            grid_reward_Icon.SetActive(b);
            go_info_empty.SetActive(!b);
            TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(319);
            if (tipsVo.text != null)
            {
                label_empty_tip.Text = tipsVo.text;
            }
        }
        
        ItemConfigVo vo = null;

        // Only the listed frame types set a frame sprite, as "border_ty_0001_0" plus the frame
        // number; any other value keeps the sprite from the previous refresh.
        switch ((ItemFrameType)productionVo.frame)
        {
            case ItemFrameType.NormalType:
            case ItemFrameType.GreenType:
            case ItemFrameType.BlueType:
            case ItemFrameType.PurpleType:
            case ItemFrameType.YellowType:
            case ItemFrameType.RedType:
                sp_item_frame.SetSpriteName(string.Format("border_ty_0001_0{0}", productionVo.frame));
                break;

            default:
                break;
        }

        lbl_build_time.Text = GameUtil.GetTimeString(productionVo.time);
        sp_build_image.SetSpriteName(productionVo.icon);
        lbl_build_name.Text = productionVo.name;
        // The configured description stores line breaks as the literal two characters backslash
        // and n, which are turned into real newlines here.
        lbl_reward_textTip.Text = productionVo.desc.Replace("\\n", "\n");

        // need_id lists one or two cost items separated by '|', and need_num uses the same order.
        // With any other count, the cost icons and numbers keep their previous content.
        string[] splitStrs = productionVo.need_id.Split('|');
        if (splitStrs.Length == 1)
        {
            rewardIcon1.SetActive(true);
            rewardIcon2.SetActive(false);

            grid_reward_Icon.Reposition();

            vo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(splitStrs[0]));
            if (vo != null)
            {
                int itemNum = (int)ItemManager.Ins.GetItemNum(GameUtil.IntParse(splitStrs[0]));
                // A required count above the amount held is shown in the "dd3030" colour;
                // otherwise it is shown in "e2c28f". In this one-item case the whole need_num
                // string is compared.
                if (GameUtil.IntParse(productionVo.need_num) > itemNum)
                {
                    lbl_reward_num1.Text = Const.GetColorString(productionVo.need_num, "dd3030");
                }
                else
                {
                    lbl_reward_num1.Text = Const.GetColorString(productionVo.need_num, "e2c28f");
                }

                rewardIcon1.SetSpriteName(vo.icon);
            }
        }
        else if (splitStrs.Length == 2)
        {
            rewardIcon1.SetActive(true);
            rewardIcon2.SetActive(true);

            grid_reward_Icon.Reposition();

            vo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(splitStrs[0]));
            if (vo != null)
            {
                int itemNum = (int)ItemManager.Ins.GetItemNum(vo.id);
                // need_num is split again on each use, and its index has to match the index used
                // for need_id.
                if (GameUtil.IntParse(productionVo.need_num.Split('|')[0]) > itemNum)
                {
                    lbl_reward_num1.Text = Const.GetColorString(productionVo.need_num.Split('|')[0], "dd3030");
                }
                else
                {
                    lbl_reward_num1.Text = Const.GetColorString(productionVo.need_num.Split('|')[0], "e2c28f");
                }

                rewardIcon1.SetSpriteName(vo.icon);
            }

            vo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(splitStrs[1]));
            if (vo != null)
            {
                int itemNum = (int)ItemManager.Ins.GetItemNum(vo.id);
                if (GameUtil.IntParse(productionVo.need_num.Split('|')[1]) > itemNum)
                {
                    lbl_reward_num2.Text = Const.GetColorString(productionVo.need_num.Split('|')[1], "dd3030");
                }
                else
                {
                    lbl_reward_num2.Text = Const.GetColorString(productionVo.need_num.Split('|')[1], "e2c28f");
                }

                rewardIcon2.SetSpriteName(vo.icon);
            }
        }

        vo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(productionVo.reward_id));
        if (vo != null)
        {
            lbl_reward1.Text = Const.GetColorString(vo.name, "acaba4") + Const.GetColorString("x" + productionVo.reward_num, "e5ac3f");

            // The item reward line is hidden when reward_num parses to 0.
            if (GameUtil.IntParse(productionVo.reward_num) == 0)
            {
                lbl_reward1.SetActive(false);
            }
            else
            {
                lbl_reward1.SetActive(true);
            }

            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
            if (roleMessageVo != null)
            {
                VipConfigVo curVipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                if (curVipConfigVo != null)
                {
                    // The displayed experience scales with the role's expRate and the VIP Fief_exp
                    // bonus, then is rounded up. Example: exp 100, rate 1.5 and bonus 0.2 give
                    // 180.
                    float productionExp = productionVo.exp * roleMessageVo.expRate * (1 + curVipConfigVo.Fief_exp);
                    lbl_reward2.Text = Const.GetColorString(Language.GetTextByLanguageId(258), "acaba4") + Const.GetColorString("x" + System.Math.Ceiling(productionExp), "e5ac3f");

                    // The experience line is hidden when the computed value is 0 or less, for
                    // example when the rate is 0.
                    if (productionExp <= 0)
                    {
                        lbl_reward2.SetActive(false);
                    }
                    else
                    {
                        lbl_reward2.SetActive(true);
                    }
                }
            }
        }

    }

    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    public void RefreshBtnProduceState(int curSelectBuildItemID)
    {

        RoleMessageVo roleInfo = RoleData.Ins.GetCurRole();
        if (roleInfo != null)
        {
            // Without a fief town, only a build that is Waiting can be acted on, and it is offered
            // with text 24. Every other state disables the button.
            TownConfigVo townVo = ConfigManager.Ins.Get<TownConfigVo>(roleInfo.manorCityId);
            if (townVo == null)
            {
                // This branch indexes the dictionary directly, so the selected id has to be
                // present.
                FiefBuildingVo vo = FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID];
                if (vo.messageVo != null)
                {
                    if (vo.messageVo.state == (int)ProduceState.Waiting)
                    {
                        lbl_production.Text = Language.GetTextByLanguageId(24);
                        btn_production.SetEnable(true);
                        lbl_production.SetColor(Const.yellowTextColor);
                        grid_reward_Icon.SetActive(false);
                    }
                    else
                    {
                        btn_production.SetEnable(false);
                        lbl_production.SetColor(Const.ColorGray);
                        lbl_production.Text = Language.GetTextByLanguageId(256);
                        if (vo.messageVo.state == (int)ProduceState.Doing)
                        {
                            grid_reward_Icon.SetActive(false);
                        }
                        else
                        {
                            grid_reward_Icon.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(curSelectBuildItemID))
                {
                    FiefBuildingVo vo = FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID];
                    if (vo.messageVo != null)
                    {
                        // Null state means nothing is built yet: the button is disabled when all
                        // build slots are taken, otherwise it is enabled only when the resource
                        // check returns Enough. A null check result leaves the button as it was.
                        if (vo.messageVo.state == (int)ProduceState.Null)
                        {
                            //判断建设物数量
                            if (JudgeBuildNumIsFill())
                            {
                                lbl_production.Text = Language.GetTextByLanguageId(256);
                                btn_production.SetEnable(false);
                                lbl_production.SetColor(Const.ColorGray);
                            }
                            else
                            {

                                BuildEnoughResources? resource = FiefBuildingData.Ins.IsEnoughResourcesToBuild(curSelectBuildItemID);
                                if (resource != null)
                                {
                                    lbl_production.Text = Language.GetTextByLanguageId(256);
                                    btn_production.SetEnable(resource.Value == BuildEnoughResources.Enough);
                                    lbl_production.SetColor(resource.Value == BuildEnoughResources.Enough ? Const.yellowTextColor : Const.ColorGray);
                                }
                            }

                            lbl_build_time.SetActive(true);
                            grid_reward_Icon.SetActive(true);
                        }
                        else if (vo.messageVo.state == (int)ProduceState.Doing)
                        {
                            // A build in progress keeps the button enabled with text 257, and
                            // BtnClickProduction turns that click into a cancel confirmation.
                            lbl_production.Text = Language.GetTextByLanguageId(257);
                            btn_production.SetEnable(true);
                            lbl_production.SetColor(Const.yellowTextColor);
                            lbl_build_time.SetActive(false);
                            grid_reward_Icon.SetActive(false);
                        }
                        else if (vo.messageVo.state == (int)ProduceState.Waiting)
                        {
                            lbl_production.Text = Language.GetTextByLanguageId(24);
                            btn_production.SetEnable(true);
                            lbl_production.SetColor(Const.yellowTextColor);
                            lbl_build_time.SetActive(true);
                            grid_reward_Icon.SetActive(false);
                        }
                        else if (vo.messageVo.state == (int)ProduceState.Waited)
                        {
                            // Waited is the only state with a fief town that leaves the button
                            // disabled while still showing the build time and rewards.
                            lbl_production.Text = Language.GetTextByLanguageId(256);
                            btn_production.SetEnable(false);
                            lbl_production.SetColor(Const.ColorGray);
                            lbl_build_time.SetActive(true);
                            grid_reward_Icon.SetActive(true);
                        }
                    }
                }
                else
                {
                    LogUtil.Log_chq("没有建设物品的id：" + curSelectBuildItemID);
                }
            }
        }

        // Runs after the state branches and hides the reward grid when there is no fief,
        // overriding any grid visibility set above.
        RoleMessageVo roleInfor = RoleData.Ins.GetCurRole();
         if (roleInfor != null)
         {
             bool b = roleInfor.manorCityId != -1;
             if (!b) grid_reward_Icon.SetActive(false);
             go_info_empty.SetActive(!b);
             TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(319);
             if (tipsVo.text != null)
             {
                 label_empty_tip.Text = tipsVo.text;
             }
         }
    }

    /// <summary>
    /// 判断正在建造数量是否已满
    /// </summary>
    /// <returns></returns>
    public bool JudgeBuildNumIsFill()
    {
        // A null maximum from FiefBuildingData counts as not full. Example: a maximum of 2 with 2
        // builds counted by GetBuildingStateNum is full.
        int? maxBuildNum = FiefBuildingData.Ins.GetMaxBuildNum();
        if (maxBuildNum != null)
        {
            return FiefBuildingData.Ins.GetBuildingStateNum() >= maxBuildNum.Value;
        }
        return false;
    }

    /// <summary>
    /// 更新官员俸禄红点
    /// </summary>
    public void UpdateFiefSalaryRedPoint(bool isShow)
    {
        sp_salary_redPoint.SetActive(isShow);
    }

    /// <summary>
    /// Screen positions of the two buttons as computed by AssistantMgr, taken from each button's
    /// transform.
    /// </summary>
    public Vector2 BtnProductionPos { get { return AssistantMgr.Ins.GetGoPos(btn_production.tf); } }
    public Vector2 BtnApplyFief { get { return AssistantMgr.Ins.GetGoPos(btn_apply_fief.tf); } }

    /// <summary>
    /// 申请采邑 
    /// 由邑申请采邑
    /// </summary>
    public void BtnClickApplyFief(CButton source)
    {
        // Requests city info, closes the fief mediator, and only then moves to the world map. The
        // assistant step is checked last.
        WorldData.Ins.SendGetCityInfos();
		//force new mediator to reset first!
		MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Close(null);
        ClickFiefEvent();
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ApplyFief);
    }

    //点击采邑按钮打开世界
    private void ClickFiefEvent()
    {
        // Checks the world map first and the building view second; if neither is open, the click
        // does nothing more here.
        if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(WorldData.Ins.LocalMapPos(), DirectArrowState.None);
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().ControlShowByFiefState(false);
        }
        else if (MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
        {
            MediatorManager.Ins.OpenWorld();
            // The world map is opened just before, so its position and fief display are set in a
            // timer callback 0.02 seconds later instead of immediately.
            TimerMgr.Ins.AddTimer((args) =>
            {
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(WorldData.Ins.LocalMapPos(), DirectArrowState.None);
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().ControlShowByFiefState(false);
            }, 0.02f);
        }
    }

    /// <summary>
    /// 按钮点击生产
    /// </summary>
    public void BtnClickProduction(int curSelectBuildItemID)
    {
        //点击建设直接跳过新手引导步骤，不需要等到建设完成再跳过
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Production);

        RoleMessageVo roleInfo = RoleData.Ins.GetCurRole();

        TownConfigVo townVo = ConfigManager.Ins.Get<TownConfigVo>(roleInfo.manorCityId);
        if (townVo != null)
        {
            // With a fief town, the state decides the action: Null starts a build after the
            // resource check, Doing asks for confirmation before cancelling, and Waiting collects.
            // Waited and unknown states do nothing.
            if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(curSelectBuildItemID) && FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo != null)
            {
                if (FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo.state == (int)ProduceState.Null)
                {
                    BuildEnoughResources? resource = FiefBuildingData.Ins.IsEnoughResourcesToBuild(curSelectBuildItemID);
                    if (resource != null)
                    {
                        // Only Enough sends a construct request; each shortage (food, iron or
                        // both) shows its own tip text instead.
                        switch (resource.Value)
                        {
                            case BuildEnoughResources.Enough:
                                FiefBuildingData.Ins.SendNDConstract(curSelectBuildItemID);
                                break;
                            case BuildEnoughResources.LackFood:
                                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(248));
                                break;
                            case BuildEnoughResources.LackIron:
                                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(247));
                                break;
                            case BuildEnoughResources.LackFoodAndIron:
                                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(249));
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo.state == (int)ProduceState.Doing)
                {
                    // The confirm callback sends the cancel for this build; the other callback
                    // closes TipMediator and sends nothing.
                    MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(250), () =>
                    {
                        FiefBuildingData.Ins.SendCancelNDConstract(curSelectBuildItemID);
                    }, () =>
                    {
                        MediatorManager.Ins.GetBaseMediator<TipMediator>().Close(null);
                    }, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(267), 22, 0);
                }
                else if (FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo.state == (int)ProduceState.Waiting)
                {
                    ProductItem(curSelectBuildItemID);
                }
            }
        }
        else
        {
            // Without a fief town, only a Waiting build can be collected; every other state does
            // nothing.
            if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(curSelectBuildItemID) && FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo != null && FiefBuildingData.Ins.dicNDItem_Vo[curSelectBuildItemID].messageVo.state == (int)ProduceState.Waiting)
            {
                ProductItem(curSelectBuildItemID);
            }
        }

    }

    private void ProductItem(int curSelectBuildItemID)
    {
        // The reward item is looked up from the production config so its inventory capacity can be
        // checked.
        ProductionConfigVo productionConfigVo = ConfigManager.Ins.Get<ProductionConfigVo>(curSelectBuildItemID);
        ItemConfigVo itemConfig = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(productionConfigVo.reward_id));

        // The award request is sent only when ItemData does not report the reward item as full;
        // otherwise a tip naming the item is shown and no request is sent.
        if (!ItemData.Ins.IsFull(itemConfig.id))
        {
            FiefBuildingData.Ins.SendReciveNDAward(curSelectBuildItemID);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(itemConfig.name + Language.GetTextByLanguageId(251));
        }
    }
}
