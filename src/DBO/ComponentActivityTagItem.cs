/*
 * Draws one tab in the activity list: the first four characters of the activity name, a selected
 * icon, and a red point whose rule depends on the activity's uiType. Clicking a tab other than the
 * one ActivityMediator currently shows asks the mediator to switch to it. When the tab belongs to
 * the LiveTime activity, the click also requests that activity's tasks. UpdateUI sets
 * curActivityId, which the click handler relies on.
 */
using System.Collections.Generic;

public class ComponentActivityTagItem : BaseComponentView
{
    public CButton btn_tag;
    public CSprite sp_select_icon;
    //选中图标
    public CLabel lbl_name;

    public CSprite sp_tag_redPoint;
    //红点

    public int curActivityId;

    public ComponentActivityTagItem()
    {

    }

    #region override function
    protected override void GetCom()
    {
        this.btn_tag = this.panel.GetCom("(Button)btn_tag") as CButton;
        this.sp_select_icon = this.panel.GetCom("(Sprite)sp_select_icon") as CSprite;
        this.lbl_name = this.panel.GetCom("(Label)lbl_name") as CLabel;
        this.sp_tag_redPoint = this.panel.GetCom("(Sprite)sp_tag_redPoint") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Every tab starts unselected; showing the selected icon is left to RefreshSelectIconShow
        // callers.
        RefreshSelectIconShow(false);
        this.btn_tag.SetClickDelegate(BtnClickTag);
    }

    public override void InitFontSettingKorea()
    {
        this.lbl_name.FontSize = 20;
    }
    #endregion

    #region UI Function
    private void BtnClickTag(CButton resource)
    {
        int lastCurActivityId = MediatorManager.Ins.GetBaseMediator<ActivityMediator>().CurActivityID;
        // Clicking the tab that is already current does nothing, so no redraw or task request is
        // repeated.
        if (curActivityId != lastCurActivityId)
        {
            MediatorManager.Ins.GetBaseMediator<ActivityMediator>().RefreshCurActivityTypeUI(curActivityId);

            DBOActVo dbo = DBOActivityData.Ins.GetActivityByActType(ActivityType.LiveTime);
            if (dbo != null && dbo.actId == curActivityId)
            {
                ActivityData.Ins.SendGetActivityTasksReq(curActivityId);
            }
        }
    }

    public void UpdateUI(DBOActVo actVo)
    {
        if (actVo != null && actVo.messageVo != null)
        {
            this.curActivityId = actVo.actId;
            // Longer names are cut to four characters; for example a six-character name shows only
            // its first four.
            if (actVo.messageVo.name.Length > 4)
            {
                lbl_name.Text = actVo.messageVo.name.Substring(0, 4);
            }
            else
            {
                lbl_name.Text = actVo.messageVo.name;
            }

            // uiType 1 and 6 share the accumulate rule, 3 uses the repeat rule, and 4 uses the
            // keep rule. Types 2, 5 and any other value always hide the red point.
            if (actVo.messageVo.uiType == 1)
            {
                RefreshAccumulateRedPointShow(actVo);
            }
            else if (actVo.messageVo.uiType == 2)
            {
                UpdateRedPointShow(false);
            }
            else if (actVo.messageVo.uiType == 4)
            {
                RefreshKeepTopUpRedPointShow(actVo);
            }
            else if (actVo.messageVo.uiType == 3)
            {
                RefreshRepeatTopUpRedPointShow(actVo);
            }
            else if (actVo.messageVo.uiType == 5)
            {
                UpdateRedPointShow(false);
            }
            else if(actVo.messageVo.uiType == 6)
            {
                RefreshAccumulateRedPointShow(actVo);
            }
            else
            {
                UpdateRedPointShow(false);
            }
        }
    }

    public void RefreshKeepTopUpRedPointShow(DBOActVo actVo)
    {
        if (actVo != null)
        {
            // Reads the task view objects from ActivityMediator, and leaves the red point
            // unchanged if the mediator has no list for this activity.
            List<ActTaskVo> taskVoList = MediatorManager.Ins.GetBaseMediator<ActivityMediator>().GetActivityTaskList(actVo.actId);
            if (taskVoList != null)
            {
                bool isShow = false;
                int length = actVo.tasks.Count;
                for (int i = 0; i < length; i++)
                {
                    // Red when some task has progress 1 and has not been received (receiveProgress
                    // other than 1).
                    if (taskVoList[i].messageVo != null && taskVoList[i].messageVo.receiveProgress != 1 && taskVoList[i].messageVo.progress == 1)
                    {
                        isShow = true;
                        break;
                    }
                }
                UpdateRedPointShow(isShow);
            }
        }
    }

    public void RefreshRepeatTopUpRedPointShow(DBOActVo actVo)
    {
        int num = 0;
        if (actVo.tasks != null && actVo.tasks.Count > 0)
        {
            // Only the first task counts: the red point shows while progress exceeds
            // receiveProgress, for example 3 - 1 = 2 shows it and 2 - 2 = 0 hides it.
            num = (int)actVo.tasks[0].progress - (int)actVo.tasks[0].receiveProgress;
        }

        UpdateRedPointShow(num > 0);
    }

    public void RefreshAccumulateRedPointShow(DBOActVo actVo)
    {
        bool isShow = false;
        // Unlike the keep rule, this one reads the activity's own task messages directly, so
        // actVo.tasks must already be assigned.
        List<TaskMessageVo> taskMessageVoList = actVo.tasks;
        for(int i = 0; i < taskMessageVoList.Count; i++)
        {
            if (taskMessageVoList[i].receiveProgress != 1 && taskMessageVoList[i].progress == 1)
            {
                isShow = true;
                break;
            }
        }
        UpdateRedPointShow(isShow);
    }

    public void UpdateRedPointShow(bool isShow)
    {
        sp_tag_redPoint.SetActive(isShow);
    }

    public void RefreshSelectIconShow(bool isShow)
    {
        sp_select_icon.SetActive(isShow);
    }

    #endregion
}
