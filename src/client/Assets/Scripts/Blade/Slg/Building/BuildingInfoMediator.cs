/*
 * Shows a building's detail panel: its name, icon, description, attribute rows, the cost of the
 * next upgrade and an extend section whose requirement text depends on building type, extend level
 * and the configured level lists. Init looks up the widgets by name, sets the fixed caption and
 * wires the close, upgrade and extend buttons. ShowBuildingInfo or ShowExtendInfo opens the panel,
 * stores the building in currentBuildingVo and fills the widgets. The button handlers read that
 * stored building, so they act on whichever building was shown last.
 */
using NullSpace;
using System;
using System.Collections.Generic;
using System.Text;

public class BuildingInfoMediator: BaseMediator
{
    /// <summary>
    /// ”••È√˚◊÷
    /// </summary>
    private CLabel lbl_building_name;

    private CButton btn_close;

    private CSprite sp_building_icon;

    private CLabel lbl_building_desc;

    /// <summary>
    /// Ω®÷˛À˘ ÙŒƒ◊÷grid 
    /// </summary>
    private CGrid grid_building_attribute;

    private CGrid grid_btn;

    /// <summary>
    /// ”–Ãıº˛’˚º˛
    /// </summary>
    private CGameObject go_lvlup;

    private CGameObject go_lvlup_cost;

    private CSprite sp_lvlup_cost_icon;

    private CLabel lbl_lvlup_cost;

    private CButton btn_lvlup;

    /// <summary>
    /// ”–Ãıº˛’˚º˛
    /// </summary>
    private CGameObject go_extend;

    /// <summary>
    /// ¬˙◊„Ãıº˛¡Ÿ∞Ÿº∏º∂≤≈ø…“‘∫ÛºÃ–¯—ßœ∞
    /// </summary>
    private CLabel lbl_extend_desc;

    private CButton btn_extend;

    private CLabel lbl_extend;

    /// <summary>
    /// …˝º∂◊÷
    /// </summary>
    private CLabel lbl_d_lvlup;

    /// <summary>
    /// µ±«∞Ω®÷˛
    /// </summary>
    private BuildingVo currentBuildingVo;

    public BuildingInfoMediator()
    {

    }

    public override void LoadWin()
    {
        // The names passed to panel.GetCom in GetCom must exist in this prefab.
        this.LoadWinPrefab("panel/slg/building/panel_building_info");
    }

    protected override void GetCom()
    {
        // Each lookup key is the widget type in parentheses followed by its name. The as cast
        // yields null when the found component has another type, and the first later use of that
        // field would then throw.
        lbl_building_name = panel.GetCom("(Label)lbl_building_name") as CLabel;

        btn_close = panel.GetCom("(Button)btn_close") as CButton;

        sp_building_icon = panel.GetCom("(Sprite)sp_building_icon") as CSprite;

        lbl_building_desc = panel.GetCom("(Label)lbl_building_desc") as CLabel;

        grid_building_attribute = panel.GetCom("(Grid)grid_building_attribute") as CGrid;

        grid_btn = panel.GetCom("(Grid)grid_btn") as CGrid;

        // GameObject widgets are used as returned, without a cast.
        go_lvlup = panel.GetCom("(GameObject)go_lvlup");

        go_lvlup_cost = panel.GetCom("(GameObject)go_lvlup_cost");

        sp_lvlup_cost_icon = panel.GetCom("(Sprite)sp_lvlup_cost_icon") as CSprite;

        lbl_lvlup_cost = panel.GetCom("(Label)lbl_lvlup_cost") as CLabel;

        btn_lvlup = panel.GetCom("(Button)btn_lvlup") as CButton;

        go_extend = panel.GetCom("(GameObject)go_extend");

        lbl_extend_desc = panel.GetCom("(Label)lbl_extend_desc") as CLabel;

        btn_extend = panel.GetCom("(Button)btn_extend") as CButton;

        lbl_extend = panel.GetCom("(Label)lbl_extend") as CLabel;

        lbl_d_lvlup = panel.GetCom("(Label)lbl_d_lvlup") as CLabel;


    }

