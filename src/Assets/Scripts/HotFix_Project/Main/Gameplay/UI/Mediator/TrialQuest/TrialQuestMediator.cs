/*
 * Drives a panel that shows three trial quests, easy, normal and hard, taken from
 * QuestManager.Ins, and lets the player act on each one. Init looks up every widget in the loaded
 * prefab by name and binds the click handlers, and Open depends on those fields being filled. Open
 * calls UpdateQuestInfo, which closes the panel once completeTrialCount reaches 15; otherwise it
 * shows each quest's state and content. Each button handler calls Process or GiveUp on its own
 * quest and then refreshes only that tier's status. The Set*QuestContent methods let outside code
 * push new quest text, but only while the panel is open.
 */
using UnityEngine;

public class TrialQuestMediator : BaseMediator
{
    CButton btn_close;
    CLabel lbl_count;

    CLabel lbl_easy_content;
    CLabel lbl_easy_award;

    /// <summary>
    /// For each tier, the create, accept and submit groups are alternatives: the matching
    /// Update*Status method turns exactly one of them on for the three known quest statuses.
    /// </summary>
    CGameObject go_easy_create;
    CButton btn_easy_accept;

    CGameObject go_easy_accept;
    CButton btn_easy_fast_complete;
    CButton btn_easy_give_up;

    CGameObject go_easy_submit;
    CButton btn_easy_submit;

    CLabel lbl_normal_content;
    CLabel lbl_normal_award;

    CGameObject go_normal_create;
    CButton btn_normal_accept;

    CGameObject go_normal_accept;
    CButton btn_normal_fast_complete;
    CButton btn_normal_give_up;

    CGameObject go_normal_submit;
    CButton btn_normal_submit;

    CLabel lbl_hard_content;
    CLabel lbl_hard_award;

    CGameObject go_hard_create;
    CButton btn_hard_accept;

    CGameObject go_hard_accept;
    CButton btn_hard_fast_complete;
    CButton btn_hard_give_up;

    CGameObject go_hard_submit;
    CButton btn_hard_submit;

    CButton btn_fast_complete;

    public override void LoadWin()
    {
        // Every widget name looked up in Init must exist in this prefab. If one is missing,
        // GetCom's result leaves a null field and the SetClickDelegate call that follows throws.
        LoadWinPrefab("panel/zalvito/CY_panel_trial_quest");
    }

