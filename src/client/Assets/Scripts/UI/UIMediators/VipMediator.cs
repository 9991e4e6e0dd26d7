/*
 * Drives the VIP panel: one area shows the player's own VIP level and recharge progress toward the
 * next level, and the other pages through each configured level's privileges and gift. FirstOpen
 * subscribes to VipData and RoleData updates, builds the per-level list from config and the role's
 * level, requests gift-bag info and then fills in the role area. Paging and OpenUIByVipLevel go
 * through UpdateCurVip, which records the shown level in curUIVipId; the claim button and
 * RefreshGetRewardBtnStateShow use that field to act only on the shown page.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipMediator : BaseMediator
{
    private CButton btn_close;//关闭
    private CButton btn_recharge;
    private CLabel lbl_recharge;
    private CLabel lbl_vip_nameTip;

    private CLabel lbl_rechargeVip_tip;//充值
    private CLabel lbl_recharge_value;//充值数量
    private CLabel lbl_vip_name;//currentVIP name

    private CSprite sp_item_icon;//currentVIP图标

    private CProgressBar pb_progress;//进度
    private CLabel lbl_progress;//进度

    private CSprite sp_vip_icon;//vip当前图标
    private CLabel lbl_vip_level;//vip当前名字



    private CLabel lbl_left_vip_name;//左边vip等级
    private CScrollPanel spl_item;//左边VIP特权
    private CLabel lbl_right_vip_name;//右边vip等级

    private CButton btn_getReward;
    private CLabel lbl_btn_getReward;
    private CScrollPanel spl_reward_item;//可以领取物品

    private CButton btn_pro_vip;//前一个Vip
    private CButton btn_next_vip;//下一等级Vip

    /// <summary>
    /// Stays 0 until UpdateCurVip first succeeds; OpenUIByVipLevel treats 0 as nothing shown yet.
    /// </summary>
    private int curUIVipId;//当前UI显示的Vip等级
    /// <summary>
    /// Set by InitVipData to config count minus one, the highest page BtnClickNextVip can reach.
    /// </summary>
    private int maxVipLevel;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/vip/panel_vip");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_recharge = panel.GetCom("(Button)btn_recharge") as CButton;
        lbl_recharge = panel.GetCom("(Label)lbl_recharge") as CLabel;
        lbl_rechargeVip_tip = panel.GetCom("(Label)lbl_rechargeVip_tip") as CLabel;
        lbl_recharge_value = panel.GetCom("(Label)lbl_recharge_value") as CLabel;
        lbl_vip_name = panel.GetCom("(Label)lbl_vip_name") as CLabel;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        pb_progress = panel.GetCom("(ProgressBar)pb_progress") as CProgressBar;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        sp_vip_icon = panel.GetCom("(Sprite)sp_vip_icon") as CSprite;
        lbl_vip_level = panel.GetCom("(Label)lbl_vip_level") as CLabel;
        lbl_left_vip_name = panel.GetCom("(Label)lbl_left_vip_name") as CLabel;
        spl_item = panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
        lbl_right_vip_name = panel.GetCom("(Label)lbl_right_vip_name") as CLabel;
        btn_getReward = panel.GetCom("(Button)btn_getReward") as CButton;
        lbl_btn_getReward = panel.GetCom("(Label)lbl_btn_getReward") as CLabel;
        spl_reward_item = panel.GetCom("(ScrollPanel)spl_reward_item") as CScrollPanel;
        btn_pro_vip = panel.GetCom("(Button)btn_pro_vip") as CButton;
        btn_next_vip = panel.GetCom("(Button)btn_next_vip") as CButton;
        lbl_vip_nameTip = panel.GetCom("(Label)lbl_vip_nameTip") as CLabel;
    }

    protected override void Init()
    {
        // GetCom must run first, since every binding below uses the fetched widgets.
        GetCom();
        SetFix(100);
        btn_close.SetClickDelegate(Close);
        btn_pro_vip.SetClickDelegate(BtnClickProVip);
        btn_next_vip.SetClickDelegate(BtnClickNextVip);
        btn_recharge.SetClickDelegate(BtnClickRecharge);
        btn_getReward.SetClickDelegate(BtnClickGetReward);

        lbl_recharge.Text = Language.GetTextByLanguageId(20);
        lbl_vip_nameTip.Text = Language.GetTextByLanguageId(1063);
    }

    //韩国需求，重新设置界面字体大小。因为标准语言18个字，本地是15个字
    public override void InitFontSettingKorea()
    {
        lbl_recharge.FontSize = 38;
        lbl_rechargeVip_tip.FontSize = 20;
        lbl_recharge_value.FontSize = 20;
        lbl_vip_nameTip.FontSize = 20;

        lbl_vip_name.FontSize = 28;
        lbl_progress.FontSize = 16;
        lbl_vip_level.FontSize = 28;
        lbl_left_vip_name.FontSize = 28;
        lbl_right_vip_name.FontSize = 28;
        lbl_btn_getReward.FontSize = 31;
    }


    protected override void FirstOpen()
    {
        // VipData can push a level to redraw through updateCurVipDelegate, and RoleData changes
        // rerun UpdateRole.
        VipData.Ins.updateCurVipDelegate += UpdateCurVip;
        RoleData.Ins.updateRoleDelegate += UpdateRole;
        // The level list is handed to VipData before the gift-bag request is sent.
        InitVipData();
        VipData.Ins.SendGetGiftBagInfoReq();//获取VIP礼包信息
        UpdateRole();
    }


    /// <summary>
    /// 上一个VIP界面
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickProVip(CButton resource)
    {
        // Level 1 is the lowest page, so there is no page 0.
        if (curUIVipId > 1)
        {
            UpdateCurVip(curUIVipId - 1);
        }
    }

    /// <summary>
    /// 下一个VIP界面
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickNextVip(CButton resource)
    {
        if (curUIVipId < maxVipLevel)
        {
            UpdateCurVip(curUIVipId + 1);
        }
    }

    private void BtnClickRecharge(CButton resource)
    {
        Close(null);
        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
    }



    private void BtnClickGetReward(CButton resource)
    {
        // Claims the gift of the level on screen, which can differ from the player's own level;
        // RefreshGetRewardBtnStateShow enables the button only for CanGetRewardState.
        VipData.Ins.SendReceiveVipGiftReq(curUIVipId);
    }

    /// <summary>
    /// 打开UI，并显示对应Vip等级信息
    /// </summary>
    public void OpenUIByVipLevel()
    {
        Open();
        RoleMessageVo tempRoleMessageVo = RoleData.Ins.GetCurRole();
        if (tempRoleMessageVo != null)
        {
            // Redraws only when the shown page differs from the player's level or nothing is shown
            // yet; e.g. level 3 with page 3 already open keeps the page, while level 0 shows page
            // 1 because UpdateCurVip ignores 0.
            if (tempRoleMessageVo.vipLevel != curUIVipId || curUIVipId == 0)
            {
                if (tempRoleMessageVo.vipLevel == 0)
                {
                    UpdateCurVip(1);
                }
                else
                {
                    UpdateCurVip(tempRoleMessageVo.vipLevel);
                }

            }
        }
    }

    /// <summary>
    /// Vip策划数据静态表
    /// </summary>
    private void InitVipData()
    {
        List<VipConfigVo> configList = ConfigManager.Ins.GetList<VipConfigVo>();
        if (configList != null && configList.Count > 0)
        {
            // Entry 0 is skipped and maxVipLevel is count minus one: with 11 entries, entries 1 to
            // 10 become VipVo items and the last page is 10.
            maxVipLevel = configList.Count - 1;
            List<VipVo> vipList = new List<VipVo>();
            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();//玩家当前vip等级和已经花费钻石
            if (roleMessageVo != null)
            {
                // Each entry is compared by its id, not its index: a role at level 4 marks ids 1
                // to 4 as reached and ids 5 and up as not reached.
                for (int i = 1; i < configList.Count; i++)
                {
                    //玩家VIP等级 小于 配置数据VIpId，没有达到VIP等级
                    if (roleMessageVo.vipLevel < configList[i].id)
                    {
                        VipVo vipVo = new VipVo(configList[i].id, VipGetRewardState.NoAchieveState);
                        vipList.Add(vipVo);
                    }
                    else
                    {
                        //玩家VIP等级 大于 配置数据VipId，已经达到VIP等级，能否领取还另外判断领取状态
                        VipVo vipVo = new VipVo(configList[i].id, VipGetRewardState.CanGetRewardState);
                        vipList.Add(vipVo);
                    }
                }
            }
            // Runs even when no role is available, handing VipData an empty list.
            VipData.Ins.UpdateVip(vipList);
        }
    }


    /// <summary>
    /// 刷新VIP界面UI，根据VIP等级
    /// </summary>
    /// <param name="vipLevel"></param>
    private void UpdateCurVip(int vipLevel)
    {
        if (vipLevel == 0)  //如果等于0，直接返回
        {
            return;
        }
        // A missing VipVo or config leaves curUIVipId and the page unchanged.
        VipVo vipVo = VipData.Ins.GetVipVo(vipLevel);
        if (vipVo != null && vipVo.configVo != null)
        {
            curUIVipId = vipVo.vipId;

            lbl_left_vip_name.Text = Language.GetTextByLanguageId(186) + curUIVipId;
            lbl_right_vip_name.Text = "VIP" + curUIVipId + Language.GetTextByLanguageId(187);

            RefreshRewardItemsUI(vipVo.configVo);
            RefreshVipTipItemsUI(vipVo.configVo);
            // Called after curUIVipId is set so the vipId check inside passes for this page.
            RefreshGetRewardBtnStateShow(vipVo.state, vipVo.vipId);//更新领取按钮状态

            // Bounds follow the paging limits: page 1 hides the previous button, page maxVipLevel
            // hides the next one, e.g. page 5 of 10 shows both.
            if (curUIVipId <= 1)
            {
                btn_pro_vip.SetActive(false);
                btn_next_vip.SetActive(true);
            }
            else if (curUIVipId >= maxVipLevel)
            {
                btn_pro_vip.SetActive(true);
                btn_next_vip.SetActive(false);
            }
            else
            {
                btn_pro_vip.SetActive(true);
                btn_next_vip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 刷新奖励领取UI列表，根据VipID
    /// </summary>
    /// <param name="vipConfigVo"></param>
    private void RefreshRewardItemsUI(VipConfigVo vipConfigVo)
    {
        if (vipConfigVo != null)
        {
            // The panel is cleared before the lists are checked, so a config with missing or
            // mismatched lists shows no rewards instead of the last page's.
            spl_reward_item.ClearItem();
            List<int> rewardIdList = vipConfigVo.rewardIdList;
            List<int> packagenumList = vipConfigVo.packagenumList;
            // rewardIdList and packagenumList are parallel: entry i pairs an item id with its
            // count.
            if (rewardIdList != null && packagenumList != null && rewardIdList.Count == packagenumList.Count)
            {
                spl_reward_item.ClearItem();
                for (int i = 0; i < rewardIdList.Count; i++)
                {
                    ComponentItemView componentItemView = spl_reward_item.AddItem<ComponentItemView>();
                    componentItemView.ShowItem(rewardIdList[i], packagenumList[i], 1, string.Empty, 0);
                }
                spl_reward_item.Reposition(true);
            }
        }
    }

    /// <summary>
    /// 刷新VIP权利TIP，根据VipID
    /// </summary>
    /// <param name="vipConfigVo"></param>
    private void RefreshVipTipItemsUI(VipConfigVo vipConfigVo)
    {
        if (vipConfigVo != null)
        {
            List<int> txtList = vipConfigVo.txtList;
            List<string> numList = vipConfigVo.numList;
            // Unlike the reward panel, this one is cleared only after the lists pass the check, so
            // a mismatched config keeps the previous page's tips.
            if (txtList != null && numList != null && txtList.Count == numList.Count)
            {
                spl_item.ClearItem();
                for (int i = 0; i < txtList.Count; i++)
                {
                    ComponentVipTipItem componentVipTipItem = spl_item.AddItem<ComponentVipTipItem>();
                    // Each int in txtList is paired by index with the string at the same index of
                    // numList.
                    componentVipTipItem.UpdateUI(txtList[i], numList[i]);
                }
                spl_item.Reposition(true);
            }
        }
    }

    /// <summary>
    /// 刷新领取按钮状态，根据状态和vipId
    /// </summary>
    /// <param name="state"></param>
    /// <param name="vipId"></param>
    public void RefreshGetRewardBtnStateShow(VipGetRewardState state, int vipId)
    {
        // Ignores calls before Init and updates for any level other than the shown page, so a
        // reply for another level cannot change this page's button.
        if (!isInit || vipId != curUIVipId) return;
        if (state == VipGetRewardState.HadGetRewardState)
        {
            btn_getReward.SetEnable(false);
            lbl_btn_getReward.Text = Language.GetTextByLanguageId(15);
        }
        else if (state == VipGetRewardState.CanGetRewardState)
        {
            btn_getReward.SetEnable(true);
            lbl_btn_getReward.Text = Language.GetTextByLanguageId(188);
        }
        else
        {
            // Any other state, such as NoAchieveState, keeps the claim label but disables the
            // button.
            btn_getReward.SetEnable(false);
            lbl_btn_getReward.Text = Language.GetTextByLanguageId(188);
        }
    }

    /// <summary>
    /// 刷新角色信息
    /// </summary>
    private void UpdateRole()
    {
        RoleMessageVo messageVo = RoleData.Ins.GetCurRole();
        if (messageVo != null)
        {
            lbl_vip_level.Text = "VIP" + messageVo.vipLevel;

            // This local shadows the field and is recomputed from the config count on each role
            // update.
            int maxVipLevel = ConfigManager.Ins.GetList<VipConfigVo>().Count - 1;
            if (messageVo.vipLevel < maxVipLevel)
            {
                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(messageVo.vipLevel + 1);
                if (vipConfigVo != null)
                {
                    // Progress uses vipExp plus amount against the next level's gold, e.g. 300
                    // plus 200 against 1000 gives a 0.5 bar, label 500/1000 and 500 still needed.
                    if (messageVo.vipExp + messageVo.amount < vipConfigVo.gold)
                    {
                        pb_progress.SetValue((float)(messageVo.vipExp + messageVo.amount) / (float)vipConfigVo.gold);
                        lbl_progress.Text = (messageVo.vipExp + messageVo.amount) + "/" + vipConfigVo.gold;
                        lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(176);
                        lbl_recharge_value.SetActive(true);
                        lbl_recharge_value.Text = (vipConfigVo.gold - (messageVo.vipExp + messageVo.amount)).ToString();
                        lbl_vip_name.Text = "VIP" + (messageVo.vipLevel + 1);
                    }
                    else
                    {
                        // When the total already reaches the next level's gold, only the tip text
                        // changes and the remaining amount is hidden; the bar, progress label and
                        // lbl_vip_name keep their earlier values.
                        lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(189);
                        lbl_recharge_value.SetActive(false);
                    }
                }
            }
            else
            {
                // At or above the top level the bar is full and the label compares the total with
                // the top level's gold.
                lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(190);
                lbl_recharge_value.SetActive(false);
                pb_progress.SetValue(1);
                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(maxVipLevel);
                if (vipConfigVo != null)
                {
                    lbl_progress.Text = (messageVo.vipExp + messageVo.amount) + "/" + vipConfigVo.gold;
                }
            }
        }
    }

}