    protected override void Init()
    {
        // GetCom has to run first, because InitDefault and the click wiring dereference the fields
        // it fills.
        GetCom();

        this.SetFix(16);

        InitDefault();

        btn_close.SetClickDelegate(Close);

        btn_lvlup.SetClickDelegate(UpgradeBtnClick);

        btn_extend.SetClickDelegate(ExtendBtnClick);
    }

    /// <summary>
    /// ≥ı ºªØƒ¨»œ ˝æ›
    /// </summary>
    private void InitDefault()
    {
        // The level-up caption comes from language text 502 and is set only once, at init.
        lbl_d_lvlup.Text = Language.GetTextByLanguageId(502);
    }

    protected override void FirstOpen()
    {
        // Clears the stored building, so no building is held until one of the Show methods assigns
        // it.
        currentBuildingVo = null;
    }

    private void UpgradeBtnClick(CButton source)
    {
        // With no next sub-config there is nothing to upgrade to, and the click does nothing.
        if (currentBuildingVo != null && currentBuildingVo.nextSubConfigVo != null)
        {
            // Silver takes precedence over marble. For example, need_silver 0 and need_marble 300
            // checks item 1000004 for 300, while need_silver 50 checks 1000002 for 50 whatever the
            // marble cost.
            int targetConsumeId = currentBuildingVo.nextSubConfigVo.need_silver > 0 ? 1000002 : 1000004;

            int consumeNum = currentBuildingVo.nextSubConfigVo.need_silver > 0 ? currentBuildingVo.nextSubConfigVo.need_silver : currentBuildingVo.nextSubConfigVo.need_marble;

            // The upgrade request and the close run only inside the callback handed to
            // CheckConsumeItemIsEnough.
            MediatorManager.Ins.CheckConsumeItemIsEnough(delegate ()
            {
                // The callback reads the field currentBuildingVo when it runs, not a copy taken at
                // click time.
                BuildingData.Ins.SendBuildingUpgrade(currentBuildingVo.id);
                Close(null);
            }, targetConsumeId, consumeNum);
        }
    }

    private void ExtendBtnClick(CButton source)
    {
        if (currentBuildingVo != null)
        {
            // Military buildings close this panel and open the technology panel; every other type
            // passes the stored building to the extend panel's Show.
            if (currentBuildingVo.type == EBuildingType.military)
            {
                /// µ±«∞ƒ⁄’˛º”≥…¡Ÿ ±π ”√
                MediatorManager.Ins.GetBaseMediator<BuildingInfoMediator>().Close(null);
                MediatorManager.Ins.GetBaseMediator<BuildingTechnologyMediator>().Open();
            }
            else
            {
                MediatorManager.Ins.GetBaseMediator<BuildingExtendMediator>().Show(currentBuildingVo);
            }
        }
    }