    protected override void Init()
    {
        SetFix(87);

        // Each lookup key is the widget type in parentheses followed by its name. The as-cast
        // yields null when the component found is not that type.
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_close.SetClickDelegate(CloseBtnClick);

        lbl_count = panel.GetCom("(Label)lbl_count") as CLabel;

        lbl_easy_content = panel.GetCom("(Label)lbl_easy_content") as CLabel;
        lbl_easy_award = panel.GetCom("(Label)lbl_easy_award") as CLabel;
        go_easy_create = panel.GetCom("(GameObject)go_easy_create");
        btn_easy_accept = panel.GetCom("(Button)btn_easy_accept") as CButton;
        btn_easy_accept.SetClickDelegate(EasyAcceptBtnClick);
        go_easy_accept = panel.GetCom("(GameObject)go_easy_accept");
        btn_easy_fast_complete = panel.GetCom("(Button)btn_easy_fast_complete") as CButton;
        btn_easy_fast_complete.SetClickDelegate(EasyFastCompleteBtnClick);
        btn_easy_give_up = panel.GetCom("(Button)btn_easy_give_up") as CButton;
        btn_easy_give_up.SetClickDelegate(EasyGiveUpBtnClick);
        go_easy_submit = panel.GetCom("(GameObject)go_easy_submit");
        btn_easy_submit = panel.GetCom("(Button)btn_easy_submit") as CButton;
        btn_easy_submit.SetClickDelegate(EasySubmitBtnClick);

        lbl_normal_content = panel.GetCom("(Label)lbl_normal_content") as CLabel;
        lbl_normal_award = panel.GetCom("(Label)lbl_normal_award") as CLabel;
        go_normal_create = panel.GetCom("(GameObject)go_normal_create");
        btn_normal_accept = panel.GetCom("(Button)btn_normal_accept") as CButton;
        btn_normal_accept.SetClickDelegate(NormalAcceptBtnClick);
        go_normal_accept = panel.GetCom("(GameObject)go_normal_accept");
        btn_normal_fast_complete = panel.GetCom("(Button)btn_normal_fast_complete") as CButton;
        btn_normal_fast_complete.SetClickDelegate(NormalFastCompleteBtnClick);
        btn_normal_give_up = panel.GetCom("(Button)btn_normal_give_up") as CButton;
        btn_normal_give_up.SetClickDelegate(NormalGiveUpBtnClick);
        go_normal_submit = panel.GetCom("(GameObject)go_normal_submit");
        btn_normal_submit = panel.GetCom("(Button)btn_normal_submit") as CButton;
        btn_normal_submit.SetClickDelegate(NormalSubmitBtnClick);

        lbl_hard_content = panel.GetCom("(Label)lbl_hard_content") as CLabel;
        lbl_hard_award = panel.GetCom("(Label)lbl_hard_award") as CLabel;
        go_hard_create = panel.GetCom("(GameObject)go_hard_create");
        btn_hard_accept = panel.GetCom("(Button)btn_hard_accept") as CButton;
        btn_hard_accept.SetClickDelegate(HardAcceptBtnClick);
        go_hard_accept = panel.GetCom("(GameObject)go_hard_accept");
        btn_hard_fast_complete = panel.GetCom("(Button)btn_hard_fast_complete") as CButton;
        btn_hard_fast_complete.SetClickDelegate(HardFastCompleteBtnClick);
        btn_hard_give_up = panel.GetCom("(Button)btn_hard_give_up") as CButton;
        btn_hard_give_up.SetClickDelegate(HardGiveUpBtnClick);
        go_hard_submit = panel.GetCom("(GameObject)go_hard_submit");
        btn_hard_submit = panel.GetCom("(Button)btn_hard_submit") as CButton;
        btn_hard_submit.SetClickDelegate(HardSubmitBtnClick);

        btn_fast_complete = panel.GetCom("(Button)btn_fast_complete") as CButton;
        btn_fast_complete.SetClickDelegate(FastCompleteBtnClick);
    }

