/*
 * Drives the peach-sworn panel, which shows counts of three items and lets the player claim a task
 * reward with an item or spend gold for more. FirstOpen subscribes to PeachSwornActivityData and
 * ItemData and calls UpdateUI, which looks up the activity by type and caches it in curActVo. The
 * click handlers, the tip text and the countdown all read that cached entry. Each item has a use
 * button and an add button, and the handlers tell them apart by reference.
 */
using System;
using UnityEngine;
using LitJson;
using DG.Tweening;

public class PeachSwornActivityMediator : BaseMediator
{
    private CLabel lbl_title;//标题
    private CLabel lbl_tip;//说明
    private CButton btn_close;

    private CLabel lbl_countDown;//倒计时

    private CLabel lbl_wine_num;//酒数量
    private CButton btn_add_wine;//加酒

    private CLabel lbl_poem_num;//诗数量
    private CButton btn_add_poem;//加诗

    private CLabel lbl_sword_num;//剑数量
    private CButton btn_add_sword;//加剑

    private CGameObject go_effect_pos;

    private CButton btn_wine;
    private CButton btn_poem;
    private CButton btn_sword;

    /// <summary>
    /// Null until UpdateUI finds the activity; after that it is reused by every handler and by
    /// Update instead of being looked up again.
    /// </summary>
    private InsideActVo curActVo;
    private CButton btn_help;

    private CButton btn_reward;

    private CLabel lbl_time;
    private CLabel lbl_wine;
    private CLabel lbl_poem;
    private CLabel lbl_sword;

