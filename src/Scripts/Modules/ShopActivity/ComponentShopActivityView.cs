/*
 * Drives one purchasable cell in a shop-style activity list. UpdateUI shows the item icon and
 * count, the price and the remaining purchases, and BtnClickBuy sends the claim request. The
 * UpdateUI overload that takes an InsActTaskVo stores the task and its config. The TaskMessageVo
 * overload reads curInsActTaskVo.activityId, so the InsActTaskVo overload must have run first.
 * When progress is above zero the cell shows its free label and a click claims at once. Otherwise
 * the price is cost1 for the current purchase count, scaled by a per-task cost2 factor, and a
 * click goes through a gold check. A cell is greyed and disabled once receiveProgress reaches its
 * cap in detail1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComponentShopActivityView : BaseComponentView
{

    public CButton btn_buy;

    public CLabel lbl_buy;

    public CSprite sp_type_bg;

    public CSprite sp_item_Icon;

    public CLabel lbl_cost_num;

    public CSprite sp_price_Icon;

    public CLabel lbl_price_num;

    public CLabel lbl_free_Cost;

    public CLabel lbl_buy_no;

    public CLabel lbl_left_num_tip;

    public CLabel lbl_left_time;

    /// <summary>
    /// Set only by the InsActTaskVo overload of UpdateUI. BtnClickBuy and the TaskMessageVo
    /// overload read the activity id, task id and config from it.
    /// </summary>
    private InsActTaskVo curInsActTaskVo;

    /// <summary>
    /// Latest task state. progress decides between free and paid, and receiveProgress counts
    /// purchases made.
    /// </summary>
    private TaskMessageVo curInsTaskMessageVo;
    
    /// <summary>
    /// Chooses which tips entry the confirm text comes from.
    /// </summary>
    private ActivityType activityType;

    protected override void GetCom()
    {
        btn_buy = panel.GetCom("(Button)btn_buy") as CButton;
        lbl_buy = panel.GetCom("(Label)lbl_buy") as CLabel;
        sp_type_bg = panel.GetCom("(Sprite)sp_type_bg") as CSprite;
        sp_item_Icon = panel.GetCom("(Sprite)sp_item_Icon") as CSprite;
        lbl_cost_num = panel.GetCom("(Label)lbl_cost_num") as CLabel;
        sp_price_Icon = panel.GetCom("(Sprite)sp_price_Icon") as CSprite;
        lbl_price_num = panel.GetCom("(Label)lbl_price_num") as CLabel;
        lbl_free_Cost = panel.GetCom("(Label)lbl_free_Cost") as CLabel;
        lbl_buy_no = panel.GetCom("(Label)lbl_buy_no") as CLabel;
        lbl_left_num_tip = panel.GetCom("(Label)lbl_left_num_tip") as CLabel;
        lbl_left_time = panel.GetCom("(Label)lbl_left_time") as CLabel;
    }

    /// <summary>
    /// Per-cell setup of the buy button and the two fixed labels; task data arrives later through
    /// UpdateUI.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_buy.SetClickDelegate(BtnClickBuy);
        lbl_buy.Text = Language.GetTextByLanguageId(30);
        lbl_left_num_tip.Text = Language.GetTextByLanguageId(121);
    }

    public override void InitFontSettingKorea()
    {
        lbl_cost_num.FontSize = 30;
        lbl_price_num.FontSize = 18;

        lbl_buy.FontSize = 26;
        lbl_free_Cost.FontSize = 20;
        lbl_buy_no.FontSize = 30;
        lbl_left_num_tip.FontSize = 20;
        lbl_left_time.FontSize = 16;
    }

    private void BtnClickBuy(CButton resource)
    {
        // Nothing happens until UpdateUI has stored a task state.
        if (curInsTaskMessageVo == null) return;

        // With progress above zero the cell shows its free label, so the award is requested
        // directly with no gold check.
        if (curInsTaskMessageVo.progress > 0)
        {
            ActivityData.Ins.SendReceiveAward(curInsActTaskVo.activityId, curInsActTaskVo.taskId);
        }
        else
        {
            if (curInsActTaskVo != null)
            {
                Act_insideMessageVo curActivityVo = curInsActTaskVo.insideConfigVo;
                // The price for the next purchase is cost1 looked up by receiveProgress, times
                // this task's cost2 factor (index taskId - 1), rounded up. Example: a base of 99
                // with cost2 "1;0.85" for taskId 2 gives Ceiling(84.15) = 85.
                int cost = curActivityVo.GetCost1ByBuyNum((int)curInsTaskMessageVo.receiveProgress);
                cost = (int)Math.Ceiling(cost * GameUtil.FloatParse(curActivityVo.cost2.Split(';')[curInsActTaskVo.taskId - 1]));
                
                // Each tips id belongs to one activity type; the computed cost replaces %s in that
                // tip's text.
                int tipsId = -1;
                string textInfo = string.Empty;
                if (activityType == ActivityType.GemShopTroops)
                {
                    tipsId = 306;
                }
                else if (activityType == ActivityType.HardWorkingWarBook)
                {
                    tipsId = 305;
                }

                // If no tips config is found, an error is logged, textInfo stays empty and the
                // check below still runs.
                TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(tipsId);
                if (tipsConfigVo != null)
                {
                    textInfo = tipsConfigVo.text.Replace("%s", cost.ToString());
                }
                else
                {
                    LogUtil.LogError_sys("tips.csv中缺少id为306的项");    
                }
                
                // Passes the cost in Const.ITEM_GOLD, the tip text and a title from language 1116.
                // The award request sits inside the callback handed to this check, not after it.
                MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                {
                    ActivityData.Ins.SendReceiveAward(curInsActTaskVo.activityId,curInsActTaskVo.taskId);
                },
                    Const.ITEM_GOLD,
                    cost,
                    textInfo,
                    Language.GetTextByLanguageId(1116));
            }
        }
    }

    /// <summary>
    /// Refreshes the cell from a new task state pushed by the data class. It takes the activity id
    /// from curInsActTaskVo and leaves the item icon, count and background sprite as they are.
    /// </summary>
    public void UpdateUI(TaskMessageVo messageVo,ActivityType type)
    {
        if (messageVo != null)
        {
            activityType = type;
            curInsTaskMessageVo = messageVo;
            
            // Free claim pending: price and limit info are hidden, and colours and the button are
            // restored in case an earlier update greyed the cell.
            if (messageVo.progress > 0)
            {
                lbl_free_Cost.SetActive(true);
                sp_price_Icon.SetActive(false);
                lbl_left_num_tip.SetActive(false);
                lbl_buy_no.SetActive(false);
                sp_type_bg.SetSpriteColor(Color.white);
                sp_item_Icon.SetSpriteColor(Color.white);
                lbl_cost_num.SetColor(Color.white);
                btn_buy.SetEnable(true);
            }
            else
            {
                InsideActVo devilInvade = InsideActivityData.Ins.GetActivity(curInsActTaskVo.activityId);
                if (devilInvade != null && devilInvade.messageVo != null && devilInvade.messageVo.curActInsideMessageVo != null)
                {
                    // detail1 holds one purchase cap per task in order, so taskId 1 reads index 0.
                    List<string> stopNumberList = devilInvade.messageVo.curActInsideMessageVo.GetDetail1List();
                    int stopNumber = GameUtil.IntParse(stopNumberList[messageVo.taskId - 1]);
                    // Cap reached: the whole cell is greyed, the sold-out label and a red 0 are
                    // shown, and the button is disabled.
                    if (messageVo.receiveProgress >= stopNumber)
                    {
                        lbl_free_Cost.SetActive(false);
                        lbl_left_num_tip.SetActive(true);
                        lbl_buy_no.SetActive(true);
                        lbl_left_time.Text = "0";
                        lbl_left_time.Color = Const.redTextColor;
                        sp_type_bg.SetSpriteColor(Color.gray);
                        sp_item_Icon.SetSpriteColor(Color.gray);
                        lbl_cost_num.SetColor(Color.gray);
                        btn_buy.SetEnable(false);
                        sp_price_Icon.SetActive(true);
                        sp_price_Icon.SetSpriteColor(Color.gray);
                        lbl_price_num.SetColor(Color.gray);
                    }
                    else
                    {
                        lbl_free_Cost.SetActive(false);
                        lbl_left_num_tip.SetActive(true);
                        lbl_buy_no.SetActive(false);
                        // Remaining buys = cap - receiveProgress. For example, cap 5 with 2 bought
                        // shows 3 in green.
                        lbl_left_time.Text = (stopNumber - messageVo.receiveProgress).ToString();
                        lbl_left_time.Color = Const.greenTextColor;
                        sp_type_bg.SetSpriteColor(Color.white);
                        sp_item_Icon.SetSpriteColor(Color.white);
                        lbl_cost_num.SetColor(Color.white);
                        btn_buy.SetEnable(true);
                        sp_price_Icon.SetActive(true);
                        sp_price_Icon.SetSpriteColor(Color.white);
                        lbl_price_num.SetColor(Color.white);
                        
                        // Same price rule as BtnClickBuy, here read from the activity's current
                        // config.
                        int cost = devilInvade.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)messageVo.receiveProgress);
                        cost = (int)Math.Ceiling(cost * GameUtil.FloatParse(
                                     devilInvade.messageVo.curActInsideMessageVo.cost2.Split(';')[
                                         messageVo.taskId - 1]));

                        lbl_price_num.Text = cost.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Full setup of the cell. It stores the task and its config, sets the same states as the other
    /// overload, and also sets the background sprite, item icon and count. Its progress &gt; 0
    /// branch only toggles visibility and does not reset colours or the button.
    /// </summary>
    public void UpdateUI(InsActTaskVo messageVo,ActivityType type)
    {
        if (messageVo != null)
        {
            activityType = type;
            curInsActTaskVo = messageVo;
            // The click handler reads the task's own message object, so changes merged into it by
            // the data class show up on the next click.
            curInsTaskMessageVo = curInsActTaskVo.messageVo;
            TaskMessageVo curTaskMessageVo = curInsActTaskVo.messageVo;
            Act_insideMessageVo curActivityVo = curInsActTaskVo.insideConfigVo;
            if (curTaskMessageVo != null && curActivityVo != null)
            {
                if (curTaskMessageVo.progress > 0)
                {
                    lbl_free_Cost.SetActive(true);
                    lbl_left_num_tip.SetActive(false);
                    lbl_buy_no.SetActive(false);
                    sp_price_Icon.SetActive(false);
                }
                else
                {
                    List<string> stopNumberList = curActivityVo.GetDetail1List();
                    int stopNumber = GameUtil.IntParse(stopNumberList[curInsActTaskVo.taskId - 1]);
                    if (curTaskMessageVo.receiveProgress >= stopNumber)
                    {
                        lbl_free_Cost.SetActive(false);
                        lbl_left_num_tip.SetActive(true);
                        lbl_buy_no.SetActive(true);
                        lbl_left_time.Text = "0";
                        lbl_left_time.Color = Const.redTextColor;
                        sp_type_bg.SetSpriteColor(Color.gray);
                        sp_item_Icon.SetSpriteColor(Color.gray);
                        lbl_cost_num.SetColor(Color.gray);
                        btn_buy.SetEnable(false);
                        sp_price_Icon.SetActive(true);
                        sp_price_Icon.SetSpriteColor(Color.gray);
                        lbl_price_num.SetColor(Color.gray);
                    }
                    else
                    {
                        lbl_free_Cost.SetActive(false);
                        lbl_left_num_tip.SetActive(true);
                        lbl_buy_no.SetActive(false);
                        lbl_left_time.Text = (stopNumber - curTaskMessageVo.receiveProgress).ToString();
                        lbl_left_time.Color = Const.greenTextColor;
                        sp_type_bg.SetSpriteColor(Color.white);
                        sp_item_Icon.SetSpriteColor(Color.white);
                        lbl_cost_num.SetColor(Color.white);
                        btn_buy.SetEnable(true);
                        sp_price_Icon.SetActive(true);
                        sp_price_Icon.SetSpriteColor(Color.white);
                        lbl_price_num.SetColor(Color.white);
                        
                        int cost = curActivityVo.GetCost1ByBuyNum((int)curTaskMessageVo.receiveProgress);
                        cost = (int)Math.Ceiling(cost * GameUtil.FloatParse(
                                     curActivityVo.cost2.Split(';')[
                                         messageVo.taskId - 1]));

                        lbl_price_num.Text = cost.ToString();
                    }
                }
            }

            // detail2 gives one background sprite name per task, indexed by taskId - 1.
            List<string> itemTypeList = curActivityVo.GetDetail2List();
            sp_type_bg.SetSpriteName(itemTypeList[curInsActTaskVo.taskId - 1]);

            // The reward id at this task's index is resolved by IdSectionUtil to a gem, equip or
            // item config, each with its own icon field. The count at the same index of the number
            // list is shown, so 5 becomes "x5". Other config types leave icon and count unchanged.
            List<int> itemList = curActivityVo.GetRewardList();
            if (itemList != null && itemList.Count > 0)
            {
                var curItemConfig = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemList[curInsActTaskVo.taskId - 1]);
                if (curItemConfig is GemConfigVo)
                {
                    GemConfigVo gemConfigVo = curItemConfig as GemConfigVo;
                    if (gemConfigVo != null)
                    {
                        sp_item_Icon.SetSpriteName(gemConfigVo.gemicon);
                        List<int> numberList = curInsActTaskVo.insideConfigVo.GetNumberList();
                        lbl_cost_num.Text = "x" + numberList[curInsActTaskVo.taskId - 1];
                    }
                }
                else if (curItemConfig is EquipConfigVo)
                {
                    EquipConfigVo equipConfigVo = curItemConfig as EquipConfigVo;
                    if (equipConfigVo != null)
                    {
                        sp_item_Icon.SetSpriteName(equipConfigVo.icon);
                        List<int> numberList = curInsActTaskVo.insideConfigVo.GetNumberList();
                        lbl_cost_num.Text = "x" + numberList[curInsActTaskVo.taskId - 1];
                    }
                }
                else if (curItemConfig is ItemConfigVo)
                {
                    ItemConfigVo itemConfigVo = curItemConfig as ItemConfigVo;
                    if (itemConfigVo != null)
                    {
                        sp_item_Icon.SetSpriteName(itemConfigVo.icon);
                        List<int> numberList = curInsActTaskVo.insideConfigVo.GetNumberList();
                        lbl_cost_num.Text = "x" + numberList[curInsActTaskVo.taskId - 1];
                    }
                }
            }
        }
    }
}
