/// <summary>
/// Drives the chain-quest window. It reads QuestManager's current chain quest to show the ring
/// number, content, star level and the right button group, and it sends button presses back to that
/// quest. Accept, submit and double submit all call Process to advance the status and then redraw.
/// A submit leads the quest to ask QuestManager for the next ring, so the redraw reads the new
/// quest. The refresh button rerolls the star level, and the quest itself calls UpdateStarInfo and
/// SetQuestContent back on this window; both act only while it is open.
/// </summary>
public class ChainQuestMediator : BaseMediator
{
    private CButton btn_close;
    private CButton btn_fast_complete;
    private CLabel lbl_fast_complete_cost;
    private CLabel lbl_complete_count;
    private CLabel lbl_quest_index;
    private CLabel lbl_quest_content;
    private CLabel lbl_quest_award;
    private CSprite[] sp_star = new CSprite[5];
    private const int STAR_COUNT = 5;
    private CGameObject go_accept;
    private CLabel lbl_refresh_cost;
    private CButton btn_refresh;
    private CButton btn_accept;
    private CLabel lbl_accept;
    private CGameObject go_submit;
    private CButton btn_submit;
    private CButton btn_double_submit;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/zalvito/CY_panel_chain_quest");
    }

    protected override void Init()
    {
        SetFix(86);

        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_close.SetClickDelegate(CloseBtnClick);
        btn_fast_complete = panel.GetCom("(Button)btn_fast_complete") as CButton;
        btn_fast_complete.SetClickDelegate(FastCompleteBtnClick);
        lbl_fast_complete_cost = panel.GetCom("(Label)lbl_fast_complete_cost") as CLabel;
        lbl_complete_count = panel.GetCom("(Label)lbl_complete_count") as CLabel;
        lbl_quest_index = panel.GetCom("(Label)lbl_quest_index") as CLabel;
        lbl_quest_content = panel.GetCom("(Label)lbl_quest_content") as CLabel;
        lbl_quest_award = panel.GetCom("(Label)lbl_quest_award") as CLabel;
        // Star sprites are found by name with a two-digit suffix, sp_star_01 to sp_star_05.
        sp_star = new CSprite[STAR_COUNT];
        for (int i = 0; i < STAR_COUNT; i++)
        {
            sp_star[i] = panel.GetCom("(Sprite)sp_star_0" + (i + 1)) as CSprite;
        }
        go_accept = panel.GetCom("(GameObject)go_accept");
        lbl_refresh_cost = panel.GetCom("(Label)lbl_refresh_cost") as CLabel;
        btn_refresh = panel.GetCom("(Button)btn_refresh") as CButton;
        btn_refresh.SetClickDelegate(RefreshBtnClick);
        btn_accept = panel.GetCom("(Button)btn_accept") as CButton;
        btn_accept.SetClickDelegate(AcceptBtnClick);
        lbl_accept = panel.GetCom("(Label)lbl_accept") as CLabel;
        go_submit = panel.GetCom("(GameObject)go_submit");
        btn_submit = panel.GetCom("(Button)btn_submit") as CButton;
        btn_submit.SetClickDelegate(SubmitBtnClick);
        btn_double_submit = panel.GetCom("(Button)btn_double_submit") as CButton;
        btn_double_submit.SetClickDelegate(DoubleSubmitBtnClick);
    }

    public override void Open()
    {
        base.Open();

        UpdateQuestInfo();
        UpdateStarInfo();
    }

    void CloseBtnClick(CButton source)
    {
        Close();
    }

    void FastCompleteBtnClick(CButton source)
    {

    }

    void RefreshBtnClick(CButton source)
    {
        Singleton<QuestManager>.Ins.chainQuest.RefreshStarLevel();
    }

    void AcceptBtnClick(CButton source)
    {
        // From created this accepts the quest and starts its sub-quest, and the window closes
        // right after.
        Singleton<QuestManager>.Ins.chainQuest.Process();

        UpdateQuestInfo();

        Close();
    }

    void SubmitBtnClick(CButton source)
    {
        // From completed this submits, which also counts the ring and may replace chainQuest with
        // a new quest before the redraw.
        Singleton<QuestManager>.Ins.chainQuest.Process();

        UpdateQuestInfo();
    }

    void DoubleSubmitBtnClick(CButton source)
    {
        Singleton<QuestManager>.Ins.chainQuest.Process();

        UpdateQuestInfo();
    }

    public void UpdateQuestInfo()
    {
        // Once 15 rings are done the window closes, but the labels below are still written from
        // the current chainQuest.
        if (Singleton<QuestManager>.Ins.completeChainCount >= QuestManager.MAX_CHAIN_COUNT)
        {
            Close();
        }
        else if (Singleton<QuestManager>.Ins.chainQuest.questStatus == eQuestStatus.created)
        {
            go_accept.SetActive(true);
            go_submit.SetActive(false);
            btn_refresh.SetEnable(true);
            lbl_accept.Text = "接受任务";
            btn_accept.SetEnable(true);
        }
        else if (Singleton<QuestManager>.Ins.chainQuest.questStatus == eQuestStatus.accepted)
        {
            go_accept.SetActive(true);
            go_submit.SetActive(false);
            btn_refresh.SetEnable(false);
            lbl_accept.Text = "已接受";
            btn_accept.SetEnable(false);
        }
        else if (Singleton<QuestManager>.Ins.chainQuest.questStatus == eQuestStatus.completed)
        {
            // A completed quest swaps to the submit group and leaves the refresh and accept
            // buttons as they were.
            go_accept.SetActive(false);
            go_submit.SetActive(true);
        }

        lbl_quest_content.Text = Singleton<QuestManager>.Ins.chainQuest.questContent;
        // Shows the ring being worked on, one past the completed count: with 3 done it reads 第4环.
        lbl_quest_index.Text = "第" + (Singleton<QuestManager>.Ins.completeChainCount + 1) + "环";
    }

    public void SetQuestContent(string content)
    {
        // The quest calls this while the window may be closed, so it writes only when open.
        if (IsOpen)
        {
            lbl_quest_content.Text = content;
        }
    }

    public void UpdateStarInfo()
    {
        if (IsOpen)
        {
            for (int i = 0; i < STAR_COUNT; i++)
            {
                // starLevel counts lit stars from the left: a level of 3 lights indices 0 to 2 and
                // greys 3 and 4.
                if (i < Singleton<QuestManager>.Ins.chainQuest.starLevel)
                {
                    sp_star[i].SetSpriteName("Login_yellow");
                }
                else
                {
                    sp_star[i].SetSpriteName("Login_grey");
                }
            }
        }
    }
}
