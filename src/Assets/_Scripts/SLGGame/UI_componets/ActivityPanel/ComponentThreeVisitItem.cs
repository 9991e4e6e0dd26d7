/*
 * Renders one welfare row of the three-visit panel and handles its ask-welfare button. A row keeps
 * the InsActTaskVo it was last given, whose progress picks the icon, title and button state, and a
 * progress of -1 hides the row. The cost is derived from the activity's otherData and the cost3
 * multipliers by the same rules in UpdateCostNum, for the label, and in GetCostNum, for the
 * charge, so the two methods must change together. Clicking asks for gold through MediatorManager
 * and sends the request from the data class.
 */
using System;
using UnityEngine;

public class ComponentThreeVisitItem : BaseComponentView
{
    public CSprite sp_welfare_icon; //三顾图片
    public CSprite sp_item_icon; //道具图片
    public CLabel lbl_item_num; //道具数量
    public CButton btn_ask_welfare; //请求福利按钮
    public CLabel lbl_ask_welfare; //请求文本
    public CLabel lbl_name; //礼物名字

    /// <summary>
    /// Set only by UpdateUI(InsActTaskVo), while UpdateUI(TaskMessageVo) copies progress into it.
    /// The cost methods dereference it directly, so a row must receive a task before UpdateCostNum
    /// or GetCostNum runs.
    /// </summary>
    private InsActTaskVo curInsActTaskVo;

    protected override void GetCom()
    {
        sp_welfare_icon = panel.GetCom("(Sprite)sp_welfare_icon") as CSprite;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        lbl_item_num = panel.GetCom("(Label)lbl_item_num") as CLabel;
        btn_ask_welfare = panel.GetCom("(Button)btn_ask_welfare") as CButton;
        lbl_ask_welfare = panel.GetCom("(Label)lbl_ask_welfare") as CLabel;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_ask_welfare.SetClickDelegate(BtnClickAskWelfare);
        lbl_ask_welfare.Text = Language.GetTextByLanguageId(502);
    }

    public override void InitFontSettingKorea()
    {
        lbl_item_num.FontSize = 16;
        lbl_ask_welfare.FontSize = 22;
        lbl_name.FontSize = 16;
    }

