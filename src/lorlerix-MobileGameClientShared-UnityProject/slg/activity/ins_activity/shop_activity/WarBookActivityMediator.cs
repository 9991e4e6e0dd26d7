/*
 * Drives the shop-style activity panel. It builds one list cell per reward of the activity chosen
 * by type, lays the player's task data over those cells, shows a remaining-count tip and ticks a
 * countdown to the activity's stop time. SetCurEFunctionType is the entry point: it opens the
 * panel and records the type. The data-side delegates subscribed in FirstOpen then refresh either
 * the whole list or a single cell, and they ignore events for any other activity type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarBookActivityMediator : BaseMediator {
    //INIT
    private CButton btn_close;
    private CLabel lbl_title;
    private CLabel lbl_tip2;
    private CLabel lbl_countDown;
    private CScrollPanel spl_items;
    private CLabel lbl_time;

    /// <summary>
    /// 当前活动实例
    /// </summary>
    private InsideActVo curActVo;
    private ActivityType curActivityType;
    /// <summary>
    /// List cells keyed by their 1-based position in the reward list; a task message whose taskId
    /// matches a key updates that cell.
    /// </summary>
    Dictionary<int, ComponentShopActivityView> dicShopActivity_View = new Dictionary<int, ComponentShopActivityView>();

    public WarBookActivityMediator() {
    }

    public override void LoadWin() {
        LoadWinPrefab("panel/slg/activity/ins_activity/shop_activity/panel_shop_activity");
    }

    protected override void GetCom() {
        btn_close = this.panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = this.panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_tip2 = this.panel.GetCom("(Label)lbl_tip2") as CLabel;
        lbl_countDown = this.panel.GetCom("(Label)lbl_countDown") as CLabel;
        spl_items = this.panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        lbl_time = this.panel.GetCom("(Label)lbl_time") as CLabel;
    }

    protected override void Init() {
        this.GetCom();

        this.SetFix(27);

        this.btn_close.SetClickDelegate(this.Close);
        this.lbl_time.Text = Language.GetTextByLanguageId(1031);
    }

    public override void InitFontSettingKorea() {
        this.lbl_title.FontSize = 30;
        this.lbl_time.FontSize = 24;
        this.lbl_countDown.FontSize = 18;
        this.lbl_tip2.FontSize = 20;
    }

    protected override void FirstOpen() {
        WarBookActivityData.Ins.UpdateShopActivityDelegate += UpdateUI;
        WarBookActivityData.Ins.UpdateShopActivityItemDelegate += UpdateUIItem;
    }

    public override void Update(float deltaTime) {
        if (!this.isInit) {
            return;
        }
        if (!this.IsOpen) {
            return;
        }

        if (curActVo != null) {
            // Remaining time until the stop time; once it is no longer positive the label is not
            // written again and keeps its last text.
            int ms = WorldData.Ins.GetDeltaTime(curActVo.messageVo.stopTime);

            if (ms > 0) {
                this.lbl_countDown.Text = GameUtil.GetTimeStringWithDay(ms);
            }
        }
    }

    public void SetCurEFunctionType(ActivityType type) {
        // The panel is opened before the type is stored, and UpdateUI only acts when its argument
        // equals curActivityType.
        this.Open();
        this.curActivityType = type;
        this.UpdateUI(curActivityType);
    }

    private void UpdateUI(ActivityType type) {
        if (type != this.curActivityType) {
            return;
        }

        curActVo = InsideActivityData.Ins.GetActivityByActType(type);
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
            lbl_title.Text = curActVo.messageVo.name;
            // The scroll list and the key map are both emptied before rebuilding, so cells from an
            // earlier activity or update do not remain.
            spl_items.ClearItem();
            dicShopActivity_View.Clear();

            List<int> rewardItemIDs = curActVo.messageVo.curActInsideMessageVo.GetRewardList();
            for (int i = 0; i < rewardItemIDs.Count; i++) {
                ComponentShopActivityView cell = spl_items.AddItem<ComponentShopActivityView>();
                TaskMessageVo vo = new TaskMessageVo();
                // Each cell first gets a placeholder task built from its 1-based position, so a
                // reward with no task data yet still displays.
                vo.Init(i + 1);

                InsActTaskVo curTask = new InsActTaskVo(vo.taskId, vo, curActVo.actId);
                cell.UpdateUI(curTask,type);
                if (!dicShopActivity_View.ContainsKey(vo.taskId)) {
                    dicShopActivity_View.Add(i + 1, cell);
                }
            }
            List<TaskMessageVo> taskMessageVoList = curActVo.tasks;
            if (taskMessageVoList != null && taskMessageVoList.Count > 0) {
                for (int i = 0; i < taskMessageVoList.Count; i++) {
                    if (dicShopActivity_View.ContainsKey(taskMessageVoList[i].taskId)) {
                        InsActTaskVo curTask = new InsActTaskVo(taskMessageVoList[i].taskId, taskMessageVoList[i], curActVo.actId);
                        dicShopActivity_View[taskMessageVoList[i].taskId].UpdateUI(curTask,type);
                    }
                }
            }

            spl_items.Reposition(true);

            // Remaining count is the '|'-separated field at index 1 of limit minus the first
            // task's receiveProgress, floored at zero and substituted for %s2 in the description.
            // For example, field 5 with progress 3 shows 2, and progress 7 shows 0.
            int limit = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
            var progress = (taskMessageVoList != null && taskMessageVoList.Count > 0) ? taskMessageVoList[0].receiveProgress : 0;
            if (limit - progress < 0) {
                lbl_tip2.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
            } else {
                lbl_tip2.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (limit - progress).ToString());
            }
            spl_items.Reposition(true);
            lbl_title.Text = curActVo.messageVo.name;
        }
    }

    /// <summary>
    /// Refreshes one cell from a single task message, then recomputes the remaining-count tip as
    /// UpdateUI does, reading progress from the first entry of the activity's task list.
    /// </summary>
    private void UpdateUIItem(TaskMessageVo messageVo, ActivityType type) {
        if (type != this.curActivityType) {
            return;
        }
        if (messageVo != null && type == curActivityType) {
            if (dicShopActivity_View.ContainsKey(messageVo.taskId)) {
                dicShopActivity_View[messageVo.taskId].UpdateUI(messageVo,type);
            }
        }

        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
            int limit = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
            if (limit - curActVo.tasks[0].receiveProgress < 0) {
                lbl_tip2.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
            } else {
                lbl_tip2.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (limit - curActVo.tasks[0].receiveProgress).ToString());
            }
        }
    }
}
