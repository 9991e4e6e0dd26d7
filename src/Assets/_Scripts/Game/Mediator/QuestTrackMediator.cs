/*
 * Drives the on-screen quest tracker panel: Init fetches named widgets from the prefab that
 * LoadWin loads, wires row clicks to QuestManager tracking calls, and starts with the three
 * difficulty trial rows hidden behind the generic trial row. Quest objects push their state in
 * through the public Enable, Name and Content setters, and every one of those setters does nothing
 * while the panel is closed. Showing or hiding any row repositions the scroll panel. The three
 * difficulty Enable setters also recompute whether the generic trial row is visible. The checkbox
 * slides the whole panel in or out through TaskTween.
 */
using DG.Tweening;

public class QuestTrackMediator : BaseMediator
{
    /// <summary>
    /// Duration passed to DoDlgMove for both slide directions.
    /// </summary>
    private const float TWEEN_TIME = 0.1f;

    /// <summary>
    /// Root object that TaskTween moves; its transform is the tween target.
    /// </summary>
    CGameObject go_quest;
    CCheckbox cb_quest;
    CScrollPanel spl_quest;
    CButton btn_main_quest;
    CLabel lbl_main_quest_name;
    CLabel lbl_main_quest_content;
    CButton btn_chain_quest;
    CLabel lbl_chain_quest_name;
    CLabel lbl_chain_quest_content;
    CButton btn_trial_quest;
    CButton btn_hard_trial_quest;
    CLabel lbl_hard_trial_quest_name;
    CLabel lbl_hard_trial_quest_content;
    CButton btn_normal_trial_quest;
    CLabel lbl_normal_trial_quest_name;
    CLabel lbl_normal_trial_quest_content;
    CButton btn_easy_trial_quest;
    CLabel lbl_easy_trial_quest_name;
    CLabel lbl_easy_trial_quest_content;

    public QuestTrackMediator()
    {

    }

    public override void LoadWin()
    {
        this.LoadWinPrefab("panel/zalvito/CY_panel_quest_track");
    }

    protected override void Init()
    {
        this.SetFix(10);
        this.SetMaskActive(false);

        // Widgets are looked up by a type-prefixed name, and each 'as' cast yields null if the
        // prefab object has another type. The delegate and SetActive calls below therefore need
        // these exact names and types in the prefab.
        go_quest = this.panel.GetCom("(GameObject)go_quest");
        cb_quest = this.panel.GetCom("(Checkbox)cb_quest") as CCheckbox;
        // Checkbox changes go through the private two-argument TaskTween to the public one, so
        // other code can slide the panel without a checkbox event.
        cb_quest.SetStateChange(TaskTween);
        spl_quest = this.panel.GetCom("(ScrollPanel)spl_quest") as CScrollPanel;

        btn_main_quest = this.panel.GetCom("(Button)btn_main_quest") as CButton;
        btn_main_quest.SetClickDelegate(MainQuestBtnClick);
        lbl_main_quest_name = this.panel.GetCom("(Label)lbl_main_quest_name") as CLabel;
        lbl_main_quest_content = this.panel.GetCom("(Label)lbl_main_quest_content") as CLabel;

        btn_chain_quest = this.panel.GetCom("(Button)btn_chain_quest") as CButton;
        btn_chain_quest.SetClickDelegate(ChainQuestBtnClick);
        lbl_chain_quest_name = this.panel.GetCom("(Label)lbl_chain_quest_name") as CLabel;
        lbl_chain_quest_content = this.panel.GetCom("(Label)lbl_chain_quest_content") as CLabel;

        btn_trial_quest = this.panel.GetCom("(Button)btn_trial_quest") as CButton;
        btn_trial_quest.SetClickDelegate(TrialQuestBtnClick);

        btn_hard_trial_quest = this.panel.GetCom("(Button)btn_hard_trial_quest") as CButton;
        btn_hard_trial_quest.SetClickDelegate(HardTrialQuestBtnClick);
        lbl_hard_trial_quest_name = this.panel.GetCom("(Label)lbl_hard_trial_quest_name") as CLabel;
        lbl_hard_trial_quest_content = this.panel.GetCom("(Label)lbl_hard_trial_quest_content") as CLabel;

        btn_normal_trial_quest = this.panel.GetCom("(Button)btn_normal_trial_quest") as CButton;
        btn_normal_trial_quest.SetClickDelegate(NormalTrialQuestBtnClick);
        lbl_normal_trial_quest_name = this.panel.GetCom("(Label)lbl_normal_trial_quest_name") as CLabel;
        lbl_normal_trial_quest_content = this.panel.GetCom("(Label)lbl_normal_trial_quest_content") as CLabel;

        btn_easy_trial_quest = this.panel.GetCom("(Button)btn_easy_trial_quest") as CButton;
        btn_easy_trial_quest.SetClickDelegate(EasyTrialQuestBtnClick);
        lbl_easy_trial_quest_name = this.panel.GetCom("(Label)lbl_easy_trial_quest_name") as CLabel;
        lbl_easy_trial_quest_content = this.panel.GetCom("(Label)lbl_easy_trial_quest_content") as CLabel;

        // Start with only the generic trial row visible. This matches the rule CheckTrialBtnEnable
        // keeps: the generic row is shown exactly when no difficulty row is active.
        btn_trial_quest.SetActive(true);
        btn_hard_trial_quest.SetActive(false);
        btn_normal_trial_quest.SetActive(false);
        btn_easy_trial_quest.SetActive(false);
    }

