/*
 * Shows the stage held in ArenaData.curClickArenaVo. Open fills the title, the confirm-button
 * label and one list entry per id in the stage config's brushIdList. Confirm resumes the running
 * battle when the stage is BattleMgr's current scene, enters the stage when it is the open current
 * target, or shows a tip when it is passed; the general button opens the team panel. Nothing is
 * shown or sent when no stage is selected or its config is null.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ArenaInfoMediator : BaseMediator
{
    private CLabel lbl_title_name;
    private CButton btn_close;
    private CScrollPanel spl_items;

    private CButton btn_general;
    private CButton btn_sure;
    private CLabel lbl_sure_name;
    private CLabel lbl_btn_name;

    private CLabel lbl_enmies_info;

    public ArenaInfoMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/arena/panel_arena_info");
    }

    protected override void GetCom()
    {
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        btn_general = panel.GetCom("(Button)btn_general") as CButton;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        lbl_sure_name = panel.GetCom("(Label)lbl_sure_name") as CLabel;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
        lbl_enmies_info = panel.GetCom("(Label)lbl_enmies_info") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(120);
        SetMaskActive(true);
        InitDefaultLabel();
        // Close, ClickBtnSure and ClickBtnGeneral are bound once here, while the displayed content
        // is refreshed on every Open.
        btn_close.SetClickDelegate(Close);
        btn_sure.SetClickDelegate(ClickBtnSure);
        btn_general.SetClickDelegate(ClickBtnGeneral);
    }

    public override void Open()
    {
        base.Open();
        RefreshUI();
    }

    public override void InitFontSettingKorea()
    {
        lbl_enmies_info.FontSize = 28;
    }

    private void ClickBtnSure(CButton resource)
    {
        if (ArenaData.Ins.curClickArenaVo != null)
        {
            if (ArenaData.Ins.curClickArenaVo.configVo != null)
            {
                // A match with the battle's current scene reopens that battle instead of sending a
                // new enter request.
                if (ArenaData.Ins.curClickArenaVo.configVo.id == BattleMgr.Ins.curSceneId)
                {
                    MediatorManager.Ins.OpenBattle();
                }
                else
                {
                    // States other than NoPassOpenWithCur and Pass fall through with no action, so
                    // a closed or not-yet-reached stage does nothing on confirm.
                    if (ArenaData.Ins.curClickArenaVo.state == ArenaTaskProgressState.NoPassOpenWithCur)
                    {
                        // Before the guide is complete, a gold supplement request goes out ahead
                        // of the enter-scene request.
                        if (!GuideMgr.Ins.IsGuideComplete())
                        {
                            GeneralData.Ins.SendGeneralGoldSupplement();
                        }
                        BattleData.Ins.SendPlayerEnterScene(ArenaData.Ins.curClickArenaVo.configVo.id, 1);
                    }
                    else if (ArenaData.Ins.curClickArenaVo.state == ArenaTaskProgressState.Pass)
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(74));
                    }
                }
            }
        }
    }

    private void ClickBtnGeneral(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
    }

    private void InitDefaultLabel()
    {
        lbl_btn_name.Text = Language.GetTextByLanguageId(1571);
        lbl_enmies_info.Text = Language.GetTextByLanguageId(1572);

    }

    public void RefreshUI()
    {
        if (ArenaData.Ins.curClickArenaVo != null)
        {
            if (ArenaData.Ins.curClickArenaVo.configVo != null)
            {
                // Only the open current-target and passed states set this label; any other state
                // keeps the text from the previous refresh.
                if (ArenaData.Ins.curClickArenaVo.state == ArenaTaskProgressState.NoPassOpenWithCur)
                {
                    lbl_sure_name.Text = Language.GetTextByLanguageId(75);
                }
                else if (ArenaData.Ins.curClickArenaVo.state == ArenaTaskProgressState.Pass)
                {
                    lbl_sure_name.Text = Language.GetTextByLanguageId(76);
                }
                lbl_title_name.Text = ArenaData.Ins.curClickArenaVo.configVo.name;
                // Clearing first keeps reopening for another stage from appending to the old
                // entries; a null brushIdList leaves the list empty and skips Reposition.
                spl_items.ClearItem();
                List<int> brushIDList = ArenaData.Ins.curClickArenaVo.configVo.brushIdList;
                if (brushIDList != null)
                {
                    for (int i = 0; i < brushIDList.Count; i++)
                    {
                        ComponentArenaInfoItem item = spl_items.AddItem<ComponentArenaInfoItem>();
                        item.RefreshUI(brushIDList[i]);
                    }
                    spl_items.Reposition(true);
                }
            }

        }

    }

}
