/*
 * Drives one entry in a list of instance types. RefreshItem fills the entry for a given type from
 * InstanceData and the current role, and stores that type in insType; every click handler and
 * GetVipFreeNum then branch on it. Entries left are the config's day_number plus a VIP bonus minus
 * the used count, and the same figure gates BtnClick. When none remain, BtnClickAddLeftNum offers
 * to buy more for gold, priced from config 3223 and capped by the VIP table. The ThreeKindomsWar
 * type buys item 1080101 through BtnClickAddTigerNum instead, and RefreshTigerResourceUI only
 * formats lbl_tiger_num from the counts it is given.
 */
using UnityEngine;

public class ComponentInsTypeItemView : BaseComponentView
{
    public CButton btn_Bg;
    public CSprite sp_type_bg;
    public CLabel lbl_title_name;
    public CLabel lbl_tip_txt;
    public CSprite go_cost_Icon;
    public CLabel lbl_reward_name;
    public CLabel lbl_left_time;
    public CLabel lbl_left_num;
    public CButton btn_add_left_num;
    public CLabel lbl_name;
    public CSprite sp_lock_icon;
    public CLabel lbl_lock_level;
    public CSprite sp_redPoint;
    public CLabel lbl_tiger_num;
    public CButton btn_add_tiger_num;

    /// <summary>
    /// Type id of this entry. Only RefreshItem sets it, and only when the type exists in
    /// InstanceData. Any click before the first successful refresh therefore sees the default 0.
    /// </summary>
    public int insType;

    /// <summary>
    /// Resolves each widget by its "(Type)name" path in the prefab. A node of another component
    /// type leaves the field null because of the as-cast.
    /// </summary>
    protected override void GetCom()
    {
        btn_Bg = panel.GetCom("(Button)btn_Bg") as CButton;
        sp_type_bg = panel.GetCom("(Sprite)sp_type_bg") as CSprite;
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        lbl_tip_txt = panel.GetCom("(Label)lbl_tip_txt") as CLabel;
        go_cost_Icon = panel.GetCom("(Sprite)go_cost_Icon") as CSprite;
        lbl_reward_name = panel.GetCom("(Label)lbl_reward_name") as CLabel;
        lbl_left_time = panel.GetCom("(Label)lbl_left_time") as CLabel;
        lbl_left_num = panel.GetCom("(Label)lbl_left_num") as CLabel;
        btn_add_left_num = panel.GetCom("(Button)btn_add_left_num") as CButton;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        sp_lock_icon = panel.GetCom("(Sprite)sp_lock_icon") as CSprite;
        lbl_lock_level = panel.GetCom("(Label)lbl_lock_level") as CLabel;
        sp_redPoint = panel.GetCom("(Sprite)sp_redPoint") as CSprite;
        lbl_tiger_num = panel.GetCom("(Label)lbl_tiger_num") as CLabel;
        btn_add_tiger_num = panel.GetCom("(Button)btn_add_tiger_num") as CButton;
    }

