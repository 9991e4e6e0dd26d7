/*
 * Popup showing what a guard has earned so far. It shows the general's name, the elapsed guard
 * time, two amounts computed from that time (shown as items 1000006 and 1000007) and the possible
 * item awards for the duration tier reached. ShowAward stores the GuardVo, opens the window, fills
 * both scroll lists and then sizes the background to the sections shown. Update refreshes the
 * elapsed time each frame and closes the popup once the guard duration has run out. Init fetches
 * the components, hooks the mask and close button to Close, and sets the fixed captions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class GuardAwardMediator : BaseMediator
{
    #region MyRegion

    private CSprite sp_bg;
    private CTable tb_popup;
    private CGameObject go_title;
    private CLabel lbl_title;
    private CButton btn_close;

    private CGameObject go_guard_info;
    private CLabel lbl_guard_general_name;
    private CLabel lbl_guard_time;

    private CGameObject go_award;
    private CScrollPanel spl_award;

    private CGameObject go_award_probably;
    private CScrollPanel spl_award_probably;

    private CLabel lbl_d_name;
    private CLabel lbl_d_time;
    private CLabel lbl_d_award;
    private CLabel lbl_d_probably;

    private GuardVo guardVo;


    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/guard/panel_guard_award");
    }

    protected override void GetCom()
    {
        sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
        tb_popup = panel.GetCom("(Table)tb_popup") as CTable;
        go_title = panel.GetCom("(GameObject)go_title");
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        go_guard_info = panel.GetCom("(GameObject)go_guard_info");
        lbl_guard_general_name = panel.GetCom("(Label)lbl_guard_general_name") as CLabel;
        lbl_guard_time = panel.GetCom("(Label)lbl_guard_time") as CLabel;
        go_award = panel.GetCom("(GameObject)go_award");
        spl_award = panel.GetCom("(ScrollPanel)spl_award") as CScrollPanel;
        go_award_probably = panel.GetCom("(GameObject)go_award_probably");
        spl_award_probably = panel.GetCom("(ScrollPanel)spl_award_probably") as CScrollPanel;
        lbl_d_name = panel.GetCom("(Label)lbl_d_name") as CLabel;
        lbl_d_time = panel.GetCom("(Label)lbl_d_time") as CLabel;
        lbl_d_award = panel.GetCom("(Label)lbl_d_award") as CLabel;
        lbl_d_probably = panel.GetCom("(Label)lbl_d_probably") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(60);

        // Tapping the mask outside the popup closes it, the same as the close button.
        maskView.btn_mask.SetClickDelegate(Close);
        btn_close.SetClickDelegate(Close);

        InitDefault();
    }

    private void InitDefault()
    {
        lbl_title.Text = Language.GetTextByLanguageId(687);
        lbl_d_name.Text = Language.GetTextByLanguageId(688);
        lbl_d_time.Text = Language.GetTextByLanguageId(689);
        lbl_d_award.Text = Language.GetTextByLanguageId(690);
        lbl_d_probably.Text = Language.GetTextByLanguageId(691);
    }

    public override void Update(float deltaTime)
    {
        // Elapsed time since the guard started, recomputed from server time every frame.
        TimeSpan tmpTimeSpan = Game.Ins.serverTime - guardVo.messageVo.startGuardTime;
        lbl_guard_time.Text = Const.GetColorString(GameUtil.GetTimeString((int)tmpTimeSpan.TotalSeconds),"2af00f");

        int tmpGuardDuration = guardVo.messageVo.guardTimeDuration - (int)tmpTimeSpan.TotalSeconds;
        // Closes once whole elapsed seconds exceed the duration; for example, a duration of 3600
        // closes at 3601 elapsed seconds.
        if (tmpGuardDuration < 0)
        {
            Close(null);
        }
    }

    #endregion

    public void ShowAward(GuardVo messageVo)
    {
        guardVo = messageVo;
        // guardVo is stored regardless, but nothing opens unless the guard, its message and the
        // general are all found.
        if (guardVo != null && guardVo.messageVo != null)
        {
            GeneralVo tmpGeneralVo = GeneralData.Ins.GetGeneral(guardVo.messageVo.generalType);
            if (tmpGeneralVo != null)
            {
                Open();
                lbl_guard_general_name.Text = Const.GetColorString(tmpGeneralVo.configVo.name, Const.GetRareColorStr(tmpGeneralVo.configVo.eGeneralRare));

                TimeSpan tmpTimeSpan = Game.Ins.serverTime - guardVo.messageVo.startGuardTime;
                lbl_guard_time.Text = Const.GetColorString(GameUtil.GetTimeString((int)tmpTimeSpan.TotalSeconds), "2af00f");

                // The popup height starts from the three sections that are always shown.
                int tmpOpenedItemTableHeight = go_title.GetWidget().height + go_guard_info.GetWidget().height + go_award.GetWidget().height;
                spl_award.ClearItem();
                // The guard config row is keyed by the general's quality.
                GuardConfigVo tmpGuardConfigVo = ConfigManager.Ins.Get<GuardConfigVo>(tmpGeneralVo.configVo.quality);

                int tmpSeconds = (int)tmpTimeSpan.TotalSeconds;
                // Experience = hp * command * hours * the level row's exp_guarp * expRate.
                // Example: hp 100, command 50, 7200 s (2 h) and exp_guarp 1.5 give 15000, which is
                // then multiplied by expRate and truncated to int for display.
                int tmpHpTimesCommand = tmpGeneralVo.GetHp() * tmpGeneralVo.GetCommand();
                float tmpHour = tmpSeconds / 3600f;
                float tmpPlayerExp = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level).exp_guarp;
                float tmpExp = tmpHpTimesCommand * tmpHour * tmpPlayerExp;
                RoleMessageVo tmpRoleMessageVo = RoleData.Ins.GetCurRole();
                if (tmpRoleMessageVo != null)
                {
                    tmpExp = tmpExp * tmpRoleMessageVo.expRate;
                }
                ComponentItemView tmpComponentItemView1 = spl_award.AddItem<ComponentItemView>();
                tmpComponentItemView1.ShowItem(1000006, (int)tmpExp);

                // Hours times the config's military value; for example, 2 h × 30 gives 60.
                float tmpMilitary = tmpHour * tmpGuardConfigVo.military;
                ComponentItemView tmpComponentItemView2 = spl_award.AddItem<ComponentItemView>();
                tmpComponentItemView2.ShowItem(1000007, (int)tmpMilitary);
                spl_award.Reposition(true);

                spl_award_probably.ClearItem();
                // Tiers are tested from the highest threshold down, so the longest tier reached
                // wins. Below GuardDurationArr[0] the dictionary stays empty and the section is
                // hidden. Example: thresholds 3600, 7200 and 14400 with 8000 s elapsed pick tier
                // 2.
                Dictionary<int, int> tmpAwardDic = new Dictionary<int, int>();
                if (tmpSeconds >= Singleton<CurConfigManager>.Ins.GuardDurationArr[2])
                {
                    tmpAwardDic = tmpGuardConfigVo.dicItemId_Num_3;
                }
                else if (tmpSeconds >= Singleton<CurConfigManager>.Ins.GuardDurationArr[1])
                {
                    tmpAwardDic = tmpGuardConfigVo.dicItemId_Num_2;
                }
                else if (tmpSeconds >= Singleton<CurConfigManager>.Ins.GuardDurationArr[0])
                {
                    tmpAwardDic = tmpGuardConfigVo.dicItemId_Num_1;
                }

                if (tmpAwardDic.Count > 0)
                {
                    // The possible-awards section adds to the height only when it is shown.
                    tmpOpenedItemTableHeight += go_award_probably.GetWidget().height;
                    go_award_probably.SetActive(true);
                    foreach (KeyValuePair<int, int> tmpKeyValuePair in tmpAwardDic)
                    {
                        ComponentItemView tmpComponentItemView = spl_award_probably.AddItem<ComponentItemView>();
                        tmpComponentItemView.ShowItem(tmpKeyValuePair.Key, tmpKeyValuePair.Value);
                    }
                }
                else
                {
                    go_award_probably.SetActive(false);
                }
                spl_award_probably.Reposition(true);
                // Width is fixed at 600 and height is the sum of the visible section heights. The
                // table is then repositioned to match.
                sp_bg.Size = new Vector2(600f, tmpOpenedItemTableHeight);
                tb_popup.Reposition();
            }
        }
    }

}