    CLabel lbl_reward_look;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/ins_activity/peach_sworn_activity/panel_peach_sworn");
    }

    /// <summary>
    /// Lookups are by node name with the component kind as a prefix, so these strings must match
    /// the prefab.
    /// </summary>
    protected override void GetCom()
    {
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;

        lbl_countDown = panel.GetCom("(Label)lbl_countDown") as CLabel;
        
        lbl_wine_num = panel.GetCom("(Label)lbl_wine_num") as CLabel;
        btn_add_wine = panel.GetCom("(Button)btn_add_wine") as CButton;

        lbl_poem_num = panel.GetCom("(Label)lbl_poem_num") as CLabel;
        btn_add_poem = panel.GetCom("(Button)btn_add_poem") as CButton;

        lbl_sword_num = panel.GetCom("(Label)lbl_sword_num") as CLabel;
        btn_add_sword = panel.GetCom("(Button)btn_add_sword") as CButton;

        go_effect_pos = panel.GetCom("(GameObject)go_effect_pos");

        btn_wine = panel.GetCom("(Button)btn_wine") as CButton;
        btn_poem = panel.GetCom("(Button)btn_poem") as CButton;
        btn_sword = panel.GetCom("(Button)btn_sword") as CButton;

        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        btn_reward = panel.GetCom("(Button)btn_reward") as CButton;

        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        lbl_wine = panel.GetCom("(Label)lbl_wine") as CLabel;
        lbl_poem = panel.GetCom("(Label)lbl_poem") as CLabel;
        lbl_sword = panel.GetCom("(Label)lbl_sword") as CLabel;

        lbl_reward_look = panel.GetCom("(Label)lbl_reward_look") as CLabel;
    }

    /// <summary>
    /// GetCom must run first because the handlers below attach to the fields it fills. The use
    /// buttons share BtnClickState and the add buttons share BtnAddItem; each handler compares the
    /// sender with the fields.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(30);
        btn_close.SetClickDelegate(Close);
        btn_wine.SetClickDelegate(BtnClickState);
        btn_poem.SetClickDelegate(BtnClickState);
        btn_sword.SetClickDelegate(BtnClickState);

        btn_add_wine.SetClickDelegate(BtnAddItem);
        btn_add_poem.SetClickDelegate(BtnAddItem);
        btn_add_sword.SetClickDelegate(BtnAddItem);

        btn_help.SetClickDelegate(HelpBtnClick);

        btn_reward.SetClickDelegate(BtnClickReward);

        //---------------国际化-------------
        lbl_time.Text = Language.GetTextByLanguageId(1031);//截至时间：
        lbl_wine.Text = Language.GetTextByLanguageId(1121);//酒
        lbl_poem.Text = Language.GetTextByLanguageId(1122);//诗
        lbl_sword.Text = Language.GetTextByLanguageId(1123);//剑
        lbl_reward_look.Text = Language.GetTextByLanguageId(1009);//奖励预览
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 30;
        lbl_time.FontSize = 24;           
        lbl_countDown.FontSize = 18;      
        lbl_wine_num.FontSize = 24;       
        lbl_poem_num.FontSize = 24;       
        lbl_sword_num.FontSize = 24;      
        lbl_wine.FontSize = 26;           
        lbl_poem.FontSize = 26;           
        lbl_sword.FontSize = 26;           
        lbl_tip.FontSize = 20;
        lbl_reward_look.FontSize = 16;
    }

    /// <summary>
    /// Subscribes on first open. All three item refreshers share updateItemDelegate, and each
    /// ignores ids other than its own. UpdateUI runs last so the panel is filled before any data
    /// event.
    /// </summary>
    protected override void FirstOpen()
    {
        PeachSwornActivityData.Ins.UpdatePeachSwornActivityDelegate += UpdateUI;
        PeachSwornActivityData.Ins.UpdatePeachSwornActivityItemDelegate += UpdateUIItem;
        ItemData.Ins.updateItemDelegate += RefreshWineItemNum;
        ItemData.Ins.updateItemDelegate += RefreshPoemItemNum;
        ItemData.Ins.updateItemDelegate += RefreshSwordItemNum;
        UpdateUI();
    }

    public override void Open()
    {
        base.Open();
    }

    void LoadDelegateTexture(string interim, UnityEngine.Object asset)
    {
    }

    protected override void UnloadBigRes()
    {
    }

    /// <summary>
    /// The label is written only while time remains, so after stopTime it keeps its last value
    /// instead of showing zero.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (!isInit)
        {
            return;
        }
        if (!IsOpen)
        {
            return;
        }
        if (curActVo != null)
        {
            int delta = WorldData.Ins.GetDeltaTime(curActVo.messageVo.stopTime);
            if (delta > 0)
            {
                lbl_countDown.Text = GameUtil.GetTimeStringWithDay(delta);
            }
        }
    }

    //btn事件
    private void BtnClickState(CButton resource)
    {
        // Maps the use button to item id, task id and add button: wine is 1070102 with task 1,
        // poem 1070103 with task 2, sword 1070104 with task 3. An unmatched sender leaves the
        // zeros, and nothing happens.
        int itemId = 0;
        int taskId = 0;
        CButton currBtn = null;
        if (resource == btn_wine)
        {
            itemId = 1070102;
            taskId = 1;
            currBtn = btn_add_wine;
        }
        else if (resource == btn_poem)
        {
            itemId = 1070103;
            taskId = 2;
            currBtn = btn_add_poem;
        }
        else if (resource == btn_sword)
        {
            itemId = 1070104;
            taskId = 3;
            currBtn = btn_add_sword;
        }

        if (itemId!=0&& taskId!=0&& currBtn!=null)
        {
            // Holding at least one of the item claims that task; otherwise BuyAddItem opens the
            // gold prompt for the same item.
            ItemVo itemVo = ItemData.Ins.GetItem(itemId);
            if (itemVo != null && itemVo.messageVo.itemNum > 0)
            {
                ActivityData.Ins.SendReceiveAward(curActVo.actId, taskId);
            }
            else
            {
                BuyAddItem(currBtn);
            }
        }
    }


    //领取特效
    public void ProductEffect(int taskId)
    {
        // Plays only while the panel is open. Task 1 uses the wine widget and turns the effect -90
        // degrees about the up axis. Task 2 lasts 2.5 seconds. Any other id, not only 3, plays the
        // sword effect.
        if (!IsOpen)
        {
            return;
        }

        if (taskId == 1)
        {
            GameObject eff = Singleton<EffectManager>.Ins.PlayUiEffect("taoyuanjieyi_zhujiu", go_effect_pos.tf, btn_wine.GetWidget(), 2f, true);
            if (eff != null)
            {
                Transform transform = eff.GetComponent<Transform>();
               transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
            }
        }
        else if (taskId == 2)
        {
            Singleton<EffectManager>.Ins.PlayUiEffect("taoyuanjieyi_fushi", go_effect_pos.tf, btn_poem.GetWidget(), 2.5f, true);
        }
        else 
        {
            Singleton<EffectManager>.Ins.PlayUiEffect("taoyuanjieyi_wujian", go_effect_pos.tf, btn_sword.GetWidget(), 2f, true);
        }

    }

    /// <summary>
    /// Schedules a one-shot timer that sends the reward claim for the captured activity and task
    /// ids after time has passed.
    /// </summary>
    void Sleep(int actId, int taskId,float time)
    {
        TimerMgr.Ins.AddTimer(delegate(object[] args)
        {
            ActivityData.Ins.SendReceiveAward(actId, taskId);//领取
        }, time, TimerMgr.eTaskType.OneTime);
    }

    /// <summary>
    /// Offers to buy one more of an item for gold. Wine, poem and sword use list index 1, 2 or 3:
    /// that task's progress sets the GetCost1ByBuyNum cost, and the same number picks the prompt
    /// texts and the buy type. Nothing is offered when the activity or its inside config is
    /// missing, or when the sender is not an add button.
    /// </summary>
    private void BtnAddItem(CButton resource)
    {
        string tip1 = Language.GetTextByLanguageId(29);//提示
        string tip2 = Language.GetTextByLanguageId(30);//确定
        int needGold = 0;
        int itemType = 0;
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            if (resource == btn_add_wine)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[1].progress);
                tip1 = Language.GetTextByLanguageId(31,needGold.ToString());
                tip2 = Language.GetTextByLanguageId(34);
                itemType = 1;
            }
            else if (resource == btn_add_poem)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[2].progress);
                tip1 = Language.GetTextByLanguageId(32, needGold.ToString());
                tip2 = Language.GetTextByLanguageId(35);
                itemType = 2;
            }
            else if (resource == btn_add_sword)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[3].progress);
                tip1 = Language.GetTextByLanguageId(33, needGold.ToString());
                tip2 = Language.GetTextByLanguageId(36);
                itemType = 3;
            }
            if (itemType!=0)
            {
                MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
                {
                    PeachSwornActivityData.Ins.SendTYJYBuyReq(curActVo.actId, itemType);
                }, Const.ITEM_GOLD, needGold, tip1, tip2);
            }
        }
    }

    /// <summary>
    /// Reached from BtnClickState when the item count is zero, with the add button standing for the
    /// item. It is priced like BtnAddItem but worded with text ids 37 to 39. The confirmed callback
    /// sends a reward claim that uses itemType as the task id, and those ids 1 to 3 match the ones
    /// BtnClickState claims.
    /// </summary>
    private void BuyAddItem(CButton resource)
    {
        string tip1 = Language.GetTextByLanguageId(29);//提示
        string tip2 = Language.GetTextByLanguageId(30);//确定
        int needGold = 0;
        int itemType = 0;
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            if (resource == btn_add_wine)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[1].progress);
                tip1 = Language.GetTextByLanguageId(37, needGold.ToString());
                tip2 = Language.GetTextByLanguageId(34);
                itemType = 1;
            }
            else if (resource == btn_add_poem)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[2].progress);
                tip1 = Language.GetTextByLanguageId(38, needGold.ToString());
                tip2 = Language.GetTextByLanguageId(35);
                itemType = 2;
            }
            else if (resource == btn_add_sword)
            {
                needGold = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)curActVo.tasks[3].progress);
                tip1 = Language.GetTextByLanguageId(39, needGold.ToString());
                tip2 = Language.GetTextByLanguageId(36);
                itemType = 3;
            }
            if (itemType != 0)
            {
                MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
                {
                    ActivityData.Ins.SendReceiveAward(curActVo.actId, itemType);
                }, Const.ITEM_GOLD, needGold, tip1, tip2);
            }
        }
    }

    /// <summary>
    /// Looks the activity up again, so a replaced entry is picked up. The tip shows the claims
    /// left: the second '|' part of limit minus tasks[0].receiveProgress, floored at zero, goes in
    /// place of %s2. With limit 'x|5|y', a receiveProgress of 3 gives 2 and 7 gives 0.
    /// </summary>
    private void UpdateUI()
    {
        curActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.PeachSworn);
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            lbl_title.Text = curActVo.messageVo.name;

            RefreshWineItemNum(1070102);
            RefreshPoemItemNum(1070103);
            RefreshSwordItemNum(1070104);

            int maxReceiveNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
            if(maxReceiveNum- curActVo.tasks[0].receiveProgress<0)
            {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2","0");
            }
            else
            {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (maxReceiveNum - curActVo.tasks[0].receiveProgress).ToString());
            }
        }      
    }


    /// <summary>
    /// Ignores its arguments and recomputes only the remaining-claims tip from the cached curActVo,
    /// as UpdateUI does, without touching the title or item counts.
    /// </summary>
    private void UpdateUIItem(TaskMessageVo messageVo, ActivityType type)
    {
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            int maxReceiveNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
            if (maxReceiveNum - curActVo.tasks[0].receiveProgress < 0)
            {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
            }
            else
            {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (maxReceiveNum - curActVo.tasks[0].receiveProgress).ToString());
            }
        }
    }

    /// <summary>
    /// All three refreshers share one item delegate, so each checks the id first; an item missing
    /// from ItemData shows x0.
    /// </summary>
    private void RefreshWineItemNum(int itemId)
    {
        if (itemId == 1070102)
        {
            ItemVo vo = ItemData.Ins.GetItem(itemId);
            if (vo != null)
            {
                lbl_wine_num.Text = "x" + vo.messageVo.itemNum;
            }
            else
            {
                lbl_wine_num.Text = "x" + 0;
            }
        }
    }

    /// <summary>
    /// Same pattern, for item 1070103 and the poem label.
    /// </summary>
    private void RefreshPoemItemNum(int itemId)
    {
        if (itemId == 1070103)
        {
            ItemVo vo = ItemData.Ins.GetItem(itemId);
            if (vo != null)
            {
                lbl_poem_num.Text = "x" + vo.messageVo.itemNum;
            }
            else
            {
                lbl_poem_num.Text = "x" + 0;
            }
        }
    }

    /// <summary>
    /// Same pattern, for item 1070104 and the sword label.
    /// </summary>
    private void RefreshSwordItemNum(int itemId)
    {
        if (itemId == 1070104)
        {
            ItemVo vo = ItemData.Ins.GetItem(itemId);
            if (vo != null)
            {
                lbl_sword_num.Text = "x" + vo.messageVo.itemNum;
            }
            else
            {
                lbl_sword_num.Text = "x" + 0;
            }
        }
    }

    #region 帮助
    /// <summary>
    /// Config 202 only gates the popup and supplies its title; the body comes from
    /// HelpManager.peachSworn.
    /// </summary>
    void HelpBtnClick(CButton source)
    {
        HelpConfigVo vo = ConfigManager.Ins.Get<HelpConfigVo>(202);
        if (vo != null)
        {
            string content = Singleton<HelpManager>.Ins.peachSworn;
            MediatorManager.Ins.OpenPopUpMediatorOne(content, null, Language.GetTextByLanguageId(1), vo.title,22);
        }
    }
    #endregion

    private void BtnClickReward(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<PeachSwornRewardMediator>().Open();
    }
}