    /// <summary>
    /// Only the two plus buttons get click delegates here. They rely on the fields that GetCom
    /// fills.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_add_left_num.SetClickDelegate(BtnClickAddLeftNum);
        btn_add_tiger_num.SetClickDelegate(BtnClickAddTigerNum);
    }

    /// <summary>
    /// Buys one more entry for the current type. ThreeKindomsWar and Arena are skipped, and so is
    /// any type that is missing from InstanceData or has no server data. BtnClick also calls this
    /// with null when no entries are left; the argument is never read.
    /// </summary>
    void BtnClickAddLeftNum(CButton resource)
    {
        if (insType == GameConst.InstanceType_ThreeKindomsWar)
        {
            return;
        }
        if (insType != GameConst.InstanceType_Arean && InstanceData.Ins.dicInstanceType_Vo.ContainsKey(insType))
        {
            InstanceTypeVo tempInstanceVo = InstanceData.Ins.dicInstanceType_Vo[insType];
            if (tempInstanceVo != null && tempInstanceVo.messageVo != null)
            {
                RoleMessageVo curVo = RoleData.Ins.GetCurRole();
                if (curVo != null)
                {
                    // Clamps the VIP level to the last index of the VIP config list, so a level
                    // past the table uses the top row. For example, with 16 rows a level of 20
                    // reads row 15.
                    int tempVipLevel = curVo.vipLevel;
                    if (curVo.vipLevel > ConfigManager.Ins.GetList<VipConfigVo>().Count - 1)
                    {
                        tempVipLevel = ConfigManager.Ins.GetList<VipConfigVo>().Count - 1;
                    }

                    VipConfigVo tempVipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(tempVipLevel);
                    if (tempVipConfigVo != null)
                    {
                        // Config 3223's parameter holds ';'-separated segments in the order Exp,
                        // Battle, City, General, each written as "start price|price step". Each
                        // VIP row's fbN_num field is "free extra|purchase cap", and only the cap
                        // (index 1) is read here.
                        CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3223);
                        if (curConfigVo != null)
                        {
                            // For a type other than those four, all three values stay 0. Any
                            // purchase count of 0 or more then counts as the cap already being
                            // reached.
                            int buyMaxCountTemp = 0;
                            int priceInitValueTemp = 0;
                            int priceAddValueTemp = 0;
                            if (insType == GameConst.InstanceType_Exp)
                            {
                                buyMaxCountTemp = GameUtil.IntParse(tempVipConfigVo.fb3_num.Split('|')[1]);

                                priceInitValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[0].Split('|')[0]);
                                priceAddValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[0].Split('|')[1]);
                            }
                            else
                                if (insType == GameConst.InstanceType_Battle)
                                {
                                    buyMaxCountTemp = GameUtil.IntParse(tempVipConfigVo.fb4_num.Split('|')[1]);

                                    priceInitValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[1].Split('|')[0]);
                                    priceAddValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[1].Split('|')[1]);
                                }
                                else
                                    if (insType == GameConst.InstanceType_City)
                                    {
                                        buyMaxCountTemp = GameUtil.IntParse(tempVipConfigVo.fb5_num.Split('|')[1]);

                                        priceInitValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[2].Split('|')[0]);
                                        priceAddValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[2].Split('|')[1]);
                                    }
                                    else
                                        if (insType == GameConst.InstanceType_General)
                                        {
                                            buyMaxCountTemp = GameUtil.IntParse(tempVipConfigVo.fb6_num.Split('|')[1]);

                                            priceInitValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[3].Split('|')[0]);
                                            priceAddValueTemp = GameUtil.IntParse(curConfigVo.parameter.Split(';')[3].Split('|')[1]);
                                        }

                            // When the player has turned off consume confirmations, only the cap
                            // is checked. The request is then sent straight away, with no price
                            // shown and no gold prompt.
                            if (LocalDataMgr.Ins.GetOtherConsumeMute())
                            {
                                if (tempInstanceVo.messageVo.purchaseCount >= buyMaxCountTemp)
                                {
                                    TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(115);
                                    if (tipsVo != null)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(tipsVo.text);
                                    }
                                }
                                else
                                {
                                    InstanceData.Ins.SendPurchaseDupReq(insType);
                                }
                            }
                            else
                            {
                                // At the cap, a two-button popup points the player to the recharge
                                // panel instead of buying.
                                if (tempInstanceVo.messageVo.purchaseCount >= buyMaxCountTemp)
                                {
                                    string content = Language.GetTextByLanguageId(113, tempInstanceVo.messageVo.purchaseCount);

                                    MediatorManager.Ins.OpenPopUpMediatorTwo(content, () =>
                                    {

                                        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
                                    }, Language.GetTextByLanguageId(114));
                                }
                                else
                                {
                                    // Price grows linearly with purchases already made. For
                                    // example, start 50, step 20 and 2 purchases give 50 + 2 * 20
                                    // = 90 gold.
                                    int price = priceInitValueTemp + tempInstanceVo.messageVo.purchaseCount * priceAddValueTemp;

                                    // The purchase request is sent from the callback passed
                                    // together with the gold item id and the price. The prompt
                                    // text carries the bought count, the remaining buys (cap minus
                                    // count) and the price.
                                    MediatorManager.Ins.CheckConsumeItemIsEnough(
                                        () =>
                                        {
                                            InstanceData.Ins.SendPurchaseDupReq(insType);
                                        }, Const.ITEM_GOLD, price, Language.GetTextByLanguageId(115, tempInstanceVo.messageVo.purchaseCount, buyMaxCountTemp - tempInstanceVo.messageVo.purchaseCount, price)
                                        , Language.GetTextByLanguageId(114), true, 1, true, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Buys one of item 1080101 for gold. It acts for the ThreeKindomsWar type only; for other
    /// types the click does nothing.
    /// </summary>
    void BtnClickAddTigerNum(CButton resource)
    {
        if (insType == GameConst.InstanceType_ThreeKindomsWar)
        {
            int itemHasBuyNum = ThreeKindomsWarData.Ins.GetBuyNumber(1080101);
            int consumeItemNum = ThreeKindomsWarData.Ins.GetConsumeNumByItemID(1080101);

            RoleMessageVo curMsg = RoleData.Ins.GetCurRole();
            if (curMsg != null)
            {
                // Unlike BtnClickAddLeftNum, this does not clamp the VIP level. A level with no
                // config row makes the click do nothing.
                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(curMsg.vipLevel);
                if (vipConfigVo != null)
                {
                    // Remaining buys are the VIP row's buy_limit minus what has already been
                    // bought. For example, a limit of 5 with 3 bought leaves 2; a result of 0 or
                    // below opens the VIP popup instead.
                    int remaindTigerNums = vipConfigVo.buy_limit - itemHasBuyNum;
                    if (remaindTigerNums > 0)
                    {
                        // The price comes from ThreeKindomsWarData for the item. CanelOder is
                        // passed as the cancel action.
                        MediatorManager.Ins.CheckConsumeItemIsEnough(
                            () =>
                            {
                                ItemData.Ins.SendBuyReq(1080101, 1);
                            }, Const.ITEM_GOLD, consumeItemNum, Language.GetTextByLanguageId(116, itemHasBuyNum, remaindTigerNums, consumeItemNum)
                            , Language.GetTextByLanguageId(117), true, 1, false, CanelOder);
                    }
                    else
                    {
                        // The popup's confirm action opens the VIP panel, and CanelOder closes it
                        // on cancel.
                        string contentTextStr = Language.GetTextByLanguageId(118, itemHasBuyNum);
                        MediatorManager.Ins.OpenPopUpMediatorTwo(contentTextStr
                                                , () =>
                        {
                            MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
                        }
                                                , CanelOder, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(117), 22, 0, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cancel action for both popups in BtnClickAddTigerNum; it closes the shared PopUpMediator.
    /// </summary>
    void CanelOder()
    {
        MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close(null);
    }

    /// <summary>
    /// Opens the panel for the stored type once that type's own gate passes. The switch at the end
    /// then triggers the assistant step for the type whether or not the gate passed.
    /// </summary>
    public void BtnClick(CButton source)
    {
        if (insType == GameConst.InstanceType_Arean)
        {
            int currentUnLockMainTaskID = 0;
            // A role with no unlocked main task is treated as being at task 501001. The arena
            // opens only if that task's config exists and has a nonzero nextid; otherwise tip 119
            // is shown.
            if (RoleData.Ins.GetCurRole().lastUnlockMainTaskId == 0)
            {
                currentUnLockMainTaskID = 501001;
            }
            else
            {
                currentUnLockMainTaskID = RoleData.Ins.GetCurRole().lastUnlockMainTaskId;
            }
            InstanceMainTaskConfigVo tempConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(currentUnLockMainTaskID);
            if (tempConfigVo != null && tempConfigVo.nextid != 0)
            {
                MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(119));
            }
        }
        else if (insType == GameConst.InstanceType_ThreeKindomsWar)
        {
            // Opens only when the role holds item 1080101 with server data. Otherwise the click
            // only runs the assistant step.
            ItemVo tempItemVo = ItemData.Ins.GetItem(1080101);
            if (tempItemVo != null && tempItemVo.messageVo != null)
                MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().Open();
        }
        else if (InstanceData.Ins.dicInstanceType_Vo.ContainsKey(insType))
        {
            InstanceTypeVo tempInstanceVo = InstanceData.Ins.dicInstanceType_Vo[insType];
            if (tempInstanceVo != null && tempInstanceVo.messageVo != null && tempInstanceVo.configVo != null)
            {
                // Roles below the type's open level get tip 77 instead.
                if (RoleData.Ins.GetCurRole().level >= tempInstanceVo.configVo.openlevel)
                {
                    int vipFixNum = GetVipFreeNum();

                    // For example, day_number 3, a VIP bonus of 2 and 5 entries used give 0. That
                    // case offers the purchase flow and shows tip 120.
                    int canEnterNum = tempInstanceVo.configVo.day_number + vipFixNum - tempInstanceVo.messageVo.count;
                    if (canEnterNum > 0)
                    {
                        // Requests the instance list for the type before the detail panel opens.
                        InstanceData.Ins.GetInstanceList(insType);

                        MediatorManager.Ins.GetBaseMediator<InstanceDetailMediator>().Open();
                    }
                    else
                    {
                        // Passing null is fine here because the handler never reads its argument.
                        BtnClickAddLeftNum(null);
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(120));
                    }
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(77));
                }
            }
        }

        // Notifies the assistant of the step tied to this type. Types outside the six cases do
        // nothing.
        switch (insType)
        {
            case GameConst.InstanceType_Arean:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.UnifyingKyushu);
                    break;
                }
            case GameConst.InstanceType_Exp:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ExperienceCar);
                    break;
                }
            case GameConst.InstanceType_Battle:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.AttackArmy);
                    break;
                }
            case GameConst.InstanceType_City:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.StrikeArmyCity);
                    break;
                }
            case GameConst.InstanceType_General:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GenaralWuLian);
                    break;
                }
            case GameConst.InstanceType_ThreeKindomsWar:
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ThreeKindom);
                    break;
                }
        }
    }

    /// <summary>
    /// Fills the entry for the given type. An unknown type or a null entry returns at once and
    /// leaves insType and every widget unchanged. configVo is read without a null check.
    /// </summary>
    public void RefreshItem(int insType)
    {
        if (InstanceData.Ins.dicInstanceType_Vo.ContainsKey(insType))
        {
            InstanceTypeVo tempInstanceVo = InstanceData.Ins.dicInstanceType_Vo[insType];
            if (tempInstanceVo != null)
            {
                this.insType = insType;
                // The item-count label starts hidden and is shown again only for ThreeKindomsWar,
                // so an entry reused for another type does not keep it.
                lbl_tiger_num.SetActive(false);
                lbl_title_name.Text = tempInstanceVo.configVo.name;
                sp_type_bg.SetSpriteName(tempInstanceVo.configVo.icon);
                lbl_reward_name.Text = tempInstanceVo.configVo.descReward;
                lbl_tip_txt.Text = tempInstanceVo.configVo.descInstance;

                lbl_title_name.SetColor(Color.white);
                RoleMessageVo curRoleMsg = RoleData.Ins.GetCurRole();
                if (curRoleMsg != null)
                {
                    if (curRoleMsg.level >= tempInstanceVo.configVo.openlevel)
                    {
                        sp_lock_icon.SetActive(false);
                        sp_type_bg.SetSpriteColor(Color.white);
                        go_cost_Icon.SetSpriteColor(Color.white);
                        lbl_reward_name.SetColor(Color.white);
                        if (insType == GameConst.InstanceType_Arean)
                        {
                            int currentUnLockMainTaskID = 0;
                            // For Arena, the displayed task is the one after the last unlocked
                            // task, or 501001 when none is unlocked. BtnClick checks the last
                            // unlocked task itself instead.
                            if (curRoleMsg.lastUnlockMainTaskId == 0)
                            {
                                currentUnLockMainTaskID = 501001;
                            }
                            else
                            {
                                InstanceMainTaskConfigVo tempConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(curRoleMsg.lastUnlockMainTaskId);
                                if (tempConfigVo != null)
                                {
                                    currentUnLockMainTaskID = tempConfigVo.nextid;
                                }
                            }

                            // With no next task the refresh ends here. The left-time label and the
                            // name keep whatever state they had before.
                            if (currentUnLockMainTaskID == 0)
                            {
                                return;
                            }
                            else
                            {
                                InstanceMainTaskConfigVo taskConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(currentUnLockMainTaskID);
                                if (taskConfigVo != null)
                                {
                                    lbl_left_time.SetActive(false);
                                    lbl_name.SetActive(true);
                                    lbl_name.Text = taskConfigVo.name;
                                }
                            }
                        }
                        else
                            if (insType == GameConst.InstanceType_ThreeKindomsWar)
                            {
                                // Hides the count widgets and shows the item-count label. That
                                // label's text is set by RefreshTigerResourceUI, not here.
                                sp_redPoint.SetActive(false);
                                lbl_left_time.SetActive(false);
                                lbl_name.SetActive(false);
                                lbl_tiger_num.SetActive(true);
                            }
                            else
                            {
                                sp_redPoint.SetActive(false);
                                lbl_left_time.SetActive(true);
                                lbl_left_time.Text = Language.GetTextByLanguageId(121) + ":";

                                lbl_name.SetActive(false);

                                int vipFixNum = GetVipFreeNum();

                                // Uses the same entries-left formula as BtnClick. messageVo is
                                // read here without a check.
                                int canEnterNum = tempInstanceVo.configVo.day_number + vipFixNum - tempInstanceVo.messageVo.count;
                                lbl_left_num.Text = canEnterNum.ToString();
                                // With no entries left, a negative result shows as "0" in red, the
                                // plus button appears, and the caption moves from x -65 to -93.
                                if (canEnterNum <= 0)
                                {
                                    lbl_left_num.Text = "0";
                                    lbl_left_num.SetColor(new Color(1, 80f / 255f, 80f / 255f));
                                    btn_add_left_num.SetActive(true);
                                    lbl_left_time.Position = new Vector2(-93, -268);
                                }
                                else
                                {
                                    lbl_left_num.SetColor(new Color(85f / 255f, 185f / 255f, 120f / 255f));
                                    btn_add_left_num.SetActive(false);
                                    lbl_left_time.Position = new Vector2(-65, -268);
                                }
                            }
                    }
                    else
                    {
                        // Locked branch: it greys the sprites, reward and title, writes the open
                        // level into lbl_lock_level, and shows the level in red where the count
                        // would be.
                        sp_redPoint.SetActive(false);
                        sp_lock_icon.SetActive(false);
                        lbl_lock_level.Text = tempInstanceVo.configVo.openlevel + Language.GetTextByLanguageId(112);
                        sp_type_bg.SetSpriteColor(Color.gray);
                        go_cost_Icon.SetSpriteColor(Color.gray);
                        lbl_reward_name.SetColor(Color.gray);
                        lbl_title_name.SetColor(Color.gray);

                        lbl_left_time.SetActive(true);
                        lbl_left_time.Text = Language.GetTextByLanguageId(122) + ":";

                        lbl_left_num.Text = tempInstanceVo.configVo.openlevel.ToString();
                        lbl_left_num.SetColor(new Color(1, 80f / 255f, 80f / 255f));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the free extra entries for insType, taken from index 0 of the VIP row's fbN_num
    /// field ("free|cap"). It returns 0 when there is no role, no VIP row for the unclamped level,
    /// no config 3223, or a type other than Exp, Battle, City or General. Config 3223 is only
    /// null-checked here, never read.
    /// </summary>
    private int GetVipFreeNum()
    {
        int vipFixNum = 0;

        RoleMessageVo currentMsg = RoleData.Ins.GetCurRole();
        if (currentMsg != null)
        {
            VipConfigVo tempVipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(currentMsg.vipLevel);
            if (tempVipConfigVo != null)
            {
                CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3223);
                if (curConfigVo != null)
                {
                    if (insType == GameConst.InstanceType_Exp)
                    {
                        vipFixNum = GameUtil.IntParse(tempVipConfigVo.fb3_num.Split('|')[0]);
                    }
                    else
                        if (insType == GameConst.InstanceType_Battle)
                        {
                            vipFixNum = GameUtil.IntParse(tempVipConfigVo.fb4_num.Split('|')[0]);
                        }
                        else
                            if (insType == GameConst.InstanceType_City)
                            {
                                vipFixNum = GameUtil.IntParse(tempVipConfigVo.fb5_num.Split('|')[0]);
                            }
                            else
                                if (insType == GameConst.InstanceType_General)
                                {
                                    vipFixNum = GameUtil.IntParse(tempVipConfigVo.fb6_num.Split('|')[0]);
                                }
                }
            }
        }

        return vipFixNum;
    }

    /// <summary>
    /// Writes "have/max" into lbl_tiger_num with the "/max" part always green. The count is red at
    /// 0, yellow at or above max, and green otherwise; for example, 3 and 5 give a green 3/5.
    /// Because the zero test comes first, 0 of 0 still shows red.
    /// </summary>
    public void RefreshTigerResourceUI(int hasValue, int maxValue)
    {
        Color greenColor = new Color(85f / 255f, 185f / 255f, 120f / 255f);
        Color redColor = new Color(1, 80f / 255f, 80f / 255f);
        Color yellowColor = Const.yellowTextColor;
        if (hasValue == 0)
        {
            lbl_tiger_num.Text = Const.GetColorString(hasValue.ToString(), redColor) + Const.GetColorString("/" + maxValue, greenColor);
        }
        else
            if (hasValue >= maxValue)
            {
                lbl_tiger_num.Text = Const.GetColorString(hasValue.ToString(), yellowColor) + Const.GetColorString("/" + maxValue, greenColor);
            }
            else
            {
                lbl_tiger_num.Text = Const.GetColorString(hasValue.ToString(), greenColor) + Const.GetColorString("/" + maxValue, greenColor);
            }
    }
}
