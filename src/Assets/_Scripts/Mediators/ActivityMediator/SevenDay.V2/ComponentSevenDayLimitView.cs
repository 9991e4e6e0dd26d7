/*
 * Shows one limited-purchase task of the seven-day activity and drives its buy button.
 * UpdateUI(taskVo, index) stores the task in curActTaskVo, fills the cost icon and amount from the
 * task's otherData, and shows the reward at the given index. It then hands over to
 * UpdateUI(messageVo), which is public and can also be called alone with a newer message to reset
 * the remaining-count label and the button state. A click reads the same curActTaskVo, checks that
 * the player can pay the cost, and opens a confirmation popup whose confirm sends the claim
 * request. Until a task has been stored, clicks do nothing and UpdateUI(messageVo) changes
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ComponentSevenDayLimitView : BaseComponentView {

    public CButton btn_task_state;
    public CLabel lbl_btn_name;
    public CLabel lbl_name;
    public CLabel lbl_num;
    public CSprite sp_icon;
    public CLabel lbl_progress;

    public CGameObject go_item_pos;

    /// <summary>
    /// Task shown by this row. Only UpdateUI(taskVo, index) sets it, and the click handler and
    /// UpdateUI(messageVo) both do nothing while it is null.
    /// </summary>
    InsActTaskVo curActTaskVo = null;

    /// <summary>
    /// Binds the public fields to the panel's children by type-prefixed child names. Each as-cast
    /// yields null if the child found is of another type.
    /// </summary>
    protected override void GetCom()
    {
        btn_task_state = panel.GetCom(@"(Button)btn_task_state") as CButton;
        lbl_btn_name = panel.GetCom(@"(Label)lbl_btn_name") as CLabel;
        lbl_name = panel.GetCom(@"(Label)lbl_name") as CLabel;
        lbl_num = panel.GetCom(@"(Label)lbl_num") as CLabel;
        sp_icon = panel.GetCom(@"(Sprite)sp_icon") as CSprite;
        lbl_progress = panel.GetCom(@"(Label)lbl_progress") as CLabel;
        go_item_pos = panel.GetCom(@"(GameObject)go_item_pos");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_task_state.SetClickDelegate(BtnClickTaskState);
    }

    /// <summary>
    /// Fixed font sizes for the four text labels in the Korean setting.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_btn_name.FontSize = 24;
        lbl_name.FontSize = 18;
        lbl_num.FontSize = 16;
        lbl_progress.FontSize = 16;
    }

    void BtnClickTaskState(CButton resource)
    {
        if (curActTaskVo != null)
        {
            if (curActTaskVo.messageVo != null)
            {
                if (curActTaskVo.messageVo.receiveProgress == 1)//如果领完了购买次数到达上限
                {
                    LogUtil.Log_soltenor(@"购买次数到达上限");
                }
                else if (curActTaskVo.messageVo != null && curActTaskVo.messageVo.otherData != null)
                {
                    // otherData must read "id;count". A string with any other number of parts, or
                    // an id with no item config, leaves the click without effect.
                    string[] otherDataStrArr = curActTaskVo.messageVo.otherData.Split(';');
                    if (otherDataStrArr != null && otherDataStrArr.Length == 2)
                    {
                        ItemConfigVo vo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(otherDataStrArr[0]));
                        if (vo != null)
                        {
                            // The cost amount stays a raw string: it is parsed for each comparison
                            // and shown unchanged in the prompt.
                            string num = otherDataStrArr[1];
                            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                            // If no current role is found, no check runs and no popup opens.
                            if (roleMessageVo != null)//货币不足判断
                            {
                                // Each known currency id is compared against its matching field on
                                // the role. When the cost is larger, a tip with that currency's
                                // text opens and the click ends; an equal amount passes.
                                if (vo.id == 1000001)//金币
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.gold)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(54));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000002)//铜钱
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.coin)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(55));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000006)//经验
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.exp)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(56));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000008)//VIP经验
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.vipExp)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(57));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000003)//粮草
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.food)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(58));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000004)//玉石
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.marble)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(59));
                                        return;
                                    }
                                }
                                else if (vo.id == 1000005)//精铁
                                {
                                    if (GameUtil.IntParse(num) > roleMessageVo.ironOre)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(60));
                                        return;
                                    }
                                }
                                else
                                {
                                    // Any other id is checked against the inventory count. If the
                                    // player has no entry for the item, no check is made and the
                                    // flow goes on to the prompt.
                                    ItemVo itemVo = ItemData.Ins.GetItem(GameUtil.IntParse(otherDataStrArr[0]));
                                    if (itemVo != null && itemVo.messageVo != null)
                                    {
                                        if (GameUtil.IntParse(num) > itemVo.messageVo.itemNum)
                                        {
                                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(61, itemVo.configVo.name));
                                            return;
                                        }
                                    }
                                }

                                string getRewardTip = @"";
                                // The task index is read as 1-based, so a task at index 3 reads
                                // rewardList[2]. If the reward list is too short, the prompt names
                                // no reward and getRewardTip stays empty.
                                int itemIndex = SevenDayActivityData.Ins.GetTaskIndexByTaskID(curActTaskVo.taskId) - 1;
                                List<int> rewardList = curActTaskVo.insideConfigVo.GetRewardList();
                                if (rewardList.Count > itemIndex)
                                {
                                    ItemConfigVo rewardVo = ConfigManager.Ins.Get<ItemConfigVo>(rewardList[itemIndex]);
                                    if (rewardVo != null)
                                    {
                                        getRewardTip = rewardVo.name;
                                    }
                                }

                                // The prompt alternates white fixed texts with yellow values: text
                                // 62, then "name*count" of the cost, then text 30, then the reward
                                // name, then a closing question mark.
                                string tip = Const.GetColorString(Language.GetTextByLanguageId(62), Const.whiteTextColor) + Const.GetColorString(vo.name + "*" + num, Const.yellowTextColor) + Const.GetColorString(Language.GetTextByLanguageId(30), Const.whiteTextColor) + Const.GetColorString(getRewardTip, Const.yellowTextColor) + Const.GetColorString("?", Const.whiteTextColor);
                                // The confirm callback reads curActTaskVo when it runs, not when
                                // the popup opens. If the row is refilled with another task in the
                                // meantime, that task's activity and task ids are sent.
                                MediatorManager.Ins.OpenPopUpMediatorTwo(tip, () =>
                                {
                                    ActivityData.Ins.SendReceiveAward(curActTaskVo.activityId, curActTaskVo.taskId);
                                }, Language.GetTextByLanguageId(63));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// index selects the reward from the config's parallel lists. Nothing changes, not even
    /// curActTaskVo, unless both the message and the inside config are present.
    /// </summary>
    public void UpdateUI(InsActTaskVo taskVo,int index)
    {
        if (taskVo.messageVo != null && taskVo.insideConfigVo != null)
        {
            curActTaskVo = taskVo;
            //按钮
            if (taskVo.messageVo.receiveProgress == 1)
            {
                btn_task_state.SetEnable(false);
            }
            else
            {
                btn_task_state.SetEnable(true);
            }
            //其他参数
            if (taskVo.messageVo != null && taskVo.messageVo.otherData != null)
            {
                string[] otherDataStrArr = taskVo.messageVo.otherData.Split(';');
                if (otherDataStrArr != null && otherDataStrArr.Length == 2)
                {
                    // The cost icon and amount are updated only when otherData has exactly two
                    // parts and its id has an item config; otherwise the previous values stay.
                    ItemConfigVo itemVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(otherDataStrArr[0]));
                    if (itemVo != null)
                    {
                        lbl_num.Text = otherDataStrArr[1];
                        sp_icon.SetSpriteName(itemVo.icon);
                    }
                }
            }
            //进度
            lbl_progress.Text = Language.GetTextByLanguageId(23) + @"：" + taskVo.messageVo.achieve + "/" + taskVo.messageVo.progress;
            //奖励
            go_item_pos.ClearItem();
            // The three lists are read as parallel columns: the reward id, its amount and its
            // discount at position index.
            List<int> rewardList = taskVo.insideConfigVo.GetRewardList();
            List<int> numList = taskVo.insideConfigVo.GetNumberList();
            List<int> discountList = taskVo.insideConfigVo.GetExtraProList();
            // All three lists must have the same length and reach index. Otherwise no reward is
            // drawn after the clear above, and lbl_name keeps its old text.
            if (rewardList.Count == numList.Count && discountList.Count == numList.Count && rewardList.Count > index)
            {
                ComponentItemView item = go_item_pos.AddItem<ComponentItemView>();
                item.ShowItem(rewardList[index], numList[index], 1, string.Empty, 0);
                // The reward icon is drawn at three quarters size with its discount badge turned
                // on.
                item.panel.go.transform.localScale = Vector3.one * 0.75f;
                item.sp_discount.SetActive(true);
                // The discount label is the discount value converted by NumToChinese, followed by
                // text 1157.
                item.lbl_discount.Text = Language.NumToChinese(discountList[index]) + Language.GetTextByLanguageId(1157);
                // The name field differs by config class: gemname for gems and name for the
                // others. A config of any other class leaves lbl_name unchanged.
                BaseConfigVo vo = IdSectionUtil.Ins.GetConfigVo(rewardList[index]);
                if (vo is ItemConfigVo)
                {
                    ItemConfigVo iconfigVo = (ItemConfigVo)vo;
                    if (iconfigVo != null)
                    {
                        lbl_name.Text = iconfigVo.name;
                    }
                }
                else if (vo is GemConfigVo)
                {
                    GemConfigVo gConfigVo = (GemConfigVo)vo;
                    if (gConfigVo != null)
                    {
                        lbl_name.Text = gConfigVo.gemname;
                    }
                }
                else if (vo is EquipConfigVo)
                {
                    EquipConfigVo eConfigVo = (EquipConfigVo)vo;
                    if (eConfigVo != null)
                    {
                        lbl_name.Text = eConfigVo.name;
                    }
                }
                else if (vo is LeaderConfigVo)
                {
                    LeaderConfigVo lConfigVo = (LeaderConfigVo)vo;
                    if (lConfigVo != null)
                    {
                        lbl_name.Text = lConfigVo.name;
                    }
                }
                else if (vo is FlagConfigVo)
                {
                    FlagConfigVo fConfigVo = (FlagConfigVo)vo;
                    if (fConfigVo != null)
                    {
                        lbl_name.Text = fConfigVo.name;
                    }
                }
            }

            // This always overwrites the "text 23: achieve/progress" label set above, because
            // curActTaskVo and its message were just set.
            UpdateUI(taskVo.messageVo);
        }
    }

    /// <summary>
    /// The button state and the achieved count come from messageVo, while the required count comes
    /// from the stored task's own message.
    /// </summary>
    public void UpdateUI(TaskMessageVo messageVo)
    {
        if (curActTaskVo != null && curActTaskVo.messageVo != null)
        {
            //按钮
            if (messageVo.receiveProgress == 1)
            {
                btn_task_state.SetEnable(false);
            }
            else
            {
                btn_task_state.SetEnable(true);
            }
            //进度
            int needBuyCount = (int)curActTaskVo.messageVo.progress;
            int lastCount = messageVo.achieve;
            if(lastCount < needBuyCount)
            {
                lbl_progress.Text = (needBuyCount - lastCount) + "/" + needBuyCount;
            }
            else
            {
                lbl_progress.Text = Const.GetColorString("0", "dd3030") + "/" + needBuyCount;
            }

            //到期的天数添加限制按钮点击判断
            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
            {
                // A curSevenDayDay of 0 turns this lock off. Otherwise, when curDay in the
                // activity message is past curSevenDayDay, for example curDay 4 against 3, the
                // button is disabled whatever receiveProgress says.
                if (SevenDayActivityData.Ins.curSevenDayDay != 0 && SevenDayActivityData.Ins.curSevenDayMessageVo.curDay > SevenDayActivityData.Ins.curSevenDayDay)
                {
                    btn_task_state.SetEnable(false);
                }
            }
        }
    }
}
