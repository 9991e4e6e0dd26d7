/*
 * Draws the monthly sign-in window from MonthLoginData: a grid with one cell per day, a row of
 * accumulated-sign rewards with an optional VIP bonus, and a progress label with a claim button.
 * Init binds the controls and builds everything. FirstOpen subscribes to the data's three
 * delegates and to the game's day-change event, and each delegate redraws only its part: the whole
 * window, one day cell plus progress, or the rewards plus progress.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MonthLoginMediator : BaseMediator
{

    private CButton btn_close;
    private CLabel lbl_title;
    private CLabel lbl_progress_name;
    private CLabel lbl_progress;

    private CScrollPanel spl_accumulate_reward;
    private CScrollPanel spl_item;
    private CSprite sp_had_sign;
    private CButton btn_get_reward;

    /// <summary>
    /// Holds the cell for each encoded day id (month * 100 + day). It is rebuilt with the grid so
    /// that single-day updates can find their cell.
    /// </summary>
    private Dictionary<int, ComponentMonthLoginItem> dicMonthLoginItem = new Dictionary<int, ComponentMonthLoginItem>();

    /// <summary>
    /// Reward views now in the accumulate row, VIP bonus first. UpdateProgressUI toggles their
    /// effects.
    /// </summary>
    private List<ComponentItemView> monthLoginAccItemList = new List<ComponentItemView>();

    public MonthLoginMediator()
    {
            
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/month_login/panel_month_login");
    }

    protected override void GetCom()
    {
        btn_close                   = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title                   = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_progress_name           = panel.GetCom("(Label)lbl_progress_name") as CLabel;
        lbl_progress                = panel.GetCom("(Label)lbl_progress") as CLabel;

        spl_accumulate_reward       = panel.GetCom("(ScrollPanel)spl_accumulate_reward") as CScrollPanel;
        spl_item                    = panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
        sp_had_sign                 = panel.GetCom("(Sprite)sp_had_sign") as CSprite;
        btn_get_reward              = panel.GetCom("(Button)btn_get_reward") as CButton;
    }
    /// <summary>
    /// GetCom must run first, because InitUI writes to the bound labels and panels.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(73);
        btn_close.SetClickDelegate(Close);
        btn_get_reward.SetClickDelegate(BtnClickGetAccumulateReward);
        InitUI();
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 28;
        lbl_progress_name.FontSize = 24;
        lbl_progress.FontSize = 18;
    }

    protected override void FirstOpen()
    {
        // MonthLoginData.Reset sets these delegates to null, which drops the subscriptions.
        MonthLoginData.Ins.updateMonthLoginItemDelegate += UpdateMonthLoginItem;
        MonthLoginData.Ins.updateCurMonthLoginDelegate += InitUI;
        MonthLoginData.Ins.updateAccumulateRewardDelegate += UpdateAccumulateUI;

        Game.Ins.CheckAcrossDayDelegate += CheckAcrossDay;
        //the month's data came with the player's data, before the window: show it (the delegates keep it up to date)
        InitUI();
    }

    /// <summary>
    /// Claims the reward row that acSignRewardIndex points to. The reply handler replaces that
    /// index with the awardId from the server.
    /// </summary>
    private void BtnClickGetAccumulateReward(CButton resource)
    {
        if (MonthLoginData.Ins.curMonthLoginMessageVo != null)
        {
            MonthLoginData.Ins.SendReceiveAccSignAwardReq(MonthLoginData.Ins.curMonthLoginMessageVo.acSignRewardIndex);
        }
    }

    private void InitUI()
    {
        UpdateMonthLoginItemsUI();
        UpdateAccumulateUI();
    }

    /// <summary>
    /// Rebuilds every day cell from scratch. The ids come from the data's dictionary keys, so Add
    /// cannot meet a duplicate.
    /// </summary>
    private void UpdateMonthLoginItemsUI()
    {
        lbl_title.Text = Language.GetTextByLanguageId(1143);
        lbl_progress_name.Text = Language.GetTextByLanguageId(1144);

        dicMonthLoginItem.Clear();
        spl_item.ClearItem();
        var monthLoginList = MonthLoginData.Ins.GetMonthLoginVoList();
        for (int i = 0; i < monthLoginList.Count; i++)
        {
            var com = spl_item.AddItem<ComponentMonthLoginItem>();
            com.UpdateUI(monthLoginList[i]);
            dicMonthLoginItem.Add(monthLoginList[i].id, com);
        }
        spl_item.Reposition(true);
    }

    /// <summary>
    /// Shows the rewards of the SignAccumulateConfigVo at acSignRewardIndex. For a non-zero VIP
    /// level, the one bonus of the matching VIP tier comes first, labelled "VIP" plus the tier's
    /// level and language text 655, and then every base reward follows. Nothing is cleared or
    /// redrawn when the message or the config row is missing.
    /// </summary>
    private void UpdateAccumulateItemsUI()
    {
        var curMonthLoginMessage = MonthLoginData.Ins.curMonthLoginMessageVo;
        if (curMonthLoginMessage != null)
        {
            var configVo =
                ConfigManager.Ins.Get<SignAccumulateConfigVo>(curMonthLoginMessage.acSignRewardIndex);
            if (configVo != null)
            {
                spl_accumulate_reward.ClearItem();
                monthLoginAccItemList.Clear();

                var curRoleVo = RoleData.Ins.GetCurRole();
                if (curRoleVo != null && curRoleVo.vipLevel != 0)
                {
                    int showIndex = GetAccumulateVipShowIndex(configVo.viprequeirementList);
                    if (showIndex != -1)
                    {
                        var com = spl_accumulate_reward.AddItem<ComponentItemView>();
                        // The tier index selects the bonus id and count from the parallel extra
                        // lists.
                        var id = configVo.extrarewardList[showIndex];
                        var num = configVo.extranumbersList[showIndex];
                        com.ShowItem(id, num, 0.85f, string.Empty);
                        string vipdis = "VIP" + configVo.viprequeirementList[showIndex] + Language.GetTextByLanguageId(655);
                        com.RefreshDiscount(vipdis);
                        monthLoginAccItemList.Add(com);
                    }
                }

                for (int i = 0; i < configVo.rewardIDList.Count; i++)
                {
                    var com = spl_accumulate_reward.AddItem<ComponentItemView>();
                    var id = configVo.rewardIDList[i];
                    var num = configVo.rewardNumsList[i];
                    com.ShowItem(id, num, 0.85f, string.Empty);
                    monthLoginAccItemList.Add(com);
                }

                spl_accumulate_reward.Reposition(true);
            }
        }
    }
    /// <summary>
    /// Progress is recomputed even when the id has no cell, since the signed count may have
    /// changed.
    /// </summary>
    private void UpdateMonthLoginItem(int id)
    {
        if (dicMonthLoginItem.ContainsKey(id))
        {
            var monthlogin = MonthLoginData.Ins.GetMonthLoginVo(id);
            if (monthlogin != null)
            {
                dicMonthLoginItem[id].UpdateUI(monthlogin);
            }
        }
        UpdateProgressUI();
    }

    public void UpdateAccumulateUI()
    {
        // Skipped while isInit is false, because the reward panel and labels it writes to are
        // bound in Init.
        if (!isInit)
        {
            return;
        }
        UpdateAccumulateItemsUI();
        UpdateProgressUI();
    }

    /// <summary>
    /// An acSignRewardIndex of -1 shows the already-signed sprite and hides the claim button and
    /// the item effects. Otherwise the signed-day count is compared with the row's
    /// signdayaccumulate: 7 of 7 shows a green "7" and a yellow "/7" with the button and effects
    /// on, and 5 of 7 shows a yellow "5/7" with both hidden.
    /// </summary>
    private void UpdateProgressUI()
    {
        var curMonthLoginMessage = MonthLoginData.Ins.curMonthLoginMessageVo;
        if (curMonthLoginMessage != null)
        {
            if (curMonthLoginMessage.acSignRewardIndex != -1)
            {
                sp_had_sign.SetActive(false);
                //Set进度
                var configVo =
                     ConfigManager.Ins.Get<SignAccumulateConfigVo>(curMonthLoginMessage.acSignRewardIndex);
                if (configVo != null)
                {
                    var haSignNum = MonthLoginData.Ins.GetHadSignNum();
                    //字体颜色分段
                    if (haSignNum >= configVo.signdayaccumulate)
                    {
                        lbl_progress.Text = Const.GetColorString(haSignNum.ToString(), Const.greenTextColor) +
                                            Const.GetColorString("/" + configVo.signdayaccumulate, Const.yellowTextColor);
                        btn_get_reward.SetActive(true);
                        for (int i = 0; i < monthLoginAccItemList.Count; i++)
                        {
                            monthLoginAccItemList[i].ControlEffectUIShow(true);
                        }
                    }
                    else
                    {
                        lbl_progress.Text = Const.GetColorString(haSignNum + "/" + configVo.signdayaccumulate, Const.yellowTextColor);

                        btn_get_reward.SetActive(false);
                        for (int i = 0; i < monthLoginAccItemList.Count; i++)
                        {
                            monthLoginAccItemList[i].ControlEffectUIShow(false);
                        }
                    }


                }
            }
            else
            {
                sp_had_sign.SetActive(true);
                btn_get_reward.SetActive(false);
                for (int i = 0; i < monthLoginAccItemList.Count; i++)
                {
                    monthLoginAccItemList[i].go_effect_pos.SetActive(false);
                }
            }
           
        }
    }



    /// <summary>
    /// 刷新
    /// </summary>
    private void CheckAcrossDay()
    {
        // Re-applies each day's state to existing cells only. No cell is added or removed, and a
        // day that has no cell in dicMonthLoginItem is skipped.
        List<MonthLoginVo> monthLoginList = MonthLoginData.Ins.GetMonthLoginVoList();
        for (int i = 0; i < monthLoginList.Count; i++)
        {
            if (dicMonthLoginItem.ContainsKey(monthLoginList[i].id))
            {
                dicMonthLoginItem[monthLoginList[i].id].UpdateUI(monthLoginList[i]);
            }
        }
    }

    /// <summary>
    /// Finds the VIP tier that the current VIP level falls in, taking the thresholds as ascending.
    /// With [3, 6, 9], level 7 gives 1 (6 ≤ 7 &lt; 9), level 10 gives 2 (the last tier has no upper
    /// bound), and level 2 gives -1, which means no bonus is shown.
    /// </summary>
    private int GetAccumulateVipShowIndex(List<int> viprequeirementList)
    {
        int idx = -1;
        var curRoleVo = RoleData.Ins.GetCurRole();
        if (curRoleVo != null && viprequeirementList.Count > 0 && curRoleVo.vipLevel >= viprequeirementList[0])
        {
            for (int i = 0; i < viprequeirementList.Count; i++)
            {
                if (i + 1 < viprequeirementList.Count)
                {
                    if (curRoleVo.vipLevel >= viprequeirementList[i] && curRoleVo.vipLevel < viprequeirementList[i + 1])
                    {
                        idx = i;
                        break;
                    }
                }
                else
                {
                    if (curRoleVo.vipLevel >= viprequeirementList[i])
                    {
                        idx = i;
                        break;
                    }
                }
            }
        }
        return idx;       
    }
}
