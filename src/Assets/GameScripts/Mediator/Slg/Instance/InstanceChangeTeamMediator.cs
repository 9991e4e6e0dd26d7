/*
 * Lists the generals that can fill the instance team slot being changed, and sends the player's
 * choice to the server. Open rebuilds the list each time from GeneralData, sorted by combat. It
 * leaves out generals whose state is 2 and any general already in the instance team, matched by
 * type. Clicking a general closes the panel and sends SetDupTeamReq for
 * InstanceData.curSelectInsGeneralIndex. When nothing qualifies, a tip is shown whose button
 * closes the instance screens and opens the tavern.
 */
using System.Collections.Generic;

public class InstanceChangeTeamMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_general;
    private CGameObject go_tips;
    private CLabel lbl_notBuildTavern;
    private CButton btn_to_tavern;
    private CLabel lbl_d_title;
    private CLabel lbl_d_notips;
    private CLabel lbl_d_totavern;

    /// <summary>
    /// Kept in step with the scroll panel's items, so that a clicked button can be mapped back to
    /// its general. It is cleared together with the panel on each Open.
    /// </summary>
    private List<ComponentGeneralView> generalViewList = new List<ComponentGeneralView>();

    public InstanceChangeTeamMediator()
    { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_team_change");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general = panel.GetCom("(ScrollPanel)spl_general") as CScrollPanel;
        go_tips = panel.GetCom("(GameObject)go_tips");
        lbl_notBuildTavern = panel.GetCom("(Label)lbl_notBuildTavern") as CLabel;

        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_notips = panel.GetCom("(Label)lbl_d_notips") as CLabel;
        lbl_d_totavern = panel.GetCom("(Label)lbl_d_totavern") as CLabel;

        btn_to_tavern = panel.GetCom("(Button)btn_to_tavern") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(80);
        SetMaskActive(true);
        btn_close.SetClickDelegate(CloseBtnClick);
        btn_to_tavern.SetClickDelegate(ToTavernBtnClicked);
        InitDefault();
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
        spl_general.ClearItem();
        generalViewList.Clear();
        bool isEmpty = true;
        List<GeneralVo> generalList = GeneralData.Ins.GetGeneralList();
        List<GeneralVo> insGeneralList = InstanceData.Ins.GetInsGeneralList();
        // Sorting comes before filtering, so the generals shown keep combat order.
        SortUtil.SortByCombat(generalList);
        for (int j = 0; j < generalList.Count; j++)
        {
            GeneralVo generalVo = generalList[j];
            if (generalVo.messageVo.state != 2 && IsContainGeneralVo(insGeneralList, generalVo) == false)
            {
                isEmpty = false;
                ComponentGeneralView cgv = spl_general.AddItem<ComponentGeneralView>();
                cgv.btn_general.SetClickDelegate(GeneralBtnClick);
                cgv.generalVo = generalVo;
                cgv.UpdateInsGeneral();
                generalViewList.Add(cgv);
            }
        }
        spl_general.Reposition(true);
        lbl_notBuildTavern.SetActive(false);
        // The tip is shown only when no general passed the filter. The tavern-missing label is
        // always hidden.
        go_tips.SetActive(isEmpty);
    }

    private void GeneralBtnClick(CButton source)
    {
        // The clicked button is matched by reference against each view's button. The loop keeps
        // running after a match.
        foreach (ComponentGeneralView item in generalViewList)
        {
            if (source == item.btn_general)
            {
                Close();
                InstanceData.Ins.SendSetDupTeamReq(InstanceData.Ins.curSelectInsGeneralIndex, item.generalVo.type);
            }
        }
    }

    private void CloseBtnClick(CButton source)
    {
        Close();
    }

    private void ToTavernBtnClicked(CButton source)
    {
        Close();
        // Every instance-related panel is closed before the recruit panel opens in tavern mode, so
        // none of them stays on top of it.
        MediatorManager.Ins.GetBaseMediator<InstanceBattleArrayMediator>().Close();
		
		MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Close();
		MediatorManager.Ins.GetBaseMediator<InstanceDetailMediator>().Close();
		MediatorManager.Ins.GetBaseMediator<RecruitMediator>().OpenWithTavern();
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralEmptyGoTo);
    }

    /// <summary>
    /// A general counts as already in the team when any team entry has the same type.
    /// </summary>
    private bool IsContainGeneralVo(List<GeneralVo> insGeneralVoList, GeneralVo generalVo)
    {
        for (int i = 0; i < insGeneralVoList.Count; i++)
        {
            if (insGeneralVoList[i].type == generalVo.type)
            {
                return true;
            }
        }
        return false;
    }
}
