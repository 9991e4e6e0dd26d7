/*
 * Renders one row of the vitality task list and sends the player to the feature that advances that
 * task. RefreshItem copies a VitalityVo into the labels and stores curTaskId. BtnClickTaskState
 * later switches on that id. Depending on the case, it opens a window, first closes the vitality
 * window when heading to the city or world, or shows a tip with the unlock level when the role's
 * level is too low. Rows whose progress has reached the config number hide the go button and show
 * a finish icon instead.
 */
using UnityEngine;

public class ComponentVitalityView : BaseComponentView
{
    public CLabel lbl_task_name;

    public CSprite sp_icon;

    public CLabel lbl_task_progress_value;

    public CLabel lbl_vitality_Total_value;

    public CButton btn_task_state;

    public CLabel lbl_go;

    public CSprite sp_finish_icon;

    /// <summary>
    /// Task id of the row. RefreshItem writes it, and BtnClickTaskState uses it as the switch key,
    /// matching ActivityConfigVo ids.
    /// </summary>
    public int curTaskId;

    protected override void GetCom()
    {
        lbl_task_name = panel.GetCom("(Label)lbl_task_name") as CLabel;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_task_progress_value = panel.GetCom("(Label)lbl_task_progress_value") as CLabel;
        lbl_vitality_Total_value = panel.GetCom("(Label)lbl_vitality_Total_value") as CLabel;
        btn_task_state = panel.GetCom("(Button)btn_task_state") as CButton;
        sp_finish_icon = panel.GetCom("(Sprite)sp_finish_icon") as CSprite;
        lbl_go = panel.GetCom("(Label)lbl_go") as CLabel;
    }
    /// <summary>
    /// Sets the go-button text once from language id 17. The per-row data is filled later by
    /// RefreshItem.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        lbl_go.Text = Language.GetTextByLanguageId(17);
    }

    //韩文版字体
    public override void InitFontSettingKorea()
    {
        lbl_task_name.FontSize = 20;
        lbl_task_progress_value.FontSize = 20;
        lbl_vitality_Total_value.FontSize = 18;
        lbl_go.FontSize = 24;
    }

    /// <summary>
    /// Does nothing when there is no current role. Each level-gated case compares the role's level
    /// with an unlock level from CurConfigManager (CountryWarData for case 13), then either opens
    /// the window or shows a tip. For example, with EquipOpenPlayerLevel 10, a level 9 role gets
    /// text 65 with "10" filled in.
    /// </summary>
    public void BtnClickTaskState(CButton resource)
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            switch (curTaskId)
            {
                case 1:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(65, Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel.ToString()));
                    }
                    break;
                case 2:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(66, Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel.ToString()));
                    }
                    break;
                case 3:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(67, Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel.ToString()));
                    }
                    break;
                case 4:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(68, Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel.ToString()));
                    }
                    break;
                // Destinations in the city or on the world map close the vitality window before
                // switching view.
                case 5:
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                    MediatorManager.Ins.OpenBuilding();
                    break;
                // Opens the world map, then centres it on the city id that WorldMapMediator
                // reports. GoToAttackCity skips id 0.
                case 6:
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                    MediatorManager.Ins.OpenWorld();
                    GoToAttackCity(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().GetNationAttackCityId());
                    break;
                case 7:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(69, Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel.ToString()));
                    }
                    break;
                // Cases 8 and 15 take the same route to the military exploits screen.
                case 8:
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().BtnClickMilitary(null);
                    break;
                case 9:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.TavernOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(70, Singleton<CurConfigManager>.Ins.TavernOpenPlayerLevel.ToString()));
                    }
                    break;
                case 10:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(71, Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel.ToString()));
                    }
                    break;
                // Uses the same unlock level as case 4, but calls SetCurEFunctionType(false)
                // instead of Open, and the tip uses language id 72.
                case 11:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(72, Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel.ToString()));
                    }
                    break;
                case 12:
                    // Cases 12, 13 and 16 show fixed tip strings with no level filled in.
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.FlagOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<FlagMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator("军旗系统暂未开启");
                    }
                    break;
                // Opens the world before the country-war window, and leaves the vitality window
                // open.
                case 13:
                    if (roleMessageVo.level >= CountryWarData.Ins.countryWarOpenPlayerLevel)
                    {
                        MediatorManager.Ins.OpenWorld();
                        MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator("国战系统暂未开启");
                    }
                    break;
                case 14:
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                    MediatorManager.Ins.OpenWorld();
                    // Looks up auto-affair progress after the world opens. If there is no entry or
                    // its city id is 0, the map stays where it is.
                    GoveAffProgressInfoMessageVo goveAffProgressInfoMessageVo = WorldData.Ins.GetAutoAffairVo();

                    if (goveAffProgressInfoMessageVo != null && goveAffProgressInfoMessageVo.cityId != 0)
                    {
                        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(goveAffProgressInfoMessageVo.cityId, DirectArrowState.AffairDirect);
                    }
                    break;
                case 15:
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().BtnClickMilitary(null);
                    break;
                case 16:
                    if (roleMessageVo.level >= Singleton<CurConfigManager>.Ins.FiefOpenPlayerLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator("封地系统暂未开启");
                    }
                    break;
                // The only task case besides 5, 6, 8, 14 and 15 with no level gate.
                case 17:
                    MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
                    break;
                // Unknown ids are only logged; no window or tip is shown.
                default:
                    LogUtil.Log_soltenor("没有此活跃任务id：" + curTaskId);
                    break;
            }
            
        }
    }

    /// <summary>
    /// Returns on null. Otherwise it needs activityConfigVo and messageVo to be set, since both are
    /// read without checks.
    /// </summary>
    public void RefreshItem(VitalityVo vitalityVo)
    {
        if (vitalityVo == null)
        {
            return;
        }

        curTaskId = vitalityVo.taskId;

        lbl_task_name.Text = vitalityVo.activityConfigVo.require;

        // Appends language text 73 after the active points the task is worth.
        lbl_vitality_Total_value.Text = vitalityVo.activityConfigVo.active + Language.GetTextByLanguageId(73);

        sp_icon.SetSpriteName(vitalityVo.activityConfigVo.icon);

        // An unfinished task shows "progress/number" in white, for example 2/5, with the go
        // button. A finished one shows number/number, so progress 7 with number 5 reads 5/5, and
        // the finish icon replaces the button.
        if (vitalityVo.messageVo.progress < vitalityVo.activityConfigVo.number)
        {
            lbl_task_progress_value.Text = vitalityVo.messageVo.progress + "/" + vitalityVo.activityConfigVo.number;
            lbl_task_progress_value.SetColor(new Color(1.0f, 1.0f, 1.0f));

            btn_task_state.SetActive(true);
            sp_finish_icon.SetActive(false);
        }
        else
        {
            lbl_task_progress_value.Text = vitalityVo.activityConfigVo.number + "/" + vitalityVo.activityConfigVo.number;
            // A green tint, about (85, 185, 120) on a 0 to 255 scale.
            lbl_task_progress_value.SetColor(new Color(0.33333333333f, 0.7254902f, 0.470588235f));

            btn_task_state.SetActive(false);
            sp_finish_icon.SetActive(true);
        }
    }

    /// <summary>
    /// Id 0 means there is no target and the map is left unchanged. Any other id centres the map on
    /// that city with the city arrow.
    /// </summary>
    public void GoToAttackCity(int TownID)
    {
        if (TownID == 0)
        {
            return;
        }
        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(TownID, DirectArrowState.CityDirect);
    }
}
