/*
 * Shows the detail panel for the currently selected three-kingdoms war level and starts its
 * battle. Each open reads ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo, so the selection
 * must be set before Open is called. RefreshUI then fills in the title, the attack/defence badge,
 * the button text and the reward list from that level's config. The sure button does one of three
 * things: it reopens the battle if its scene is already loaded, it asks to enter the scene when
 * item 1080101 is usable, or it offers a purchase or VIP prompt when the item is not usable. The
 * general and reward buttons pass control to other mediators.
 */
using System.Collections.Generic;

public class ThreeKindomsLevelInfoMediator : BaseMediator
{
    private CLabel lbl_title_name;
    private CButton btn_close;
    private CScrollPanel spl_items;
    private CButton btn_general;
    private CButton btn_sure;
    private CLabel lbl_sure_name;
    private CButton btn_reward;
    private CSprite sp_atkDef_icon;
    private CLabel lbl_atkDef_name;
    private CLabel lbl_general_name;
    private CLabel lbl_reward_name;
    private CLabel lbl_tip;
    public ThreeKindomsLevelInfoMediator()
    {
        
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/three_kindoms_war/panel_three_kindoms_level_info");
    }
    protected override void GetCom()
    {
        lbl_title_name = (CLabel)(panel.GetCom("(Label)lbl_title_name"));
        btn_close = (CButton)(panel.GetCom("(Button)btn_close"));
        spl_items = (CScrollPanel)(panel.GetCom("(ScrollPanel)spl_items"));
        btn_general = (CButton)(panel.GetCom("(Button)btn_general"));
        btn_sure = (CButton)(panel.GetCom("(Button)btn_sure"));
        lbl_sure_name = (CLabel)(panel.GetCom("(Label)lbl_sure_name"));
        btn_reward = (CButton)(panel.GetCom("(Button)btn_reward"));
        sp_atkDef_icon = (CSprite)(panel.GetCom("(Sprite)sp_atkDef_icon"));
        lbl_atkDef_name = (CLabel)(panel.GetCom("(Label)lbl_atkDef_name"));

        lbl_general_name = (CLabel)(panel.GetCom("(Label)lbl_general_name"));
        lbl_reward_name = (CLabel)(panel.GetCom("(Label)lbl_reward_name"));
        lbl_tip = (CLabel)(panel.GetCom("(Label)lbl_tip"));
    }
    protected override void FirstOpen()
    {
        // The component fields stay null until this call, and the click handlers and RefreshUI all
        // rely on it having run first.
        GetCom();
        SetFix(54);

        SetMaskActive(true);
        btn_close.SetClickDelegate(Close);
        btn_sure.SetClickDelegate(ClickBtnSure);
        btn_general.SetClickDelegate(ClickBtnGeneral);
        btn_reward.SetClickDelegate(BtnClickReward);

        // These three labels are set once, because their text does not depend on which level is
        // selected.
        lbl_general_name.Text = Language.GetTextByLanguageId(1124);
        lbl_reward_name.Text = Language.GetTextByLanguageId(1105);
        lbl_tip.Text = Language.GetTextByLanguageId(1125);
    }
    public override void Open()
    {
        base.Open();
        // The panel refreshes on every open, not just the first, so it follows a selection that
        // changed while it was closed.
        RefreshUI();
    }
    //点击出战
    private void ClickBtnSure(CButton resource)
    {
        SelectThreeKindomsWarVo selectThreeKindomsWarVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
        // If any link in the selection chain is null, the click does nothing.
        if (selectThreeKindomsWarVo != null)
        {
            if (selectThreeKindomsWarVo.curThreeKindomsWarVo != null)
            {
                if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo != null)
                {
                    // When the level's config id equals the scene the battle manager already
                    // holds, the battle is reopened directly, with no enter request and no item
                    // check.
                    if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.id == BattleMgr.Ins.curSceneId)
                    {
                        MediatorManager.Ins.OpenBattle();
                    }
                    else
                    {
                        ItemVo item = ItemData.Ins.GetItem(1080101);  //虎符
                        // The usable count is the owned stack plus ThreeKindomsWarData's
                        // addTigerNumber; for example, 0 owned plus 1 added still passes. A
                        // missing item or message record goes to the purchase branch even if
                        // addTigerNumber is positive.
                        if (item != null && item.messageVo != null && (item.messageVo.itemNum + ThreeKindomsWarData.Ins.addTigerNumber) > 0)
                        {
                            // Only a level that is open but not yet passed, or one already passed,
                            // sends an enter request; any other state makes the click do nothing.
                            if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.NoPassOpenWithCur)
                            {
                                // While the guide is unfinished, a general gold supplement request
                                // is sent before the enter request.
                                if (!GuideMgr.Ins.IsGuideComplete())
                                {
                                    GeneralData.Ins.SendGeneralGoldSupplement();
                                }
                                BattleData.Ins.SendPlayerEnterScene(selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.id, 1);
                            }
                            else if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.Pass)  //当前关卡已通过  可以再次打
                            {
                                BattleData.Ins.SendPlayerEnterScene(selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.id, 1);
                            }
                        }
                        else
                        {
                            int buyNum = ThreeKindomsWarData.Ins.GetBuyNumber(1080101);
                            int consumeNumByItemID = ThreeKindomsWarData.Ins.GetConsumeNumByItemID(1080101);
                            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                            if (roleMessageVo != null)
                            {
                                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                                if (vipConfigVo != null)
                                {
                                    // Remaining purchases equal the VIP level's buy_limit minus
                                    // purchases already made. For example, a limit of 5 with 2
                                    // bought leaves 3, so the popup offers to buy one item; with 5
                                    // bought it leaves 0, so the popup opens the VIP panel
                                    // instead. A missing role or VIP config shows no popup.
                                    int buyNum1 = vipConfigVo.buy_limit - buyNum;
                                    if (buyNum1 > 0)
                                    {
                                        string des = Language.GetTextByLanguageId(116, buyNum, buyNum1, consumeNumByItemID);
                                        MediatorManager.Ins.OpenPopUpMediatorTwo(des, delegate ()
                                        {
                                            ItemData.Ins.SendBuyReq(1080101, 1);
                                        }, Language.GetTextByLanguageId(117));
                                    }
                                    else
                                    {
                                        string des = Language.GetTextByLanguageId(118, buyNum);
                                        MediatorManager.Ins.OpenPopUpMediatorTwo(des, delegate ()
                                        {
                                            MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
                                        }, Language.GetTextByLanguageId(117));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    //点出战武将
    private void ClickBtnGeneral(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
    }
    private void BtnClickReward(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelRewardMediator>().RefreshUI();
    }
    //界面显示
    public void RefreshUI()
    {
        SelectThreeKindomsWarVo selectThreeKindomsWarVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
        if(selectThreeKindomsWarVo!=null)
        {
            if(selectThreeKindomsWarVo.curThreeKindomsWarVo!=null)
            {
                if(selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo!=null)
                {
                    // Any other state leaves the button text from the previous refresh.
                    if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.NoPassOpenWithCur)
                    {
                        lbl_sure_name.Text = Language.GetTextByLanguageId(75);
                    }
                    else if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.Pass)
                    {
                        lbl_sure_name.Text = Language.GetTextByLanguageId(75);  //出战
                    }
                    // attordef chooses the badge: 1 and 2 each set their own sprite and label
                    // text, while 0 or any other value hides the icon.
                    if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.attordef == 0)
                    {
                        sp_atkDef_icon.SetActive(false);
                    }
                    else if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.attordef == 1)
                    {
                        sp_atkDef_icon.SetActive(true);
                        sp_atkDef_icon.SetSpriteName("icon_fd_0003_01");
                        lbl_atkDef_name.Text = Language.GetTextByLanguageId(183);
                    }
                    else if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.attordef == 2)
                    {
                        sp_atkDef_icon.SetActive(true);
                        sp_atkDef_icon.SetSpriteName("icon_fd_0003_02");
                        lbl_atkDef_name.Text = Language.GetTextByLanguageId(184);
                    }
                    else
                    {
                        sp_atkDef_icon.SetActive(false);
                    }
                    lbl_title_name.Text = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.name;
                    // The list is cleared before it is rebuilt so items from the previous level
                    // never remain; a null brushIdList leaves it empty.
                    spl_items.ClearItem();
                    List<int> reward = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.brushIdList;
                    if(reward!=null)
                    {
                        for (int i = 0; i < reward.Count; i++)
                        {
                            // One ComponentArenaInfoItem is added per id in brushIdList, in list
                            // order, and Reposition lays them all out once after the loop.
                            ComponentArenaInfoItem componentArenaInfoItem = spl_items.AddItem<ComponentArenaInfoItem>();
                            componentArenaInfoItem.RefreshUI(reward[i]);
                        }
                        spl_items.Reposition(true);
                    }
                }
            }
        }
    }
}
