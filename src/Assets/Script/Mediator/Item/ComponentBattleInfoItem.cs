/*
 * Shows one row of the player-info power-up list, with a FightingConfigVo's name, description,
 * icon and progress, and its go button jumps to the screen that raises that kind of power. GetCom
 * binds the named child controls, Init sets the button caption, and RefreshUI fills the row from a
 * config id. The row's owner sets type, which BtnClickGo switches on.
 */
using UnityEngine;

public class ComponentBattleInfoItem : BaseComponentView
{
    public CSprite sp_left_icon;
    public CLabel lbl_player_name;
    public CButton btn_go;
    public CLabel lbl_go;
    public CLabel lbl_tip;
    public CProgressBar pb_value;
    public CLabel lbl_pb_num;

    /// <summary>
    /// Chooses the jump target in BtnClickGo; a value that is not handled there only logs.
    /// </summary>
    public BattleAddItemType type;

    protected override void GetCom()
    {
        sp_left_icon = panel.GetCom("(Sprite)sp_left_icon") as CSprite;
        lbl_player_name = panel.GetCom("(Label)lbl_player_name") as CLabel;
        btn_go = panel.GetCom("(Button)btn_go") as CButton;
        lbl_go = panel.GetCom("(Label)lbl_go") as CLabel;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        pb_value = panel.GetCom("(ProgressBar)pb_value") as CProgressBar;
        lbl_pb_num = panel.GetCom("(Label)lbl_pb_num") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        lbl_go.Text = Language.GetTextByLanguageId(17);
    }


    /// <summary>
    /// The player-info window is closed before the switch, so it closes even when no target screen
    /// is opened, as in the default case.
    /// </summary>
    public void BtnClickGo(CButton resource)
    {
        var generalVoList = GeneralData.Ins.GetGeneralList();
        MediatorManager.Ins.GetBaseMediator<PlayerInfoMediator>().Close();
        switch (type)
        {
            //主角升级，打开世界地图，跳转到可攻打城池位置
            case BattleAddItemType.MainManUpLevel:
                // The world-map jump happens only when BattleMgr's curSceneType is none; otherwise
                // the button only closes the player-info window.
                if (BattleMgr.Ins.curSceneType == ESceneType.none)
                {
                    // Opens the world only when the map is not already open, then centres it on
                    // the city returned by GetNationAttackCityId.
                    if (!MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
                    {
                        MediatorManager.Ins.OpenWorld();
                    }
                    int cityId = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().GetNationAttackCityId();
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(cityId, DirectArrowState.CityDirect);
                }
                break;
            //武将招募，打开武将招募界面
            case BattleAddItemType.GeneralRecruit:
                MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                break;
            //武将上阵，打开武将队伍布阵界面
            case BattleAddItemType.GeneralAdd:
                MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(true);
                break;
            case BattleAddItemType.Gem:
                MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
                break;
            //装备打造，判断是否有已经打造了的可升星的装备打开强化-升星界面，否则打开强化界面
            case BattleAddItemType.EquipBuild:
                // Any non-zero entry in any general's equipArr counts as owned equipment and opens
                // the star-up tab. The return skips the Create fallback below.
                for (int i = 0; i < generalVoList.Count; i++)
                {
                    for (int j = 0; j < generalVoList[i].messageVo.equipArr.Length; j++)
                    {
                        if (generalVoList[i].messageVo.equipArr[j] > 0)
                        {
                            MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.StarUp);
                            return;
                        }
                    }
                }
                MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Create);
                break;
            //装备强化，判断是否有已经打造了的可强化的装备打开强化界面，否则打开打造界面
            case BattleAddItemType.EquipStrength:
                // Same scan as for EquipBuild, but owned equipment opens the reinforce tab.
                for (int i = 0; i < generalVoList.Count; i++)
                {
                    for (int j = 0; j < generalVoList[i].messageVo.equipArr.Length; j++)
                    {
                        if (generalVoList[i].messageVo.equipArr[j] > 0)
                        {
                            MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Reinforce);
                            return;
                        }
                    }
                }
                MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Create);
                break;
            //武将好感上升，判断是否添加满好感，满了打开图鉴界面 否则打开武将队伍界面
            case BattleAddItemType.GeneralFaith:
                // isAllFull decides the target after the loop: true opens the handbook, and false
                // opens the team screen with SetCurEFunctionType(false).
                bool isAllFull = true;
                for (int i = 0; i < generalVoList.Count; i++)
                {
                    if (generalVoList[i].GetMaxLoyal() == 0)
                    {
                        isAllFull = true;
                        break;
                    }
                    else
                    {
                        if (generalVoList[i].messageVo.loyal < generalVoList[i].GetMaxLoyal())
                        {
                            isAllFull = false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                if (isAllFull)
                {
                    MediatorManager.Ins.GetBaseMediator<HandbookMediator>().Open();
                }
                else
                {
                    MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
                }
                break;
            //武器上升，打开战法界面
            case BattleAddItemType.WarCraft:
                MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                break;

            default:
                LogUtil.Log_chq("不存在该战斗力提升的item类型");
                break;
        }
    }

    /// <summary>
    /// Progress is shown as value/denominator on both the label and the bar. For type 1 the value
    /// is the current role's level, so level 12 with denominator 30 gives "12/30" and 0.4. Other
    /// types use the progressValue passed in. Nothing changes if the config id is not found.
    /// </summary>
    public void RefreshUI(int id ,int progressValue)
    {
        var fightingConfigVo = ConfigManager.Ins.Get<FightingConfigVo>(id);

        if (fightingConfigVo != null)
        {
            lbl_player_name.Text = fightingConfigVo.name;
            lbl_tip.Text = fightingConfigVo.describe;


            if (fightingConfigVo.type == 1 && RoleData.Ins.GetCurRole() != null)
            {
                var cur = RoleData.Ins.GetCurRole();
                lbl_pb_num.Text = cur.level + "/" + fightingConfigVo.denominator;
                pb_value.SetValue((float)cur.level / (float)fightingConfigVo.denominator);
            }
            else
            {
                lbl_pb_num.Text = progressValue + "/" + fightingConfigVo.denominator;
                pb_value.SetValue((float)progressValue / (float)fightingConfigVo.denominator);
            }

            sp_left_icon.SetSpriteName(fightingConfigVo.icon);
        }

    }

    /// <summary>
    /// 控制跳转按钮的表现
    /// </summary>
    public void ControlBtnEnable(bool isEnable)
    {
        btn_go.SetEnable(isEnable);
    }
}
