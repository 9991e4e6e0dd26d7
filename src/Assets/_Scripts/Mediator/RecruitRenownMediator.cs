/// <summary>
/// Shows the renown panel. It lists the role's fame value as the current level and, for gem,
/// equipment material and strategics, the amount left at that level, along with the next level's
/// amounts. ShowRenown is the entry point: it opens the window only when a ReputationConfigVo
/// exists for the fame value, then fills every label. A resource's amount is shown only once the
/// role level reaches the openlevel of its RecruitConfigVo entry (4, 5 or 6); below that, a locked
/// message naming the level appears instead. When no config exists for fame plus one, the
/// next-level grid is replaced by the max-level label.
/// </summary>
public class RecruitRenownMediator : BaseMediator
{
    private CButton btn_close;

    private CGrid grid_current;
    private CGameObject go_current_level;
    private CLabel lbl_current_level;
    private CGameObject go_current_gem;
    private CLabel lbl_current_gem;
    private CGameObject go_current_equip_material;
    private CLabel lbl_current_equip_material;
    private CGameObject go_current_strategics;
    private CLabel lbl_current_strategics;

    /// <summary>
    /// Holds the next-level lines; hidden when no config exists for the next renown level.
    /// </summary>
    private CGrid grid_next;
    private CGameObject go_next_level;
    private CLabel lbl_next_level;
    private CGameObject go_next_gem;
    private CLabel lbl_next_gem;
    private CGameObject go_next_equip_material;
    private CLabel lbl_next_equip_material;
    private CGameObject go_next_strategics;
    private CLabel lbl_next_strategics;
    /// <summary>
    /// Shown in place of grid_next once renown is at its last configured level.
    /// </summary>
    private CLabel lbl_max_level;
    private CLabel label_title;
    private CLabel label_current_level;
    private CLabel label_current_gem;
    private CLabel label_current_equip;
    private CLabel label_current_strategics;
    private CLabel label_next_level;
    private CLabel label_next_gem;
    private CLabel label_next_equip;
    private CLabel label_next_strategics;
    private CLabel desc;