    void BtnClickAskWelfare(CButton resource)
    {
        if (curInsActTaskVo != null && curInsActTaskVo.messageVo != null && curInsActTaskVo.insideConfigVo != null)
        {
            // Reward is ';'-separated, and asking is allowed while progress is below the entry
            // count minus one; for example, a reward of 4 entries allows progress 0, 1 and 2.
            if ((int)curInsActTaskVo.messageVo.progress < curInsActTaskVo.insideConfigVo.reward.Split(';').Length - 1)
            {
                string str = string.Empty;
                TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(304);
                if (tipsConfigVo != null)
                {
                    // GetCostNum is evaluated twice, once for this tip text and once for the
                    // amount charged, so both match as long as the activity data does not change
                    // between the two calls.
                    str = tipsConfigVo.text.Replace("%s", GetCostNum().ToString());
                }
                else
                {
                    LogUtil.LogError_sys("tips.csv中缺少id为304的项");
                }
                MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                {
                    ThreeVisitGrassHouseActivityData.Ins.SendSgmlQFReq(curInsActTaskVo.activityId, curInsActTaskVo.taskId);
                    Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_02", sp_welfare_icon.tf, sp_welfare_icon.GetWidget(), 2f);
                }, Const.ITEM_GOLD, GetCostNum(), str, Language.GetTextByLanguageId(1116));
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(42));
            }
        }
    }

    public void UpdateUI(InsActTaskVo taskVo)
    {
        if (taskVo != null && taskVo.messageVo != null)
        {
            curInsActTaskVo = taskVo;
            // This overload stores the task but sets only the icon, not the title or the button's
            // enable state. Progress values outside -1..3 leave the icon unchanged.
            if (curInsActTaskVo.messageVo.progress == -1)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);
                Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_01", sp_welfare_icon.tf, sp_welfare_icon.GetWidget(), 2f);
                UpdateCostNum();

                if (taskVo.messageVo.progress == 0)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_01");
                }
                else if (taskVo.messageVo.progress == 1)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_02");
                }
                else if (taskVo.messageVo.progress == 2)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_03");
                }
                else if (taskVo.messageVo.progress == 3)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_04");
                }
            }
        }
    }

    public void UpdateUI(TaskMessageVo messageVo)
    {
        if (messageVo != null)
        {
            // Progress is copied into the stored task first because UpdateCostNum below reads it
            // from there rather than from this message.
            if (curInsActTaskVo != null && curInsActTaskVo.messageVo != null)
            {
                curInsActTaskVo.messageVo.progress = messageVo.progress;
            }
            if (messageVo.progress == -1)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);
                Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_01", sp_welfare_icon.tf, sp_welfare_icon.GetWidget(), 2f);
                UpdateCostNum();

                if (messageVo.progress == 0)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_01");
                    lbl_name.Text = Language.GetTextByLanguageId(43);
                    btn_ask_welfare.SetEnable(true);
                }
                else if (messageVo.progress == 1)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_02");
                    lbl_name.Text = Language.GetTextByLanguageId(44);
                    btn_ask_welfare.SetEnable(true);
                }
                else if (messageVo.progress == 2)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_03");
                    lbl_name.Text = Language.GetTextByLanguageId(45);
                    // Progress 2 disables asking, matching the click handler's limit for a reward
                    // of three ';'-separated entries; progress 3 changes only the icon.
                    btn_ask_welfare.SetEnable(false);
                }
                else if (messageVo.progress == 3)
                {
                    sp_welfare_icon.SetSpriteName("icon_nz_0001_04");
                }
            }
        }
    }

    //实时更新请求福利需要消耗的道具数量
    public void UpdateCostNum()
    {
        // otherData selects the cost rule. Null uses GetCost2ByBuyNum(0) for every progress, an
        // empty string shows 0, and any other value is parsed as the buy count. That base is
        // multiplied by the first cost3 field at progress 0 or the second at progress 1, but only
        // when cost3 has exactly two fields. For example, a base of 10 with cost3 "2;3" shows 20,
        // then 30.
        InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(curInsActTaskVo.activityId);
        if (insideActVo != null)
        {
            if (insideActVo.otherData == null)
            {
                int cost = curInsActTaskVo.insideConfigVo.GetCost2ByBuyNum(0);
                lbl_item_num.Text = cost.ToString();
            }
            else if (insideActVo.otherData == string.Empty)
            {
                lbl_item_num.Text = "0";
            }
            else
            {
                if (curInsActTaskVo != null && curInsActTaskVo.messageVo != null && insideActVo.messageVo.curActInsideMessageVo != null)
                {
                    if (curInsActTaskVo.messageVo.progress != -1)
                    {
                        int cost = curInsActTaskVo.insideConfigVo.GetCost2ByBuyNum(GameUtil.IntParse(insideActVo.otherData));
                        if (insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';').Length == 2)
                        {
                            int cost3Item1Num = GameUtil.IntParse(insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';')[0]);
                            int cost3Item2Num = GameUtil.IntParse(insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';')[1]);
                            if (curInsActTaskVo.messageVo.progress == 0)
                            {
                                cost = cost * cost3Item1Num;
                                lbl_item_num.Text = cost.ToString();
                                sp_item_icon.SetActive(true);
                            }
                            else if (curInsActTaskVo.messageVo.progress == 1)
                            {
                                cost = cost * cost3Item2Num;
                                lbl_item_num.Text = cost.ToString();
                                sp_item_icon.SetActive(true);
                            }
                            else if (curInsActTaskVo.messageVo.progress == 2)
                            {
                                // At progress 2 and 3 the icon is hidden and the label keeps its
                                // previous number; a cost3 without exactly two fields also leaves
                                // the label unchanged.
                                sp_item_icon.SetActive(false);
                            }
                            else if (curInsActTaskVo.messageVo.progress == 3)
                            {
                                sp_item_icon.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public int GetCostNum()
    {
        // Returns the value the label shows for progress 0 and 1. An unknown activity, progress
        // -1, 2 or 3, or a cost3 without exactly two fields all fall through to 0, while a null
        // otherData returns the base cost whatever the progress.
        InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(curInsActTaskVo.activityId);
        if (insideActVo != null)
        {
            if (insideActVo.otherData == null)
            {
                int cost = curInsActTaskVo.insideConfigVo.GetCost2ByBuyNum(0);
                return cost;
            }
            else if (insideActVo.otherData == string.Empty)
            {
                return 0;
            }
            else
            {
                if (curInsActTaskVo != null && curInsActTaskVo.messageVo != null && insideActVo.messageVo.curActInsideMessageVo != null)
                {
                    if (curInsActTaskVo.messageVo.progress != -1)
                    {
                        int cost = curInsActTaskVo.insideConfigVo.GetCost2ByBuyNum(GameUtil.IntParse(insideActVo.otherData));
                        if (insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';').Length == 2)
                        {
                            int cost3Item1Num = GameUtil.IntParse(insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';')[0]);
                            int cost3Item2Num = GameUtil.IntParse(insideActVo.messageVo.curActInsideMessageVo.cost3.Split(';')[1]);
                            if (curInsActTaskVo.messageVo.progress == 0)
                            {
                                cost = cost * cost3Item1Num;
                                return cost;
                            }
                            else if (curInsActTaskVo.messageVo.progress == 1)
                            {
                                cost = cost * cost3Item2Num;
                                return cost;
                            }
                        }
                    }
                }
            }
        }
        return 0;
    }
}
