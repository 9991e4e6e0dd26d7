/*
 * Shows the full-screen shop-activity list for one ActivityType and keeps it in step with
 * ShopActivityData. SetCurEFunctionType opens the window, records the type and builds the list.
 * FirstOpen subscribes UpdateUI and UpdateUIItem to the data delegates, and both ignore events for
 * any other type. UpdateUI makes one cell per configured reward with a blank task state, then
 * applies each server task to the cell with the same taskId. UpdateUIItem refreshes a single cell
 * and the remaining-limit tip. Update redraws the countdown every frame while time remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopActivityMediator : BaseMediator {
    private CButton btn_close;
    private CLabel lbl_title;
    private CLabel lbl_tip2;
    private CLabel lbl_countDown;
    private CScrollPanel spl_items;
    private CLabel lbl_time;
    private InsideActVo curActVo;

    private ActivityType curActivityType;
    
    /// <summary>
    /// Maps taskId (reward index + 1) to its cell; it is cleared and refilled on every full
    /// UpdateUI.
    /// </summary>
    private Dictionary<int, ComponentShopActivityView> dicShopActivity_View = new Dictionary<int, ComponentShopActivityView>();

    public override void LoadWin() {
        LoadWinPrefab("panel/slg/activity/ins_activity/shop_activity/panel_shop_activity");
    }

    protected override void GetCom() {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_tip2 = panel.GetCom("(Label)lbl_tip2") as CLabel;
        lbl_countDown = panel.GetCom("(Label)lbl_countDown") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
    }

    protected override void Init() {
        GetCom();
        SetFix((int)Confined.FullScreen);
        btn_close.SetClickDelegate(Close);

        lbl_time.Text = Language.GetTextByLanguageId(1031);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 30;
        lbl_time.FontSize = 24;
        lbl_countDown.FontSize = 18;

        lbl_tip2.FontSize = 20;
    }

    protected override void FirstOpen() {
        // Subscribed once, on first open; ShopActivityData.Reset sets these delegates back to
        // null.
        ShopActivityData.Ins.UpdateShopActivityDelegate += UpdateUI;
        ShopActivityData.Ins.UpdateShopActivityItemDelegate += UpdateUIItem;
    }

    /// <summary>
    /// The countdown label changes only while more than zero seconds remain, so at expiry it keeps
    /// its last text.
    /// </summary>
    public override void Update(float deltaTime) {
        if (!isInit) return;
        if (!IsOpen) return;
        
        if (curActVo != null)
        {
            int time = WorldData.Ins.GetDeltaTime(curActVo.messageVo.stopTime);
            if (time > 0)
            {
                lbl_countDown.Text = GameUtil.GetTimeStringWithDay(time);
            }
        }
    }

    public void SetCurEFunctionType(ActivityType type)
    {
        // The type is stored before UpdateUI runs, since UpdateUI ignores any type other than
        // curActivityType.
        Open();
        curActivityType = type;
        UpdateUI(curActivityType);
    }

    private void UpdateUI(ActivityType type)
    {
        if (type == curActivityType)
        {
            curActVo = InsideActivityData.Ins.GetActivityByActType(type);
            if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
            {
                lbl_title.Text = curActVo.messageVo.name;
                // The panel and the map are both cleared so they stay matched while the list is
                // rebuilt.
                spl_items.ClearItem();
                dicShopActivity_View.Clear();
                List<int> rewardList = curActVo.messageVo.curActInsideMessageVo.GetRewardList();
                for (int i = 0; i < rewardList.Count; i++)
                {
                    ComponentShopActivityView item = spl_items.AddItem<ComponentShopActivityView>();
                    // Init(i + 1) gives a blank task for reward i, so each reward shows its price
                    // and cap before server data is applied.
                    TaskMessageVo temp = new TaskMessageVo();
                    temp.Init(i + 1);
                    InsActTaskVo insActTaskVo = new InsActTaskVo(temp.taskId,temp,curActVo.actId);
                    item.UpdateUI(insActTaskVo,type);
                    if (!dicShopActivity_View.ContainsKey(temp.taskId))
                    {
                        dicShopActivity_View.Add(i+1,item);
                    }
                }
                
                // Server tasks replace the blank state only where a cell with that taskId exists;
                // other ids are ignored.
                List<TaskMessageVo> activityTaskList = curActVo.tasks;
                if (activityTaskList != null && activityTaskList.Count > 0)
                {
                    for (int i = 0; i < activityTaskList.Count; i++)
                    {
                        if (dicShopActivity_View.ContainsKey(activityTaskList[i].taskId))
                        {
                            InsActTaskVo insActTaskVo = new InsActTaskVo(activityTaskList[i].taskId,
                                activityTaskList[i], curActVo.actId);
                            dicShopActivity_View[activityTaskList[i].taskId].UpdateUI(insActTaskVo, type);
                        }
                    }
                }
                
                spl_items.Reposition();

                // limit is '|'-separated and its second part is the overall cap. The remaining
                // count is cap - receiveProgress of the first task, shown as 0 when negative.
                // Example: limit "a|10" with progress 4 puts 6 in place of %s2, and progress 12
                // puts 0.
                int max = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
                // With no server tasks yet, progress counts as 0.
                var progress = activityTaskList != null && activityTaskList.Count > 0 ? activityTaskList[0].receiveProgress : 0;
                if (max - progress < 0f)
                {
                    lbl_tip2.Text =
                        InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2",
                            "0");
                }
                else
                {
                    lbl_tip2.Text =
                        InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2",
                            (max - progress).ToString());    
                }
                
                spl_items.Reposition();

                lbl_title.Text = curActVo.messageVo.name;
            }
        }
    }

    /// <summary>
    /// Refreshes only the changed cell, then recomputes the tip from curActVo.tasks[0] with the
    /// same rule as UpdateUI.
    /// </summary>
    private void UpdateUIItem(TaskMessageVo messageVo,ActivityType type) {
        if (type == curActivityType)
        {
            if (messageVo != null && type == curActivityType &&
                dicShopActivity_View.ContainsKey(messageVo.taskId))
            {
                dicShopActivity_View[messageVo.taskId].UpdateUI(messageVo,type);
            }

            if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
            {
                int max = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
                if (max - curActVo.tasks[0].receiveProgress < 0f)
                {
                    lbl_tip2.Text =
                        InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2",
                            "0");
                }
                else
                {
                    lbl_tip2.Text =
                        InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2",
                            (max - curActVo.tasks[0].receiveProgress).ToString());
                }
            }
        }
    }
}