    /// <summary>
    /// œ‘ æΩ®÷˛–≈œ¢
    /// </summary>
    public void ShowBuildingInfo(BuildingVo buildingVo)
    {
        Open();

        // Assigned after Open(), so a FirstOpen reset to null during opening cannot discard it.
        currentBuildingVo = buildingVo;

        //±ÍÃ‚
        lbl_building_name.Text = Language.GetTextByLanguageId(433, buildingVo.configVo.name, buildingVo.level);

        sp_building_icon.SetSpriteName(buildingVo.configVo.icon);

        lbl_building_desc.Text = buildingVo.configVo.build_effect;



        /// Ω®÷˛º”≥…µƒ ˝÷µ
        grid_building_attribute.ClearItem();

        List<string> attributeList = buildingVo.GetAttributeList(buildingVo);

        foreach (string str in attributeList)
        {
            ComponentBuildingAttributeView cbav = grid_building_attribute.AddItem<ComponentBuildingAttributeView>();

            cbav.lbl_building_attribute.Text = str;
        }

        grid_building_attribute.Reposition();



        /// “ªº¸…˝º∂œ˚∫ƒ
        if (buildingVo.nextSubConfigVo != null)
        {
            // Uses the same silver-before-marble order as UpgradeBtnClick; when both costs are
            // zero the cost row is hidden.
            if(buildingVo.nextSubConfigVo.need_silver > 0)
            {
                go_lvlup_cost.SetActive(true);

                sp_lvlup_cost_icon.SetSpriteName("icon_ty_0001_01");

                lbl_lvlup_cost.Text = buildingVo.nextSubConfigVo.need_silver.ToString();
            }
            else if(buildingVo.nextSubConfigVo.need_marble > 0)
            {
                go_lvlup_cost.SetActive(true);

                sp_lvlup_cost_icon.SetSpriteName("icon_ty_0003_01");

                lbl_lvlup_cost.Text = buildingVo.nextSubConfigVo.need_marble.ToString();
            }
            else
            {
                go_lvlup_cost.SetActive(false);
            }
        }


        /// ”√”⁄«∞∂À≤‚ ‘
        if (buildingVo.type == EBuildingType.department || buildingVo.type == EBuildingType.stele)
        {
            go_extend.SetActive(false);
        }
        else
        {
            go_extend.SetActive(true);

            // Reset to empty so the text stays blank when neither requirement list has entries.
            lbl_extend_desc.Text = string.Empty;

            /// æ¸ æ¬πŸ ÙÃÿ ‚¥¶¿Ì
            if (buildingVo.type == EBuildingType.military)
            {
                lbl_extend.Text = Language.GetTextByLanguageId(434);
            }
            else
            {
                /// Ω®÷˛À˘ Ù Ω®÷˛Ãıº˛
                lbl_extend.Text = Language.GetTextByLanguageId(435);

                /// Œ¥◊Ó∏ﬂº∂Ãıº˛∂‘”¶µƒ…˝º∂Ãıº˛
                if (buildingVo.configVo.extendBuildingLevelList.Count > 0)
                {
                    // extLevel indexes the requirement for the next extension. For example, with
                    // list [5,10,15] and extLevel 1, needLvl is 10; building level 8 shows text
                    // 437 with 10 in red, level 10 shows 436 in green. An extLevel of 3 or more
                    // shows 438 in yellow.
                    if (buildingVo.extLevel < buildingVo.configVo.extendBuildingLevelList.Count)
                    {
                        int needLvl = buildingVo.configVo.extendBuildingLevelList[buildingVo.extLevel];

                        /// ∫Û∂À≈–∂œ   ’˚…‰÷ÿ∏¥“‘◊‘º∫µƒÃıº˛Œ™◊Ô¬˙
                        if (buildingVo.level >= needLvl)
                        {
                            lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(436), "2af00f");
                        }
                        else
                        {
                            lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(437, needLvl), "dd3030");
                        }
                    }
                    else
                    {
                        lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(438), "fdc500");
                    }
                }
                /// Œ¥◊Ó∏ﬂº∂Ãıº˛∂‘”¶µƒÕÊº“µ»º∂
                else if (buildingVo.configVo.extendPlayerLevelList.Count > 0)
                {
                    if (buildingVo.extLevel < buildingVo.configVo.extendPlayerLevelList.Count)
                    {
                        int needPlayerLvl = buildingVo.configVo.extendPlayerLevelList[buildingVo.extLevel];

                        // Same scheme as the building list, but compared against the current
                        // role's level.
                        if (RoleData.Ins.GetCurRole().level >= needPlayerLvl)
                        {
                            lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(436), "2af00f");
                        }
                        else
                        {
                            lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(439, needPlayerLvl), "dd3030");
                        }
                    }
                    else
                    {
                        lbl_extend_desc.Text = Const.GetColorString(Language.GetTextByLanguageId(440), "fdc500");
                    }
                }
            }
            
        }


        // Re-laid out because go_extend may have just been shown or hidden.
        grid_btn.Reposition();
    }

    /// <summary>
    /// œ‘ æÃıº˛–≈œ¢
    /// </summary>
    /// <param name="buildingVo"></param>
    public void ShowExtendInfo(BuildingVo buildingVo)
    {
        Open();

        currentBuildingVo = buildingVo;

        // Uses text 441 with extLevel in place of the building level.
        lbl_building_name.Text = Language.GetTextByLanguageId(441, buildingVo.configVo.name, buildingVo.extLevel);

        sp_building_icon.SetSpriteName(buildingVo.configVo.icon);

        lbl_building_desc.Text = buildingVo.configVo.build_effect;
        

        /// Ω®÷˛º”≥…µƒ ˝÷µ
        grid_building_attribute.ClearItem();

        //ÃıÕº
        //current attr
        ComponentBuildingAttributeView cba_curEff = grid_building_attribute.AddItem<ComponentBuildingAttributeView>();
        // The current effect is technologyList[extLevel-1]. With extLevel 0 the index is -1 and
        // text 443 is shown; with extLevel 2 the current effect is index 1 and the next is index
        // 2.
        int cur_index = buildingVo.extLevel - 1;
        if (0 <= cur_index && cur_index < buildingVo.configVo.technologyList.Count)
        {
            int cur_tId = buildingVo.configVo.technologyList[cur_index];
            BuildingTechnologyConfigVo cur_technologConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(cur_tId);
            cba_curEff.lbl_building_attribute.Text = Language.GetTextByLanguageId(442) + cur_technologConfig.effect;
        }
        else
        {
            cba_curEff.lbl_building_attribute.Text = Language.GetTextByLanguageId(443);
        }

        //next attr
        ComponentBuildingAttributeView cba_nextEff = grid_building_attribute.AddItem<ComponentBuildingAttributeView>();
        // When extLevel reaches the end of technologyList, text 445 replaces the next effect.
        int next_index = buildingVo.extLevel;
        if (0 <= next_index && next_index < buildingVo.configVo.technologyList.Count)
        {
            int next_tId = buildingVo.configVo.technologyList[next_index];
            BuildingTechnologyConfigVo next_technologConfigVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(next_tId);
            cba_nextEff.lbl_building_attribute.Text = Language.GetTextByLanguageId(444) + next_technologConfigVo.effect;
        }
        else
        {
            cba_nextEff.lbl_building_attribute.Text = Language.GetTextByLanguageId(445);
        }
        grid_building_attribute.Reposition();

        /// “ªº¸…˝º∂œ˚∫ƒ
        go_lvlup_cost.SetActive(false);
    }

    /// <summary>
    /// œ‘ æÃıº˛ π”√π”œÏ,Œ¥≤ªø…÷ÿ∏¥√Ú ˆ
    /// </summary>
    private void ShowExtendPanel(BuildingVo buildingVo, VoidDelegate sureDelegate, string strSure)
    {
        // Builds one entry per technology after a leading newline; technologies whose config is
        // not found are skipped.
        StringBuilder sb = new StringBuilder();
        sb.Append("\n");

        for (int i = 0; i < buildingVo.configVo.technologyList.Count; i++)
        {
            int t_id = buildingVo.configVo.technologyList[i];

            BuildingTechnologyConfigVo btCfg = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(t_id);
            /// ≤ªæÕy
            if (btCfg == null)
            {
                continue;
            }


            // Entries below extLevel use text 446 with only the effect. Later entries show the
            // building-level requirement at that index if the building list reaches it, otherwise
            // the player-level requirement. An entry covered by neither list adds nothing.
            if (i < buildingVo.extLevel)
            {
                sb.Append(Language.GetTextByLanguageId(446, btCfg.effect));
            }
            else if (i < buildingVo.configVo.extendBuildingLevelList.Count)
            {
                sb.Append(Language.GetTextByLanguageId(447, btCfg.effect, buildingVo.configVo.extendBuildingLevelList[i]));
            }
            else if (i < buildingVo.configVo.extendPlayerLevelList.Count)
            {
                sb.Append(Language.GetTextByLanguageId(448, btCfg.effect, buildingVo.configVo.extendPlayerLevelList[i]));
            }
        }

        // Shows the text in a one-button popup, with sureDelegate and strSure for the confirm
        // action and text 449.
        MediatorManager.Ins.OpenPopUpMediatorOne(sb.ToString(), sureDelegate, strSure, Language.GetTextByLanguageId(449), 22);

    }
}
