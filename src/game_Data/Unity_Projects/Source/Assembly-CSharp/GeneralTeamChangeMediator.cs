/*
 * Lists the player's idle generals, sorted by combat, so one can be picked to join a team, or
 * sends the player to the tavern. Open rebuilds the list every time. Clicking a general closes the
 * window and passes that general's type to GeneralTeamMediator.JoinTeam. The tavern button closes
 * the window, opens the recruit window at the tavern and checks the assistant step. BtnToTavern
 * and IsBtnToTavernActive let the assistant locate the tavern button and see whether the tips
 * group is showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralTeamChangeMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_general;

    private CGameObject go_tips;

    private CButton btn_to_tavern;

    private CLabel lbl_notBuildTavern;

    private CLabel lbl_d_title;
    private CLabel lbl_d_notips;
    private CLabel lbl_d_totavern; 

    /// <summary>
    /// Mirrors the views added in Open, so a clicked button can be mapped back to its general.
    /// </summary>
    private List<ComponentGeneralView> generalViewList = new List<ComponentGeneralView>();

    public GeneralTeamChangeMediator()
        : base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_team_change");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general = panel.GetCom("(ScrollPanel)spl_general") as CScrollPanel;

        go_tips = panel.GetCom("(GameObject)go_tips");
        btn_to_tavern = panel.GetCom("(Button)btn_to_tavern") as CButton;

        lbl_notBuildTavern = panel.GetCom("(Label)lbl_notBuildTavern") as CLabel;

        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_notips = panel.GetCom("(Label)lbl_d_notips") as CLabel;
        lbl_d_totavern = panel.GetCom("(Label)lbl_d_totavern") as CLabel;


    }

    protected override void Init()
    {
        GetCom();

        SetFix(126);

        InitDefault();

        btn_close.SetClickDelegate(Close);

        btn_to_tavern.SetClickDelegate(ToTavernBtnClicked);
    }

    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(700);
        lbl_d_notips.Text = Language.GetTextByLanguageId(701);
        lbl_d_totavern.Text = Language.GetTextByLanguageId(702);
    }
               
    public override void Open()
    {
        base.Open();

        bool hasGeneralLeft = false;

        // Both are cleared together so that reopening neither stacks old views nor leaves stale
        // entries for click matching.
        spl_general.ClearItem();
        generalViewList.Clear();

        List<GeneralVo> tmpList = GeneralData.Ins.GetGeneralList();
        // The loop reads this same list after sorting, so the views follow its order after the
        // sort.
        SortUtil.SortByCombat(tmpList);

        for (int i = 0; i < tmpList.Count; i++)
        {
            GeneralVo tmpVo = tmpList[i];
            //温候难度，武将离开城池不能补阵
            if (tmpVo.messageVo.state == (int)EGeneralState.idle)
            {
                hasGeneralLeft = true;

                ComponentGeneralView temView = spl_general.AddItem<ComponentGeneralView>();
                // Names are zero-padded to two digits: i = 3 gives "03" and i = 12 gives "12". The
                // index is counted over the whole sorted list, so indices of non-idle generals are
                // skipped.
                temView.go.name = (i > 9 ? i.ToString() : "0" + i);
                temView.btn_general.SetClickDelegate(GeneralBtnClick);
                temView.generalVo = tmpVo;
                temView.UpdateGeneral(true);

                generalViewList.Add(temView);
            }
        }

        spl_general.Reposition(true);

        //是否建造完酒馆
        BuildingVo building9 = BuildingData.Ins.GetBuilding(9);
        // A missing building or a level of 0 or less counts as unbuilt, and in that case the tips
        // group stays hidden.
        if (null == building9 || building9.level <= 0)
        {
            lbl_notBuildTavern.SetActive(true);
            go_tips.SetActive(false);
        }
        else
        {
            lbl_notBuildTavern.SetActive(false);
            // The tips show only when the tavern is built and no idle general was listed.
            go_tips.SetActive(!hasGeneralLeft);
        }
    }

    private void GeneralBtnClick(CButton source)
    {
        // Matches by button reference; the window is closed before the join request is made.
        foreach (ComponentGeneralView temCom in generalViewList)
        {
            if (source == temCom.btn_general)
            {
                Close(null);

                MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().JoinTeam(temCom.generalVo.type);
            }
        }
    }

    private void ToTavernBtnClicked(CButton source)
    {
        Close(null);

        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().OpenWithTavern();

        // Advances the assistant's "general empty, go to" step, if one is active, once the player
        // follows the tavern prompt.
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralEmptyGoTo, 0f);
    }

    public Vector2 BtnToTavern
    {
        get
        {
            return AssistantMgr.Ins.GetGoPos(btn_to_tavern.tf);
        }
    }

    public bool IsBtnToTavernActive()
    {
        return go_tips.GetActive();
    }
}
