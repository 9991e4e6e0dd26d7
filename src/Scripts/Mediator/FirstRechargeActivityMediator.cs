/*
 * Drives the first-charge reward window: it builds a tag per reward config of the
 * FirstChargeReward activity, selects a tag and a section, and shows the selected tag's reward
 * items, its state button and the section's description sprite. Tag selection comes from the list
 * build, from ComponentFirstRechargeView clicks, or from server task updates received through
 * FirstRechargeActivityData's delegates, which FirstOpen subscribes. curTag and curSection decide
 * how much RefreshCurActivityTypeUI redraws. The state button either claims the current task or
 * opens the recharge window.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstRechargeActivityMediator : BaseMediator
{
    private CButton btn_close;
    private CButton btn_state;
    private CLabel lbl_state;
    private CScrollPanel spl_tags;
    private CScrollPanel spl_items;
    private CSprite sp_title_icon;
    private CSprite sp_title_tip;

    /// <summary>
    /// Tag ids are task ids, and RefreshActivityPanelUI also uses them as 1-based positions in
    /// rewardConfigs.
    /// </summary>
    private int curTag;
    public int CurTag
    {
        get { return curTag; }
        set { curTag = value; }
    }

    /// <summary>
    /// The section comes from the first ';' field of the activity's otherData and is a 1-based
    /// index into its description ids.
    /// </summary>
    private int curSection;
    public int CurSection
    {
        get { return curSection; }
        set { curSection = value; }
    }

    private Dictionary<int, ComponentFirstRechargeView> dicActivityTagItem = new Dictionary<int, ComponentFirstRechargeView>();

    public FirstRechargeActivityMediator()
    { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/first_recharge_activity/panel_first_recharge");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_state = panel.GetCom("(Button)btn_state") as CButton;
        lbl_state = panel.GetCom("(Label)lbl_state") as CLabel;
        spl_tags = panel.GetCom("(ScrollPanel)spl_tags") as CScrollPanel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        sp_title_icon = panel.GetCom("(Sprite)sp_title_icon") as CSprite;
        sp_title_tip = panel.GetCom("(Sprite)sp_title_tip") as CSprite;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(28);

        btn_close.SetClickDelegate(Close);
        btn_state.SetClickDelegate(BtnClickState);

        RefreshActivityTagsListUI();
    }

    public override void InitFontSettingKorea()
    {
        lbl_state.FontSize = 34;
    }

    protected override void FirstOpen()
    {
        // These handlers push task updates and otherData changes into the window; Reset on the
        // data side clears both delegates, which drops them.
        FirstRechargeActivityData.Ins.UpdateFirstRechargeDelegate += UpdateFirstRechargeTask;
        FirstRechargeActivityData.Ins.UpdateActivityOtherDataDelegate += UpdateActivityOtherData;
    }

    public override void Open()
    {
        base.Open();
    }

    void LoadDelegateTexture(string interim, Object asset)
    {
    }

    protected override void UnloadBigRes()
    {

    }

    void BtnClickState(CButton resource)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
        if (_activityVo != null)
        {
            // A task already received does nothing and a task with progress is claimed. Any other
            // case falls through to opening the recharge window, including no task matching curTag
            // or a task with progress 0 or below.
            for (int i = 0; i < _activityVo.tasks.Count; i++)
            {
                if (_activityVo.tasks[i].taskId == curTag)
                {   
                    if (0 < _activityVo.tasks[i].receiveProgress)
                    {
                        return;
                    }
                    if (0 < _activityVo.tasks[i].progress)
                    {
                        ActivityData.Ins.SendReceiveAward(_activityVo.actId, curTag);
                        return;
                    }
                }
            }
            MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
        }
    }

    /// <summary>
    /// 刷新活动类型——Tag的UI
    /// </summary>
    public void RefreshActivityTagsListUI()
    {
        // The rebuild is skipped until the window is initialised; Init calls this method after
        // GetCom.
        if (!isInit)
        {return;}

        MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshFirstPayRedPointShow();

        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
        if (_activityVo != null && _activityVo.messageVo!=null)
        { 
            List<RewardConfigMessageVo> list = _activityVo.messageVo.rewardConfigs;
            if (list != null && list.Count > 0)
            {
                dicActivityTagItem.Clear();
                spl_tags.ClearItem();

                // The first pass makes a tag for each reward config with an empty TaskMessageVo,
                // so every tag has a label even without a server task. TaskIds must be distinct,
                // since Dictionary.Add throws on a repeated key.
                for (int j = 0; j < _activityVo.messageVo.rewardConfigs.Count; j++)
                {
                    ComponentFirstRechargeView tagItem = spl_tags.AddItem<ComponentFirstRechargeView>();
                    dicActivityTagItem.Add(_activityVo.messageVo.rewardConfigs[j].taskId, tagItem);
                    int id = list[j].taskId;
                    TaskMessageVo messageVo = new TaskMessageVo();
                    ActTaskVo taskVo = new ActTaskVo(id, messageVo, _activityVo.actId);
                    tagItem.UpdateUI(taskVo);
                }

                // The second pass rebinds the tags that have a server task so they carry its real
                // data.
                for (int i = 0; i < _activityVo.tasks.Count; i++)
                {
                    if (dicActivityTagItem.ContainsKey(_activityVo.tasks[i].taskId))
                    {
                        ActTaskVo taskVo = new ActTaskVo(_activityVo.tasks[i].taskId, _activityVo.tasks[i], _activityVo.actId);
                        dicActivityTagItem[_activityVo.tasks[i].taskId].UpdateUI(taskVo);
                    }
                }

                // The first task with progress above 0 and receiveProgress 0 or below is selected;
                // if there is none, tag 1 is used. For example, task 1 (received) and task 2
                // (progress 1, not received) select tag 2.
                int curActiveTagIndex = 1;
                for (int i = 0; i < _activityVo.tasks.Count; i++)
                {
                    if (dicActivityTagItem.ContainsKey(_activityVo.tasks[i].taskId))
                    {
                        if (_activityVo.tasks[i].receiveProgress <= 0 && 0 < _activityVo.tasks[i].progress)
                        {
                            curActiveTagIndex = _activityVo.tasks[i].taskId;
                            break;
                        }
                    }
                }

                // The selection changes only if the section or the tag differs from the current
                // one.
                RefreshCurActivityTypeUI(curActiveTagIndex, GameUtil.IntParse(_activityVo.otherData.Split(';')[0]));
                spl_tags.Reposition(true);
            }
        }
    }

    /// <summary>
    /// 刷新选中活动类型当前选中
    /// </summary>
    /// <param name="tag"></param>
    public void RefreshCurActivityTypeUI(int tag,int section)
    {
        // A section change redraws everything, including the description. Within the same section
        // only a tag change redraws the tag icon, rewards and button state, and choosing the
        // current tag again does nothing.
        if (curSection != section)
        {
            RefreshActivityTagUI(tag);
            RefreshActivityPanelUI(tag);
            RefreshBtnState(tag);
            RefreshDesUI(section);
            // curTag is written last because RefreshActivityTagUI still needs the previous tag to
            // clear its icon.
            curSection = section;
            curTag = tag;
        }
        else
        {
            if (tag != curTag)
            {
                RefreshActivityTagUI(tag);
                RefreshActivityPanelUI(tag);
                RefreshBtnState(tag);
                curTag = tag;
            }
        }
    }

    /// <summary>
    /// 刷新活动类型——Tag的UI
    /// </summary>
    /// <param name="tag"></param>
    private void RefreshActivityTagUI(int tag)
    {
        // When there is a previous tag, its icon is hidden first; in both branches the new tag's
        // icon is shown if the tag is in the dictionary.
        if (curTag != 0)
        {
            if (dicActivityTagItem.ContainsKey(curTag))
            {
                dicActivityTagItem[curTag].RefreshSelectIconShow(false);
            }

            if (dicActivityTagItem.ContainsKey(tag))
            {
                dicActivityTagItem[tag].RefreshSelectIconShow(true);
            }
        }
        else
        {
            if (dicActivityTagItem.ContainsKey(tag))
            {
                dicActivityTagItem[tag].RefreshSelectIconShow(true);
            }
        }
    }

    /// <summary>
    /// 刷新活动详细里面信息
    /// </summary>
    /// <param name="tag"></param>
    private void RefreshActivityPanelUI(int tag)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
        if (_activityVo != null && _activityVo.messageVo != null)
        {
            List<RewardConfigMessageVo> list = _activityVo.messageVo.rewardConfigs;
            // The tag is used as a 1-based position: tag 2 reads rewardConfigs[1], and the list
            // must hold at least tag entries.
            if (_activityVo != null && _activityVo.messageVo != null && list!=null && list.Count>0 && list.Count>(tag-1))
            {
                RewardConfigMessageVo messageVo = _activityVo.messageVo.rewardConfigs[tag - 1];
                if (messageVo != null)
                {
                    spl_items.ClearItem();

                    // ids and nums are read in pairs, so each reward item shows the count at the
                    // same index.
                    for (int j = 0; j < messageVo.ids.Length; j++)
                    {
                        ComponentItemView itemComView = spl_items.AddItem<ComponentItemView>();
                        itemComView.ShowItem(messageVo.ids[j], messageVo.nums[j], 1f);
                    }

                    spl_items.Reposition(true);
                }
            }
        }
    }

    /// <summary>
    /// 刷新描述信息
    /// </summary>
    /// <param name="section"></param>
    private void RefreshDesUI(int section)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
        if (_activityVo != null && _activityVo.messageVo != null)
        {
            List<int> describeids = _activityVo.messageVo.GetDesIDList();
            // section is treated as 1-based, so section 2 reads describeids[1] and needs at least
            // two ids.
            if (describeids.Count >= section)
            {
                int desID = describeids[section - 1];
                ActivityDescribeConfigVo desConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desID);
                if (desConfigVo!=null)
                {
                    sp_title_tip.SetSpriteName(desConfigVo.des_chart);
                }
            }
        }
    }

    private void RefreshBtnState(int tag)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
        if (_activityVo != null)
        {
            // The label and the enable state follow the matched task. A received task gives a
            // disabled button, progress above 0 an enabled claim state, progress 0 an enabled
            // state with the same label as no task, and negative progress the claim label with a
            // disabled button.
            for (int i = 0; i < _activityVo.tasks.Count; i++)
            {
                if (_activityVo.tasks[i].taskId == tag)
                {
                    if (0 < _activityVo.tasks[i].receiveProgress)
                    {
                        lbl_state.Text = Language.GetTextByLanguageId(15);
                        btn_state.SetEnable(false);
                        return;
                    }
                    if (0 < _activityVo.tasks[i].progress)
                    {
                        lbl_state.Text = Language.GetTextByLanguageId(24);
                        btn_state.SetEnable(true);
                        return;
                    }
                    if (_activityVo.tasks[i].progress == 0)
                    {
                        lbl_state.Text = Language.GetTextByLanguageId(4);
                        btn_state.SetEnable(true);
                        return;
                    }
                    lbl_state.Text = Language.GetTextByLanguageId(24);
                    btn_state.SetEnable(false);
                    return;
                }
            }
        }
        // No matching task leaves the button enabled; BtnClickState then opens the recharge
        // window.
        btn_state.SetEnable(true);
        lbl_state.Text = Language.GetTextByLanguageId(4);
    }

    private void UpdateFirstRechargeTask(TaskMessageVo messageVo, int activityId)
    {
        if (messageVo != null)
        {
            // Updates for other tasks are ignored here; only the current tag's item and the button
            // state are refreshed.
            if (messageVo.taskId == curTag)
            {
                if (dicActivityTagItem.ContainsKey(messageVo.taskId))
                {
                    ActTaskVo taskVo = new ActTaskVo(messageVo.taskId, messageVo, activityId);
                    dicActivityTagItem[messageVo.taskId].UpdateUI(taskVo);
                    RefreshBtnState(curTag);
                }
            }
        }
    }
    private void UpdateActivityOtherData(int activityId, string otherData)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivity(activityId);
        if (_activityVo != null)
        {
            // When the third ';' field of the stored otherData parses to 1, the window is closed
            // if it is open.
            if (GameUtil.IntParse(_activityVo.otherData.Split(';')[2]) == 1)
            {
                if (MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().Close(null);
                }
            }
        }
    }
}