    public override void Open()
    {
        // UpdateQuestInfo may call Close, so it runs after base.Open; in the other order the open
        // would follow the close.
        base.Open();
        UpdateQuestInfo();
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="source"></param>
    void CloseBtnClick(CButton source)
    {
        Close();
    }

    /// <summary>
    /// Accept, fast complete and submit all call Process, so the quest's current status decides
    /// what Process does. The panel relies on showing only the group whose button fits that status.
    /// </summary>
    void EasyAcceptBtnClick(CButton source)
    {
        QuestManager.Ins.easyTrialQuest.Process();
        // Only the easy row's status groups are refreshed here. The content label keeps its text
        // until SetEasyQuestContent or UpdateQuestInfo rewrites it.
        UpdateEasyStatus();
    }

    void EasyFastCompleteBtnClick(CButton source)
    {
        QuestManager.Ins.easyTrialQuest.Process();
        UpdateEasyStatus();
    }

    void EasyGiveUpBtnClick(CButton source)
    {
        // Which group appears next depends on the status GiveUp leaves the quest in; a status
        // outside the three handled cases leaves the groups as they were.
        QuestManager.Ins.easyTrialQuest.GiveUp();
        UpdateEasyStatus();
    }

    void EasySubmitBtnClick(CButton source)
    {
        QuestManager.Ins.easyTrialQuest.Process();
        UpdateEasyStatus();
    }

    /// <summary>
    /// Same pattern as the easy handlers, applied to normalTrialQuest and its row.
    /// </summary>
    void NormalAcceptBtnClick(CButton source)
    {
        QuestManager.Ins.normalTrialQuest.Process();
        UpdateNormalStatus();
    }

    void NormalFastCompleteBtnClick(CButton source)
    {
        QuestManager.Ins.normalTrialQuest.Process();
        UpdateNormalStatus();
    }

    void NormalGiveUpBtnClick(CButton source)
    {
        QuestManager.Ins.normalTrialQuest.GiveUp();
        UpdateNormalStatus();
    }

    void NormalSubmitBtnClick(CButton source)
    {
        QuestManager.Ins.normalTrialQuest.Process();
        UpdateNormalStatus();
    }

    /// <summary>
    /// Same pattern as the easy handlers, applied to hardTrialQuest and its row.
    /// </summary>
    void HardAcceptBtnClick(CButton source)
    {
        QuestManager.Ins.hardTrialQuest.Process();
        UpdateHardStatus();
    }

    void HardFastCompleteBtnClick(CButton source)
    {
        QuestManager.Ins.hardTrialQuest.Process();
        UpdateHardStatus();
    }

    void HardGiveUpBtnClick(CButton source)
    {
        QuestManager.Ins.hardTrialQuest.GiveUp();
        UpdateHardStatus();
    }

    void HardSubmitBtnClick(CButton source)
    {
        QuestManager.Ins.hardTrialQuest.Process();
        UpdateHardStatus();
    }

    void FastCompleteBtnClick(CButton source)
    {
        
    }

    public void UpdateQuestInfo()
    {
        // With completeTrialCount at 15 or more the panel closes at once and returns, so no status
        // or content is written. At 14 it falls through and refreshes all three rows.
        if (QuestManager.Ins.completeTrialCount >= 15)
        {
            Close();
            return;
        }

        UpdateEasyStatus();
        UpdateNormalStatus();
        UpdateHardStatus();
        
        // Content labels are written only here and through the Set*QuestContent methods; the
        // button handlers never refresh them.
        lbl_easy_content.Text = QuestManager.Ins.easyTrialQuest.questContent;
        lbl_normal_content.Text = QuestManager.Ins.normalTrialQuest.questContent;
        lbl_hard_content.Text = QuestManager.Ins.hardTrialQuest.questContent;
    }

    void UpdateEasyStatus()
    {
        // A status other than created, accepted or completed matches no case, so all three groups
        // keep whatever visibility they already had.
        switch (QuestManager.Ins.easyTrialQuest.questStatus)
        {
            case eQuestStatus.created:
                go_easy_create.SetActive(true);
                go_easy_accept.SetActive(false);
                go_easy_submit.SetActive(false);
                break;
            case eQuestStatus.accepted:
                go_easy_create.SetActive(false);
                go_easy_accept.SetActive(true);
                go_easy_submit.SetActive(false);
                break;
            case eQuestStatus.completed:
                go_easy_create.SetActive(false);
                go_easy_accept.SetActive(false);
                go_easy_submit.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Same status-to-group mapping as UpdateEasyStatus, for the normal quest.
    /// </summary>
    void UpdateNormalStatus()
    {
        switch (QuestManager.Ins.normalTrialQuest.questStatus)
        {
            case eQuestStatus.created:
                go_normal_create.SetActive(true);
                go_normal_accept.SetActive(false);
                go_normal_submit.SetActive(false);
                break;
            case eQuestStatus.accepted:
                go_normal_create.SetActive(false);
                go_normal_accept.SetActive(true);
                go_normal_submit.SetActive(false);
                break;
            case eQuestStatus.completed:
                go_normal_create.SetActive(false);
                go_normal_accept.SetActive(false);
                go_normal_submit.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Same status-to-group mapping as UpdateEasyStatus, for the hard quest.
    /// </summary>
    void UpdateHardStatus()
    {
        switch (QuestManager.Ins.hardTrialQuest.questStatus)
        {
            case eQuestStatus.created:
                go_hard_create.SetActive(true);
                go_hard_accept.SetActive(false);
                go_hard_submit.SetActive(false);
                break;
            case eQuestStatus.accepted:
                go_hard_create.SetActive(false);
                go_hard_accept.SetActive(true);
                go_hard_submit.SetActive(false);
                break;
            case eQuestStatus.completed:
                go_hard_create.SetActive(false);
                go_hard_accept.SetActive(false);
                go_hard_submit.SetActive(true);
                break;
        }
    }
    
    public void SetEasyQuestContent(string content)
    {
        // While the panel is closed the new text is dropped; the next Open rewrites all three
        // labels from each quest's questContent instead.
        if (IsOpen)
        {
            lbl_easy_content.Text = content;
        }
    }
    
    public void SetNormalQuestContent(string content)
    {
        if (IsOpen)
        {
            lbl_normal_content.Text = content;
        }
    }
    
    public void SetHardQuestContent(string content)
    {
        if (IsOpen)
        {
            lbl_hard_content.Text = content;
        }
    }
}