    private void TaskTween(CCheckbox checkbox, bool state)
    {
        this.TaskTween(state);
    }
    /// <summary>
    /// Slides go_quest along x only, with y fixed at 70. True moves it from -840 to -440, 400 units
    /// to the right; false plays the reverse. Both directions take TWEEN_TIME with linear easing.
    /// </summary>
    public void TaskTween(bool state)
    {
        if (state)
        {
            Singleton<DoTweenUtil>.Ins.DoDlgMove(go_quest.tf, new UnityEngine.Vector2(-840, 70), new UnityEngine.Vector2(-440, 70), TWEEN_TIME, Ease.Linear);
        }
        else
        {
            Singleton<DoTweenUtil>.Ins.DoDlgMove(go_quest.tf, new UnityEngine.Vector2(-440, 70), new UnityEngine.Vector2(-840, 70), TWEEN_TIME, Ease.Linear);
        }
    }

    /// <summary>
    /// Row clicks forward to the matching QuestManager Track method and pass nothing from the
    /// button.
    /// </summary>
    private void MainQuestBtnClick(CButton button)
    {
        Singleton<QuestManager>.Ins.TrackMainQuest();
    }
    private void ChainQuestBtnClick(CButton button)
    {
        Singleton<QuestManager>.Ins.TrackChainQuest();
    }
    private void TrialQuestBtnClick(CButton source)
    {
        
    }
    private void HardTrialQuestBtnClick(CButton source)
    {
        Singleton<QuestManager>.Ins.TrackHardTrialQuest();
    }
    private void NormalTrialQuestBtnClick(CButton source)
    {
        Singleton<QuestManager>.Ins.TrackNormalTrialQuest();
    }
    private void EasyTrialQuestBtnClick(CButton source)
    {
        Singleton<QuestManager>.Ins.TrackEasyTrialQuest();
    }

    /// <summary>
    /// Each setter is guarded by IsOpen. A call made while the panel is closed is dropped, and
    /// nothing stores the value for later, so the state has to be pushed again once the panel is
    /// open.
    /// </summary>
    public void SetMainQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_main_quest.SetActive(enable);
            spl_quest.Reposition(true);
        }
    }

    /// <summary>
    /// Label setters only change text and skip Reposition, because row visibility does not change.
    /// </summary>
    public void SetMainQuestName(string Obj)
    {
        if (IsOpen)
        {
            lbl_main_quest_name.Text = Obj;
        }
    }

    public void SetMainQuestContent(string Obj)
    {
        if (IsOpen)
        {
            lbl_main_quest_content.Text = Obj;
        }
    }

    public void SetChainQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_chain_quest.SetActive(enable);
            spl_quest.Reposition(true);
        }
    }

    public void SetChainQuestName(string Obj)
    {
        if (IsOpen)
        {
            lbl_chain_quest_name.Text = Obj;
        }
    }

    public void SetChainQuestContent(string Obj)
    {
        if (IsOpen)
        {
            lbl_chain_quest_content.Text = Obj;
        }
    }

    /// <summary>
    /// This sets the generic row directly. The next difficulty Enable call runs CheckTrialBtnEnable
    /// and overrides it.
    /// </summary>
    public void SetTrialQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_trial_quest.SetActive(enable);
            spl_quest.Reposition(true);
        }
    }

    /// <summary>
    /// Order matters here. The hard row's new active state is set before CheckTrialBtnEnable reads
    /// activeSelf, and the panel is repositioned only after the final set of visible rows is known.
    /// </summary>
    public void SetHardTrialQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_hard_trial_quest.SetActive(enable);
            CheckTrialBtnEnable();
            spl_quest.Reposition(true);
        }
    }

    public void SetHardTrialQuestName(string Obj)
    {
        if (IsOpen)
        {
            lbl_hard_trial_quest_name.Text = Obj;
        }
    }

    public void SetHardTrialQuestContent(string Obj)
    {
        if (IsOpen)
        {
            lbl_hard_trial_quest_content.Text = Obj;
        }
    }
    /// <summary>
    /// Same order as the hard setter: set the row first, recompute the generic row, then
    /// reposition.
    /// </summary>
    public void SetNormalTrialQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_normal_trial_quest.SetActive(enable);
            CheckTrialBtnEnable();
            spl_quest.Reposition(true);
        }
    }

    public void SetNormalTrialQuestName(string Obj)
    {
        if (IsOpen)
        {
            lbl_normal_trial_quest_name.Text = Obj;
        }
    }

    public void SetNormalTrialQuestContent(string Obj)
    {
        if (IsOpen)
        {
            lbl_normal_trial_quest_content.Text = Obj;
        }
    }
    /// <summary>
    /// Same order as the hard and normal setters, so the generic-row check sees this row's new
    /// state.
    /// </summary>
    public void SetEasyTrialQuestEnable(bool enable)
    {
        if (IsOpen)
        {
            btn_easy_trial_quest.SetActive(enable);
            CheckTrialBtnEnable();
            spl_quest.Reposition(true);
        }
    }

    public void SetEasyTrialQuestName(string Obj)
    {
        if (IsOpen)
        {
            lbl_easy_trial_quest_name.Text = Obj;
        }
    }

    public void SetEasyTrialQuestContent(string Obj)
    {
        if (IsOpen)
        {
            lbl_easy_trial_quest_content.Text = Obj;
        }
    }

    /// <summary>
    /// Shows btn_trial_quest only when all three difficulty rows are inactive. Example: with normal
    /// active, hiding hard leaves the generic row hidden; hiding normal afterwards turns it back
    /// on. activeSelf reads only each row's own flag, so parent objects are ignored.
    /// </summary>
    private void CheckTrialBtnEnable()
    {
        if (!btn_hard_trial_quest.Go.activeSelf && !btn_normal_trial_quest.Go.activeSelf && !btn_easy_trial_quest.Go.activeSelf)
        {
            btn_trial_quest.SetActive(true);
        }
        else
        {
            btn_trial_quest.SetActive(false);
        }
    }
}
