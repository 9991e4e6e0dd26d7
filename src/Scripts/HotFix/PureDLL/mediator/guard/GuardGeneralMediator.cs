/*
 * Lets the player pick a general and a duration for one guard position and send it. GuardMediator
 * calls ShowGuardGeneralList with the position and the eligible generals. That opens the window
 * and fills the portrait checkboxes; checking one sets selectGeneralVo and redraws the stats and
 * rewards. Duration checkboxes set the one-based selectDurationIndex and redraw the rewards.
 * ShowAward and GuardBtnClick compute the same cost from hit points, command and hours, so the
 * shown cost is the amount checked on the guard button, after which GuardData sends the add
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using L = Language;

public class GuardGeneralMediator : BaseMediator
{
    CButton btn_close;
    CScrollPanel spl_general_list;
    CSprite sp_general_border, sp_general_image;
    CLabel lbl_general_name;
    CSprite sp_general_grant_border, sp_general_type;
    CGrid grid_general_star;
    CSprite sp_general_star_01, sp_general_star_02, sp_general_star_03;
    CLabel lbl_general_atk, lbl_general_def, lbl_general_hp, lbl_general_command;
    CScrollPanel spl_award_item;
    CCheckbox cb_duration_1;
    CLabel lbl_duration_1;
    CCheckbox cb_duration_2;
    CLabel lbl_duration_2;
    CCheckbox cb_duration_3;
    CLabel lbl_duration_3;
    CButton btn_guard;
    CLabel lbl_guard_cost;

    CLabel lbl_d_title, lbl_d_starLevel, lbl_d_atk, lbl_d_def, lbl_d_hp, lbl_d_command, lbl_d_award, lbl_d_duration, lbl_d_send;

    /// <summary>
    /// Zero-based guard position being filled, sent as the request's position.
    /// </summary>
    private int currentPositionIndex;
    /// <summary>
    /// One-based duration choice, 1 to 3. It is used minus one to index GuardDurationArr and is
    /// sent as timeIndex.
    /// </summary>
    private int selectDurationIndex;
    /// <summary>
    /// Null until a portrait is checked; ShowAward and ShowGuardGeneralInfo do nothing while it is
    /// null.
    /// </summary>
    private GeneralVo selectGeneralVo;
    /// <summary>
    /// Button that opened this window, handed on to the consume check in GuardBtnClick.
    /// </summary>
    private CButton selectButton;

    /// <summary>
    /// Star sprites in display order, filled in Init and passed to GeneralData.SetStar.
    /// </summary>
    CSprite[] starArr = new CSprite[3];
    /// <summary>
    /// Group list shared by the portrait checkboxes; it is cleared before each new list is built.
    /// </summary>
    private List<CCheckbox> generalCheckboxList = new List<CCheckbox>();
    private List<CCheckbox> durationCheckboxList = new List<CCheckbox>();
    /// <summary>
    /// Lets GeneralStateChange map a changed checkbox back to its GeneralVo.
    /// </summary>
    private List<ComponentGuardGeneralPortraitView> viewList = new List<ComponentGuardGeneralPortraitView>();

    public GuardGeneralMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/guard/panel_guard_general");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general_list = panel.GetCom("(ScrollPanel)spl_general_list") as CScrollPanel;
        sp_general_border = panel.GetCom("(Sprite)sp_general_border") as CSprite;
        sp_general_image = panel.GetCom("(Sprite)sp_general_image") as CSprite;
        lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
        sp_general_grant_border = panel.GetCom("(Sprite)sp_general_grant_border") as CSprite;
        sp_general_type = panel.GetCom("(Sprite)sp_general_type") as CSprite;
        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;
        lbl_general_atk = panel.GetCom("(Label)lbl_general_atk") as CLabel;
        lbl_general_def = panel.GetCom("(Label)lbl_general_def") as CLabel;
        lbl_general_hp = panel.GetCom("(Label)lbl_general_hp") as CLabel;
        lbl_general_command = panel.GetCom("(Label)lbl_general_command") as CLabel;
        spl_award_item = panel.GetCom("(ScrollPanel)spl_award_item") as CScrollPanel;
        cb_duration_1 = panel.GetCom("(Checkbox)cb_duration_1") as CCheckbox;
        lbl_duration_1 = panel.GetCom("(Label)lbl_duration_1") as CLabel;
        cb_duration_2 = panel.GetCom("(Checkbox)cb_duration_2") as CCheckbox;
        lbl_duration_2 = panel.GetCom("(Label)lbl_duration_2") as CLabel;
        cb_duration_3 = panel.GetCom("(Checkbox)cb_duration_3") as CCheckbox;
        lbl_duration_3 = panel.GetCom("(Label)lbl_duration_3") as CLabel;
        btn_guard = panel.GetCom("(Button)btn_guard") as CButton;
        lbl_guard_cost = panel.GetCom("(Label)lbl_guard_cost") as CLabel;

        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_starLevel = panel.GetCom("(Label)lbl_d_starLevel") as CLabel;
        lbl_d_atk = panel.GetCom("(Label)lbl_d_atk") as CLabel;
        lbl_d_def = panel.GetCom("(Label)lbl_d_def") as CLabel;
        lbl_d_hp = panel.GetCom("(Label)lbl_d_hp") as CLabel;
        lbl_d_command = panel.GetCom("(Label)lbl_d_command") as CLabel;
        lbl_d_award = panel.GetCom("(Label)lbl_d_award") as CLabel;
        lbl_d_duration = panel.GetCom("(Label)lbl_d_duration") as CLabel;
        lbl_d_send = panel.GetCom("(Label)lbl_d_send") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(82);
        // InitDefault writes captions into fields set by GetCom, so it must run after it.
        InitDefault();

        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;

        durationCheckboxList.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        // All three duration checkboxes share one group list and one handler, which tells them
        // apart by reference.
        cb_duration_1.SetGroup(durationCheckboxList);
        cb_duration_1.SetStateChange(DurationStateChange);
        cb_duration_2.SetGroup(durationCheckboxList);
        cb_duration_2.SetStateChange(DurationStateChange);
        cb_duration_3.SetGroup(durationCheckboxList);
        cb_duration_3.SetStateChange(DurationStateChange);

        btn_close.SetClickDelegate(Close);
        btn_guard.SetClickDelegate(GuardBtnClick);
    }

    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(692);
        lbl_d_starLevel.Text = Language.GetTextByLanguageId(693);
        lbl_d_atk.Text = Language.GetTextByLanguageId(671);
        lbl_d_def.Text = Language.GetTextByLanguageId(672);
        lbl_d_hp.Text = Language.GetTextByLanguageId(673);
        lbl_d_command.Text = Language.GetTextByLanguageId(694);
        lbl_d_award.Text = Language.GetTextByLanguageId(695);
        lbl_d_duration.Text = Language.GetTextByLanguageId(696);
        lbl_d_send.Text = Language.GetTextByLanguageId(697);
    }


    /// <summary>
    /// Fixed sizes for Korean text; only the four stat captions change.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_d_atk.FontSize = 20;
        lbl_d_def.FontSize = 20;
        lbl_d_hp.FontSize = 20;
        lbl_d_command.FontSize = 20;
    }

    /// <summary>
    /// Clears selection and position state on the first open.
    /// </summary>
    protected override void FirstOpen()
    {
        viewList.Clear();
        currentPositionIndex = 0;
        selectDurationIndex = 0;
        selectGeneralVo = null;
        selectButton = null;

        // Duration 1 is the default choice.
        cb_duration_1.IsChecked = true;
        // Durations are stored in seconds and shown in hours: 7200 gives "2" and 5400 gives "1.5",
        // followed by the unit text.
        lbl_duration_1.Text = (Singleton<CurConfigManager>.Ins.GuardDurationArr[0] / 3600f) + Language.GetTextByLanguageId(253);
        lbl_duration_2.Text = (Singleton<CurConfigManager>.Ins.GuardDurationArr[1] / 3600f) + Language.GetTextByLanguageId(253);
    }

    public override void Open()
    {
        base.Open();

        // 等级检查
        if (RoleData.Ins.GetCurRole().vipLevel >= Singleton<CurConfigManager>.Ins.GuardThirdDurationVipLevel)
        {
            // Duration 3 is rechecked on every Open against the current VIP level, while durations
            // 1 and 2 are labelled only on the first open.
            lbl_duration_3.Text = (Singleton<CurConfigManager>.Ins.GuardDurationArr[2] / 3600f) + Language.GetTextByLanguageId(253);
            cb_duration_3.Enabled = true;
        }
        else
        {
            // The label shows "VIP", the required level and a newline before text 515, and the
            // checkbox cannot be chosen.
            lbl_duration_3.Text = "VIP" + Singleton<CurConfigManager>.Ins.GuardThirdDurationVipLevel + "\n" + Language.GetTextByLanguageId(515);
            cb_duration_3.Enabled = false;
        }
    }

    private void GuardBtnClick(CButton source)
    {
        // Example: hp 1000 and command 50 give force 50000, and 7200 seconds is 2 hours. With
        // GuardCostParm 0.5 the cost is 50000 / 10 * 2 * 0.5 = 5000, truncated to int. This must
        // match ShowAward's formula.
        int durationTime = Singleton<CurConfigManager>.Ins.GuardDurationArr[selectDurationIndex - 1];
        int force = selectGeneralVo.GetHp() * selectGeneralVo.GetCommand();
        float hour = durationTime / 3600f;
        float stoneNum = force / 10f * hour * Singleton<CurConfigManager>.Ins.GuardCostParm;
        // The first delegate runs when the check passes: it closes this window and sends the
        // general type, zero-based position and one-based duration. The second delegate closes
        // both this window and GuardMediator.
        MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
        {
            Close(null);
            GuardData.Ins.SendAddGuardGeneral(selectGeneralVo.type, currentPositionIndex, selectDurationIndex);
        }, 1000003, (int)stoneNum, delegate
         {
             Close(null);
             MediatorManager.Ins.GetBaseMediator<GuardMediator>().Close(null);
         }, false, string.Empty, string.Empty, CloseSacOpenMediatorType.GuardMediator, selectButton);
    }

    /// <summary>
    /// Only a check (state true) changes the selection; the unchecked event of the previous
    /// portrait is ignored.
    /// </summary>
    private void GeneralStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            foreach (ComponentGuardGeneralPortraitView view in viewList)
            {
                if (checkbox == view.cb_general)
                {
                    selectGeneralVo = view.generalVo;
                    ShowGuardGeneralInfo();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps the checkbox to 1, 2 or 3, then redraws the rewards; ShowAward does nothing until a
    /// general is selected.
    /// </summary>
    private void DurationStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            if (checkbox == cb_duration_1)
            {
                selectDurationIndex = 1;
            }
            else if (checkbox == cb_duration_2)
            {
                selectDurationIndex = 2;
            }
            else if (checkbox == cb_duration_3)
            {
                selectDurationIndex = 3;
            }
            ShowAward();
        }
    }

    public void ShowGuardGeneralList(int positionIndex, List<GeneralVo> list, CButton source)
    {
        // Open runs first, so the duration 3 rules are applied before the list is rebuilt.
        Open();

        selectButton = source;

        currentPositionIndex = positionIndex;

        // Old portraits, group members and views are dropped, so the new list starts with no
        // selection.
        selectGeneralVo = null;
        spl_general_list.ClearItem();
        generalCheckboxList.Clear();
        viewList.Clear();
        foreach (GeneralVo vo in list)
        {
            ComponentGuardGeneralPortraitView view = spl_general_list.AddItem<ComponentGuardGeneralPortraitView>();
            view.generalVo = vo;
            view.cb_general.SetGroup(generalCheckboxList);
            view.cb_general.SetStateChange(GeneralStateChange);
            view.UpdateInfo();
            viewList.Add(view);
        }
        if (viewList.Count > 0)
        {
            // Checking the first portrait gives a default selection; an empty list leaves
            // selectGeneralVo null.
            viewList[0].cb_general.IsChecked = true;
        }
        spl_general_list.Reposition(true);
    }

    private void ShowGuardGeneralInfo()
    {
        if (selectGeneralVo != null)
        {
            // The border sprite name ends in the rarity's enum value, so rarity 3 gives
            // "border_ty_0001_03".
            sp_general_border.SetSpriteName("border_ty_0001_0" + (int)selectGeneralVo.configVo.eGeneralRare);
            sp_general_image.SetSpriteName("touxiang_" + selectGeneralVo.configVo.headsculpture);
            lbl_general_name.Text = selectGeneralVo.configVo.name;
            // 授勋状态，1--无授勋 2--有授勋
            if (selectGeneralVo.messageVo.grantState == 2)
            {
                sp_general_grant_border.SetSpriteName("border_wj_0005_02");
            }
            else
            {
                sp_general_grant_border.SetSpriteName("border_wj_0005_01");
            }
            sp_general_type.SetSpriteName(selectGeneralVo.configVo.armyIcon);
            GeneralData.Ins.SetStar(starArr, grid_general_star, selectGeneralVo.configVo.advancedLevel);
            lbl_general_atk.Text = selectGeneralVo.GetAtk().ToString();
            lbl_general_def.Text = selectGeneralVo.GetDef().ToString();
            lbl_general_hp.Text = selectGeneralVo.GetHp().ToString();
            lbl_general_command.Text = selectGeneralVo.GetCommand().ToString();

            // Rewards depend on the general, so they are redrawn along with it.
            ShowAward();
        }
    }

    private void ShowAward()
    {
        if (selectGeneralVo != null)
        {
            // The reward list is rebuilt from scratch on each call.
            spl_award_item.ClearItem();
            // Guard config is keyed by the general's quality, not by position.
            GuardConfigVo configVo = ConfigManager.Ins.Get<GuardConfigVo>(selectGeneralVo.configVo.quality);

            int durationTime = Singleton<CurConfigManager>.Ins.GuardDurationArr[selectDurationIndex - 1];
            int force = selectGeneralVo.GetHp() * selectGeneralVo.GetCommand();
            float hour = durationTime / 3600f;
            // Example: force 50000, 2 hours and exp_guarp 0.1 give 10000 role experience. Military
            // experience is hours times configVo.military, e.g. 2 * 30 = 60. Both are truncated to
            // int.
            float exp_guarp = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level).exp_guarp;

            float roleExp = force * hour * exp_guarp;
            ComponentItemView v1 = spl_award_item.AddItem<ComponentItemView>();
            v1.ShowItem(1000006, (int)roleExp, 0.8f, string.Empty, 0);

            float militaryExp = hour * configVo.military;
            ComponentItemView v2 = spl_award_item.AddItem<ComponentItemView>();
            v2.ShowItem(1000007, (int)militaryExp, 0.8f, string.Empty, 0);

            Dictionary<int, int> itemDic;
            // Choices 1 and 2 pick their own item table; any other value, including 3, falls
            // through to the third.
            if (selectDurationIndex == 1)
            {
                itemDic = configVo.dicItemId_Num_1;
            }
            else if (selectDurationIndex == 2)
            {
                itemDic = configVo.dicItemId_Num_2;
            }
            else
            {
                itemDic = configVo.dicItemId_Num_3;
            }
            foreach (int key in itemDic.Keys)
            {
                ComponentItemView view = spl_award_item.AddItem<ComponentItemView>();
                view.ShowItem(key, itemDic[key], 0.8f, string.Empty, 0);
            }

            spl_award_item.Reposition(true);

            // Same cost formula as GuardBtnClick; the truncated value is passed to
            // Language.GetBigValueString.
            float stoneNum = force / 10f * hour * Singleton<CurConfigManager>.Ins.GuardCostParm;
            lbl_guard_cost.Text = Language.GetBigValueString((int)stoneNum);
        }
    }
}
