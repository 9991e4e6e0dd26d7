/*
 * Shows the four guard positions and routes their buttons. FirstOpen builds four
 * ComponentGuardView items indexed 0 to 3 and adds ShowGuardTeam to GuardData.updateGuardDelegate.
 * As a result, every server team update redraws the views and red points; Open also redraws them.
 * Pressing an empty, unlocked position opens GuardGeneralMediator with the generals Filter allows,
 * and a recall asks for confirmation before sending.
 */
using System.Collections.Generic;
using UnityEngine;
using L = Language;

public class GuardMediator : BaseMediator
{
    CButton btn_help;
    CButton btn_close;
    CGrid grid_guard;

    private List<ComponentGuardView> guardViewList = new List<ComponentGuardView>();

    public GuardMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/guard/panel_guard");
    }

    protected override void GetCom()
    {
        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        grid_guard = panel.GetCom("(Grid)grid_guard") as CGrid;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(59);

        btn_close.SetClickDelegate(Close);
        btn_help.SetClickDelegate(HelpBtnClick);

        // 初始化动画
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f, false);
    }

    protected override void FirstOpen()
    {
        guardViewList.Clear();
        // Added with +=; GuardData.Reset clears the delegate.
        GuardData.Ins.updateGuardDelegate += ShowGuardTeam;

        grid_guard.ClearItem();
        for (int i = 0; i < 4; i++)
        {
            ComponentGuardView view = grid_guard.AddItem<ComponentGuardView>();
            view.index = i;
            // Both the position button and the guard button go to GuardBtnClick, which matches the
            // view by either one.
            view.btn_position.SetClickDelegate(GuardBtnClick);
            view.btn_guard.SetClickDelegate(GuardBtnClick);
            view.btn_recall.SetClickDelegate(RecallBtnClick);
            guardViewList.Add(view);
        }
        grid_guard.Reposition();
    }

    public override void Open()
    {
        base.Open();

        ShowGuardTeam();
    }

    /// <summary>
    /// Passes the elapsed time to every view's UpdateGuardTime.
    /// </summary>
    public override void Update(float deltaTime)
    {
        foreach (ComponentGuardView view in guardViewList)
        {
            view.UpdateGuardTime(deltaTime);
        }
    }

    void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.guard, (VoidDelegate)null, string.Empty, L.GetTextByLanguageId(516), 22);
    }

    public void GuardBtnClick(CButton source)
    {
        foreach (ComponentGuardView view in guardViewList)
        {
            if (source == view.btn_position || source == view.btn_guard)
            {
                // A click on an occupied position does nothing, but the loop still stops at the
                // matched view.
                if (view.guardVo == null)
                {
                    if (!view.unlock)
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(517));
                    }
                    else
                    {
                        // Filter applies the unrecruited, quality and fighting rules of
                        // GuardData.HasGuardRedPoint, but not its level and VIP check.
                        List<GeneralVo> list = Filter(view.index);
                        if (list.Count > 0)
                        {
                            MediatorManager.Ins.GetBaseMediator<GuardGeneralMediator>().ShowGuardGeneralList(view.index, list, source);
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(518));
                        }
                    }
                }
                break;
            }
        }
    }

    void RecallBtnClick(CButton source)
    {
        foreach (ComponentGuardView view in guardViewList)
        {
            if (source == view.btn_recall)
            {
                // The confirm delegate captures view, so the recall goes to the position that was
                // clicked.
                MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(519),
                    delegate
                {
                    GuardData.Ins.SendRecallGuardGeneral(view.index);
                },
                Language.GetTextByLanguageId(520));
                break;
            }
        }
    }

    private void ShowGuardTeam()
    {
        foreach (ComponentGuardView view in guardViewList)
        {
            // GetGuard returns null for an empty position and logs it.
            view.guardVo = GuardData.Ins.GetGuard(view.index);
            view.UpdateInfo();
        }

        RefreshRedPoint();
    }

    private List<GeneralVo> Filter(int index)
    {
        List<GeneralVo> list = new List<GeneralVo>();
        // The config id is the position plus one. With no config, every general is offered,
        // recruited or not.
        GuardUnlockConfigVo configVo = ConfigManager.Ins.Get<GuardUnlockConfigVo>(index + 1);
        if (configVo != null)
        {
            foreach (GeneralVo generalVo in GeneralData.Ins.GetGeneralList())
            {
                if (generalVo.messageVo.state == 0)      // 未被征召
                {
                    if (generalVo.configVo.quality >= configVo.quality
                        && generalVo.GetFighting() >= configVo.fighting) //品质、战力条件
                    {
                        list.Add(generalVo);
                    }
                }
            }
        }
        else
        {
            foreach (GeneralVo generalVo in GeneralData.Ins.GetGeneralList())
            {
                list.Add(generalVo);
            }
        }
        return list;
    }

    private void RefreshRedPoint()
    {
        foreach (ComponentGuardView view in guardViewList)
        {
            // Applies GuardData's rule to each position from 0 to 3.
            if (GuardData.Ins.HasGuardRedPoint(view.index))
            {
                view.sp_redpoint_btn_guard.SetActive(true);
            }
            else
            {
                view.sp_redpoint_btn_guard.SetActive(false);
            }
        }
    }

}