    public RecruitRenownMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/recruit/panel_recruit_renown");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        grid_current = panel.GetCom("(Grid)grid_current") as CGrid;
        go_current_level = panel.GetCom("(GameObject)go_current_level");
        lbl_current_level = panel.GetCom("(Label)lbl_current_level") as CLabel;
        go_current_gem = panel.GetCom("(GameObject)go_current_gem");
        lbl_current_gem = panel.GetCom("(Label)lbl_current_gem") as CLabel;
        go_current_equip_material = panel.GetCom("(GameObject)go_current_equip_material");
        lbl_current_equip_material = panel.GetCom("(Label)lbl_current_equip_material") as CLabel;
        go_current_strategics = panel.GetCom("(GameObject)go_current_strategics");
        lbl_current_strategics = panel.GetCom("(Label)lbl_current_strategics") as CLabel;
        grid_next = panel.GetCom("(Grid)grid_next") as CGrid;
        go_next_level = panel.GetCom("(GameObject)go_next_level");
        lbl_next_level = panel.GetCom("(Label)lbl_next_level") as CLabel;
        go_next_gem = panel.GetCom("(GameObject)go_next_gem");
        lbl_next_gem = panel.GetCom("(Label)lbl_next_gem") as CLabel;
        go_next_equip_material = panel.GetCom("(GameObject)go_next_equip_material");
        lbl_next_equip_material = panel.GetCom("(Label)lbl_next_equip_material") as CLabel;
        go_next_strategics = panel.GetCom("(GameObject)go_next_strategics");
        lbl_next_strategics = panel.GetCom("(Label)lbl_next_strategics") as CLabel;
        lbl_max_level = panel.GetCom("(Label)lbl_max_level") as CLabel;
        label_title = panel.GetCom("(Label)label_title") as CLabel;
        label_current_level = panel.GetCom("(Label)label_current_level") as CLabel;
        label_current_gem = panel.GetCom("(Label)label_current_gem") as CLabel;
        label_current_equip = panel.GetCom("(Label)label_current_equip") as CLabel;
        label_current_strategics = panel.GetCom("(Label)label_current_strategics") as CLabel;
        label_next_level = panel.GetCom("(Label)label_next_level") as CLabel;
        label_next_gem = panel.GetCom("(Label)label_next_gem") as CLabel;
        label_next_equip = panel.GetCom("(Label)label_next_equip") as CLabel;
        label_next_strategics = panel.GetCom("(Label)label_next_strategics") as CLabel;
        desc = panel.GetCom("(Label)desc") as CLabel;
    }

    protected override void Init()
    {
        // Fetches components before the labels and the close handler use them.
        GetCom();
        SetFix((int)CanvasOrder.GenernalRecruitRenown);
        InitDefaultLabel();
        btn_close.SetClickDelegate(Close);
    }

    private void InitDefaultLabel()
    {
        label_title.Text = Language.GetTextByLanguageId(1508);
        label_current_level.Text = Language.GetTextByLanguageId(1532);
        label_current_gem.Text = Language.GetTextByLanguageId(1533);
        label_current_equip.Text = Language.GetTextByLanguageId(1534);
        label_current_strategics.Text = Language.GetTextByLanguageId(1535);
        label_next_level.Text = Language.GetTextByLanguageId(1536);
        // The next-level resource captions reuse the same text ids as the current ones; only the
        // level caption differs.
        label_next_gem.Text = Language.GetTextByLanguageId(1533);
        label_next_equip.Text = Language.GetTextByLanguageId(1534);
        label_next_strategics.Text = Language.GetTextByLanguageId(1535);
    }

    public void ShowRenown()
    {
        if (RoleData.Ins.GetCurRole() != null)
        {
            // The fame value is used directly as the ReputationConfigVo id and shown as the
            // current renown level.
            int renownId = RoleData.Ins.GetCurRole().fame;
            ReputationConfigVo reputationConfigVo = ConfigManager.Ins.Get<ReputationConfigVo>(renownId);
            if (reputationConfigVo != null)
            {
                // The window opens only inside this check, so without a config for the fame value
                // nothing is shown.
                Open();
                // The config text uses ';' as a separator, turned into line breaks for the
                // description.
                desc.Text = ConfigManager.Ins.Get<CurConfigConfigVo>(1901).parameter.Replace(";", "\n");
                bool hasGemLevel = false;
                bool hasMaterialLevel = false;
                bool hasStraLevel = false;

                // These stay 0 when no renown info exists, in which case each line shows the full
                // configured amount.
                int haveGem = 0;
                int haveMaterial = 0;
                int haveStra = 0;
                RecruitRenownInfoMessageVo reputationInfoMessageVo = RecruitData.Ins.GetRecruitRenownInfo();
                if (reputationInfoMessageVo != null)
                {
                    haveGem = reputationInfoMessageVo.gem;
                    haveMaterial = reputationInfoMessageVo.material;
                    haveStra = reputationInfoMessageVo.stra;
                }
                
                lbl_current_level.Text = renownId.ToString();
                // Remaining amount is the config amount minus the held count. For example, gem 5
                // with 2 held shows 3 in the first colour; with 5 held it shows 0 in the second
                // colour.
                int curGem = reputationConfigVo.gem - haveGem;
                RecruitConfigVo materialRecruitConfigVo = ConfigManager.Ins.Get<RecruitConfigVo>(4);
                RecruitConfigVo straRecruitConfigVo = ConfigManager.Ins.Get<RecruitConfigVo>(5);
                RecruitConfigVo gemRecruitConfigVo = ConfigManager.Ins.Get<RecruitConfigVo>(6);
                // Unlocked when the role level reaches the gem entry's openlevel; the flag is
                // reused for the next-level line.
                if (RoleData.Ins.GetCurRole() != null && gemRecruitConfigVo != null
                    && RoleData.Ins.GetCurRole().level >= gemRecruitConfigVo.openlevel)
                {
                    hasGemLevel = true;
                    lbl_current_gem.Text = Const.GetColorString(curGem.ToString(), curGem > 0 ? "bebeb7" : "dd3030");
                }
                else
                {
                    // Locked text: language text 1576 formatted with the required open level.
                    lbl_current_gem.Text = Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), gemRecruitConfigVo.openlevel), "bebeb7");
                }
                int curMaterial = reputationConfigVo.material - haveMaterial;
                if (RoleData.Ins.GetCurRole() != null && materialRecruitConfigVo != null
                    && RoleData.Ins.GetCurRole().level >= materialRecruitConfigVo.openlevel)
                {
                    hasMaterialLevel = true;
                    lbl_current_equip_material.Text = Const.GetColorString(curMaterial.ToString(), curMaterial > 0 ? "bebeb7" : "dd3030");
                }
                else
                {
                    lbl_current_equip_material.Text = Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), materialRecruitConfigVo.openlevel), "bebeb7");
                }
                int curStra = reputationConfigVo.strategics - haveStra;
                if (RoleData.Ins.GetCurRole() != null && straRecruitConfigVo != null
                    && RoleData.Ins.GetCurRole().level >= straRecruitConfigVo.openlevel)
                {
                    hasStraLevel = true;
                    lbl_current_strategics.Text = Const.GetColorString(curStra.ToString(), curStra > 0 ? "bebeb7" : "dd3030");
                }
                else
                {
                    lbl_current_strategics.Text = Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), straRecruitConfigVo.openlevel), "bebeb7");
                }

                // The next level is fame plus one. Its existence decides between showing the
                // next-level grid and the max-level label.
                ReputationConfigVo nextVo = ConfigManager.Ins.Get<ReputationConfigVo>(renownId + 1);
                if (nextVo != null)
                {
                    grid_next.SetActive(true);
                    lbl_max_level.SetActive(false);
                    lbl_next_level.Text = Const.GetColorString((renownId + 1).ToString(), Const.greenTextColor);
                    // Unlocked resources show the next level's amount in green; locked ones repeat
                    // the open-level message in yellow.
                    lbl_next_gem.Text = hasGemLevel ? Const.GetColorString(nextVo.gem.ToString(), Const.greenTextColor) : Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), gemRecruitConfigVo.openlevel), Const.yellowTextColor);
                    lbl_next_equip_material.Text = hasMaterialLevel ? Const.GetColorString(nextVo.material.ToString(), Const.greenTextColor) : Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), materialRecruitConfigVo.openlevel), Const.yellowTextColor);
                    lbl_next_strategics.Text = hasStraLevel ? Const.GetColorString(nextVo.strategics.ToString(), Const.greenTextColor) : Const.GetColorString(string.Format(Language.GetTextByLanguageId(1576), straRecruitConfigVo.openlevel), Const.yellowTextColor);
                }
                else
                {
                    grid_next.SetActive(false);
                    lbl_max_level.SetActive(true);
                }
            }
        }
    }
}
