/*
 * Shows one military technology's name, icon, level, current and next effect, and either its
 * upgrade cost or its lock requirement, and sends the upgrade request for it. Show stores the type
 * and redraws. FirstOpen subscribes UpdateBuildingTechnology to updateMilitaryTechnologyDelegate,
 * so the panel redraws whenever military levels change, for example after an upgrade reply goes
 * through UpdateMilitaryTechnology. The upgrade button sends only the type; the new level appears
 * once that reply fires the delegate.
 */
using UnityEngine;

public class BuildingTechnologyInfoMediator : BaseMediator {

    private CLabel lbl_technology_name;
    private CButton btn_close;
    private CSprite sp_technology_image;
    private CLabel lbl_technology_level;
    private CLabel lbl_technology_effect_current;
    private CLabel lbl_technology_effect_next;
    private CLabel lbl_technology_cost;
    private CButton btn_technology_lvlup;
    private CLabel lbl_d_cur;
    private CLabel lbl_d_next;
    private CLabel lbl_d_lvlup;

    /// <summary>
    /// Military type key (config id / 100) of the technology on display; FirstOpen sets it to 0 and
    /// Show sets the real value.
    /// </summary>
    private int curTechType;

    public BuildingTechnologyInfoMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/building/technology/panel_building_technology_info");
    }

    protected override void GetCom()
    {
        lbl_technology_name = panel.GetCom("(Label)lbl_technology_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        sp_technology_image = panel.GetCom("(Sprite)sp_technology_image") as CSprite;
        lbl_technology_level = panel.GetCom("(Label)lbl_technology_level") as CLabel;
        lbl_technology_effect_current = panel.GetCom("(Label)lbl_technology_effect_current") as CLabel;
        lbl_technology_effect_next = panel.GetCom("(Label)lbl_technology_effect_next") as CLabel;
        lbl_technology_cost = panel.GetCom("(Label)lbl_technology_cost") as CLabel;
        btn_technology_lvlup = panel.GetCom("(Button)btn_technology_lvlup") as CButton;
        lbl_d_cur = panel.GetCom("(Label)lbl_d_cur") as CLabel;
        lbl_d_next = panel.GetCom("(Label)lbl_d_next") as CLabel;
        lbl_d_lvlup = panel.GetCom("(Label)lbl_d_lvlup") as CLabel;
        
    }

    protected override void Init()
    {
        GetCom();

        SetFix(20);
        InitDefault();

        // The mask and the close button both just close the panel.
        maskView.btn_mask.SetClickDelegate(Close);
        btn_close.SetClickDelegate(Close);
        btn_technology_lvlup.SetClickDelegate(TechnologyLevelUpBtnClick);
    }

    private void InitDefault()
    {
        lbl_d_cur.Text = Language.GetTextByLanguageId(714); //当前加成
        lbl_d_next.Text = Language.GetTextByLanguageId(715);//下级加成
        lbl_d_lvlup.Text = Language.GetTextByLanguageId(502); //升级
    }

    protected override void FirstOpen()
    {
        curTechType = 0;
        // Subscribed with +=; BuildingTechnologyData.Reset sets the delegate to null, which drops
        // this subscription.
        BuildingTechnologyData.Ins.updateMilitaryTechnologyDelegate += UpdateBuildingTechnology;
    }

    private void TechnologyLevelUpBtnClick(CButton source)
    {
        // Sends the type only; the panel is redrawn when the reply fires the delegate, not here.
        BuildingTechnologyData.Ins.SendUpgradeTechnology(curTechType);
    }

    public void Show(int techType)
    {
        Open();
        // Assigned after Open, so any reset of curTechType during opening, such as FirstOpen's,
        // cannot overwrite it.
        curTechType = techType;
        UpdateBuildingTechnology();
    }

    private void UpdateBuildingTechnology()
    {
        // Null for an unknown type (logged by the data class), in which case the panel keeps its
        // previous contents.
        MilitaryTechnologyVo vo = BuildingTechnologyData.Ins.GetMilitaryTechnologyVo(curTechType);
        if (vo != null)
        {
            // At level 0 vo.id is type*100+1, so name and icon come from the level-1 row even
            // before the first research.
            BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
            if (techConfig != null)
            {
                lbl_technology_name.Text = techConfig.name;
                sp_technology_image.SetSpriteName(techConfig.icon);
                // Example: level 2 of 5 shows "2/5".
                lbl_technology_level.Text = vo.level + "/" + vo.maxLevel;

                //科技系统条目名: 科技id=type*100+level :3105(typeId+等级)
                //当前加成
                BuildingTechnologyConfigVo curVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.type * 100 + vo.level);
                if (curVo != null)
                {
                    lbl_technology_effect_current.Text = curVo.effect;
                }
                else
                {
                    lbl_technology_effect_current.Text = Language.GetTextByLanguageId(154); //无
                }
                //下级加成
                BuildingTechnologyConfigVo nextVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.type * 100 + vo.level + 1);
                if (nextVo != null)
                {
                    lbl_technology_effect_next.Text = nextVo.effect;
                }
                else
                {
                    lbl_technology_effect_next.Text = Language.GetTextByLanguageId(154);   //"无";
                }

                //研究值
                if (vo.level >= vo.maxLevel)
                {
                    lbl_technology_cost.Text = Const.GetColorString(Language.GetTextByLanguageId(312), "fdc500");
                    btn_technology_lvlup.SetEnable(false);
                }
                else
                {
                    // isUnlock is read as last set on the entry, for example by CheckUnlock; this
                    // method does not refresh it.
                    if (vo.isUnlock)
                    {
                        //判读研究所建设等级条件是否满足
                        BuildingTechnologyConfigVo costVo = null;
                        // At level 0 vo.id already points at the level-1 row, which holds the
                        // first cost; otherwise vo.id is the current level, so vo.id + 1 is the
                        // next level's row, e.g. 3102 leads to 3103.
                        if (vo.level <= 0)
                        {
                            costVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                        }
                        else
                        {
                            costVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id + 1);
                        }
                        if (costVo != null)
                        {
                            // Text 409 is followed by the cost_point value in its own colour, and
                            // both are wrapped in an outer colour.
                            lbl_technology_cost.Text = Const.GetColorString(
                                Language.GetTextByLanguageId(409) + Const.GetColorString(costVo.cost_point.ToString(), "fdc500"), "bebeb7");
                        }
                        btn_technology_lvlup.SetEnable(true);
                    }
                    else
                    {
                        // A locked technology shows text 410 formatted with unlockLevel, the
                        // military building level it needs, and keeps the button disabled.
                        lbl_technology_cost.Text = Const.GetColorString(
                                Language.GetTextByLanguageId(410, vo.unlockLevel), "dd3030");
                        btn_technology_lvlup.SetEnable(false);
                    }    
                }
            }
        }
    }
}
