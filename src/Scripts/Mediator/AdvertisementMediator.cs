/*
 * Drives the advertisement window: it builds one tag per act of the Advertisement activity, shows
 * only those whose time window contains the value from TimerMgr.GetCreatetime, and selects the
 * first of them. Selecting a tag, either from the list build or from a ComponentAdTagItem click,
 * records curTagId, moves the select icon and sets the background button sprite from the act's
 * text. Clicking that background follows the jump id stored in the same text. A checkbox writes
 * its inverted state into the local advertisement mute setting, which OpenUI reads to decide
 * whether to open.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvertisementMediator : BaseMediator
{
    private CButton btn_close;
    private CLabel lbl_title;
    private CButton btn_bg;
    private CScrollPanel spl_activityType;
    private CCheckbox cb_tip;
    CLabel lbl_tip;

    private int curTagId;
    /// <summary>
    /// Each tag item reads this to skip clicks on the tag that is already selected.
    /// </summary>
    public int CurTagID
    {
        get { return curTagId; }
        set { curTagId = value; }
    }

    /// <summary>
    /// Tag items keyed by act id, rebuilt with the list; hidden out-of-window tags stay in it.
    /// </summary>
    private Dictionary<int, ComponentAdTagItem> dicAdTagItem = new Dictionary<int, ComponentAdTagItem>();

    public AdvertisementMediator()
    {}

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/ins_activity/advertisement/panel_advertisement");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        btn_bg = panel.GetCom("(Button)btn_bg") as CButton;
        spl_activityType = panel.GetCom("(ScrollPanel)spl_activityType") as CScrollPanel;

        cb_tip = panel.GetCom("(Checkbox)cb_tip") as CCheckbox;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(21);

        btn_close.SetClickDelegate(Close);
        btn_bg.SetClickDelegate(BtnClickGoto);

        lbl_title.Text = Language.GetTextByLanguageId(1014);
        lbl_tip.Text = Language.GetTextByLanguageId(1142);

        RefreshActivityTagsListUI();

        // The initial checked state is assigned before the state and click handlers are attached,
        // and checked is shown as the inverse of the stored mute flag.
        cb_tip.canEmpty = true;
        cb_tip.IsChecked = !LocalDataMgr.Ins.GetAdvertisementMute();
        cb_tip.SetStateChange(CheckBoxAdTipChange);
        cb_tip.SetOnClick(CheckBoxClickAdTipChange);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 28;
        lbl_tip.FontSize = 24;
    }

    /// <summary>
    /// The state-change handler and the click handler both store the inverse of the checked state,
    /// so either path keeps the setting in step with the box.
    /// </summary>
    void CheckBoxAdTipChange(CCheckbox checkbox, bool state)
    {
        LocalDataMgr.Ins.SetAdvertisementMute(!state);
    }

    void CheckBoxClickAdTipChange(CCheckbox checkbox)
    {
        LocalDataMgr.Ins.SetAdvertisementMute(!checkbox.IsChecked);
    }

    protected override void FirstOpen()
    {}

    public void OpenUI()
    {
        // The window opens only when the Advertisement activity exists and GetAdvertisementMute
        // returns true.
        InsideActVo _activityVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.Advertisement);
        if (_activityVo != null)
        {
            if (LocalDataMgr.Ins.GetAdvertisementMute())
            {
                Open();
            }
        }
    }

    void BtnClickGoto(CButton resource)
    {
        InsideActVo _activityVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.Advertisement);
        if (_activityVo != null && _activityVo.messageVo!=null && _activityVo.messageVo.dicActs.ContainsKey(curTagId))
        {
            // The act text holds two ';'-separated fields: the first is the sprite name used by
            // RefreshActivityPanelUI and the second is the id of the activity to jump to. For
            // example "bg_ad;1201" gives jumpType 1201. Any other field count does nothing, and a
            // non-numeric second field makes int.Parse throw.
            string[] str = _activityVo.messageVo.dicActs[curTagId].text.Split(';');
            if (str.Length == 2)
            {
                int jumpType = int.Parse(str[1]);
                // A jump id of 0 skips the jump.
                if (jumpType != 0)
                {
                    BaseActVo actVo = ActivityData.Ins.get(jumpType);
                    if (actVo != null)
                    {
                        // The target's type picks the window. Most cases check the id against
                        // InsideActivityData, while SevenSign, FirstChargeReward, Questionnaire
                        // and the default case check DBOActivityData. Nothing opens if that lookup
                        // is null.
                        switch (actVo.type)
                        {
                            case ActivityType.ThreeVisitGrassHouse://	三顾茅庐
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().Open();
                                }
                                break;
                            case ActivityType.PeachSworn://桃园结义
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<PeachSwornActivityMediator>().Open();
                                }
                                break;
                            // No action is taken for this type, nor for GrassBoatBorrowArrow and
                            // SevenCaptureMH.
                            case ActivityType.CaoChongWeigh://	曹冲称象
                                break;
                            case ActivityType.SliverTreasury://	银库充盈
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<SilverTurntableMediator>().Open();
                                }
                                break;
                            case ActivityType.GrassBoatBorrowArrow://	借箭
                                break;
                            // This type and GemShopTroops go through SetCurEFunctionType on their
                            // mediator rather than Open.
                            case ActivityType.HardWorkingWarBook://兵书勤修
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<WarBookActivityMediator>().SetCurEFunctionType(ActivityType.HardWorkingWarBook);
                                }
                                break;
                            case ActivityType.GemShopTroops://兵力超值
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<ShopActivityMediator>().SetCurEFunctionType(ActivityType.GemShopTroops);
                                }
                                break;
                            case ActivityType.SevenCaptureMH://七擒孟获
                                break;
                            case ActivityType.SevenDayHappy://阖家欢乐
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().Open();
                                }
                                break;
                            case ActivityType.ArmyFlag://连军令
                                if (InsideActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().Open();
                                }
                                break;
                            case ActivityType.SevenSign://七日签到
                                if (DBOActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<SignMediator>().Open();
                                }
                                break;
                            case ActivityType.FirstChargeReward://五星首充
                                if (DBOActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().Open();
                                }
                                break;
                            case ActivityType.Questionnaire://问卷调查
                                if (DBOActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    MediatorManager.Ins.GetBaseMediator<QuestionnaireMediator>().Open();
                                }
                                break;
                            default:
                                if (DBOActivityData.Ins.GetActivity(jumpType) != null)
                                {
                                    // Any other type opens the general activity window at this id.
                                    MediatorManager.Ins.GetBaseMediator<ActivityMediator>().OpenUI(jumpType);
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新活动类型——Tag的UI
    /// </summary>
    public void RefreshActivityTagsListUI()
    {
        InsideActVo _activityVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.Advertisement);
        if (_activityVo != null && _activityVo.messageVo != null)
        {
            // Resetting curTagId to 0 before the loop lets the first in-window act pass the change
            // check in RefreshCurActivityTypeUI and take the no-previous-selection branch of
            // RefreshActivityTagUI.
            spl_activityType.ClearItem();
            dicAdTagItem.Clear();
            curTagId = 0;
            for (int i = 0; i < _activityVo.messageVo.acts.Count; i++)
            {
                ComponentAdTagItem tagItem = spl_activityType.AddItem<ComponentAdTagItem>();
                dicAdTagItem.Add(_activityVo.messageVo.acts[i].id, tagItem);
                // details1 and details2 are parsed as the inclusive start and end of the act's
                // window. For example, with windows 100–200 and 150–300 and a create time of 160,
                // both tags show and the first one is selected.
                int begingTime = int.Parse(_activityVo.messageVo.acts[i].details1);
                int endTime = int.Parse(_activityVo.messageVo.acts[i].details2);
                int createTime = TimerMgr.Ins.GetCreatetime();
                if (createTime >= begingTime && createTime <= endTime)
                {
                    if (curTagId == 0)
                    {
                        // Once this call sets curTagId, later in-window acts are only shown, not
                        // selected.
                        RefreshCurActivityTypeUI(_activityVo.messageVo.acts[i].id);
                    }
                    tagItem.UpdateUI(_activityVo.messageVo.acts[i]);
                }
                else
                {
                    // Out-of-window tags stay in the dictionary but are hidden and never get their
                    // id or name.
                    tagItem.SetActive(false);
                }
            }
            spl_activityType.Reposition(true);
        }
    }

    /// <summary>
    /// 刷新选中活动类型当前选中
    /// </summary>
    /// <param name="tagId"></param>
    public void RefreshCurActivityTypeUI(int tagId)
    {
        // Selecting the current tag again does nothing.
        if (tagId != curTagId)
        {
            RefreshActivityTagUI(tagId);
            RefreshActivityPanelUI(tagId);
            // curTagId is set last because RefreshActivityTagUI still needs the previous id to
            // clear its icon.
            curTagId = tagId;
        }
    }

    /// <summary>
    /// 刷新活动类型——Tag的UI
    /// </summary>
    /// <param name="tagId"></param>
    private void RefreshActivityTagUI(int tagId)
    {
        // When there is a previous selection, its icon is hidden first; in both branches the new
        // tag's icon is shown if the tag is in the dictionary.
        if (curTagId != 0)
        {
            if (dicAdTagItem.ContainsKey(curTagId))
            {
                dicAdTagItem[curTagId].RefreshSelectIconShow(false);
            }

            if (dicAdTagItem.ContainsKey(tagId))
            {
                dicAdTagItem[tagId].RefreshSelectIconShow(true);
            }
        }
        else
        {
            if (dicAdTagItem.ContainsKey(tagId))
            {
                dicAdTagItem[tagId].RefreshSelectIconShow(true);
            }
        }
    }

    /// <summary>
    /// 刷新活动详细里面信息
    /// </summary>
    /// <param name="tagId"></param>
    private void RefreshActivityPanelUI(int tagId)
    {
        InsideActVo _activityVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.Advertisement);
        if (_activityVo != null && _activityVo.messageVo != null && _activityVo.messageVo.dicActs.ContainsKey(tagId))
        {
            // Only the first ';' field of the act text is used here, as the sprite of the
            // background button that BtnClickGoto handles.
            string icon = _activityVo.messageVo.dicActs[tagId].text.Split(';')[0];
            btn_bg.SetSpriteName(icon);
        }
    }
}
