/*
 * Shows a detail window for one general, filled from one of three sources: a server detail
 * message, a handbook config entry, or an owned general whose stats are computed. Each Show method
 * stores the general's config in leaderConfigVo, sets onHandBook, opens the window and fills the
 * portrait, stars, stats and descriptions. The two checkboxes share one group, and their
 * state-change handler swaps between the info page and the fetter page. The fetter grid is rebuilt
 * from leaderConfigVo each time the fetter tab is chosen, and onHandBook decides whether it lists
 * current or max-level fetter configs.
 */
using System.Collections.Generic;

public class GeneralIntroMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_general_info;

    private CSprite sp_portrait_border;
    private CSprite sp_portrait;

    private CGameObject go_general_fighting;
    private CLabel lbl_general_fighting;

    private CSprite sp_grant_border;
    private CSprite sp_job;
    private CLabel lbl_strategic_info_name;

    private CGrid grid_general_star;
    private CSprite sp_general_star_01;
    private CSprite sp_general_star_02;
    private CSprite sp_general_star_03;

    private CSprite sp_not_recruit;          

    /// <summary>
    /// The three star sprites in display order, filled in Init after the widgets are looked up and
    /// handed to GeneralData.SetStar together with the advancement level.
    /// </summary>
    private CSprite[] starArr = new CSprite[3];

    private CLabel lbl_role_atk;
    private CLabel lbl_role_def;
    private CLabel lbl_role_hp;
    private CLabel lbl_role_command;
    private CLabel lbl_role_brave;
    private CLabel lbl_role_skill_desc;
    private CLabel lbl_role_general_desc;

    private CCheckbox cb_info;
    private CCheckbox cb_fetter;
    private CGameObject go_info;
    private CGameObject go_fetter;

    private CLabel lbl_nonefetter_tip;

    private CGrid grid_fetter;

    private CLabel lbl_d_starLevel;
    private CLabel lbl_d_arr;
    private CLabel lbl_d_atk;
    private CLabel lbl_d_def;
    private CLabel lbl_d_hp;
    private CLabel lbl_d_command;
    private CLabel lbl_d_brave;
    private CLabel lbl_d_skill;
    private CLabel lbl_d_general;
 

    /// <summary>
    /// One list passed to both checkboxes through SetGroup, which is what makes them act as a
    /// single group.
    /// </summary>
    private List<CCheckbox> checkGroup = new List<CCheckbox>();

    /// <summary>
    /// True only after ShowHandbookGeneralIntro; the other two Show methods set it false. The
    /// fetter tab passes its negation as showReal, so the handbook view lists max-level fetters and
    /// the other views list current ones.
    /// </summary>
    private bool onHandBook = false;

    /// <summary>
    /// Config of the general now on screen, set by every Show method; ShowGeneralFetterInfo reads
    /// it and does nothing while it is null.
    /// </summary>
    private LeaderConfigVo leaderConfigVo;

    public GeneralIntroMediator()
        : base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_intro");
    }

    /// <summary>
    /// Each widget is found in the loaded prefab by a "(Type)name" path; the "as" casts give null
    /// if the found object is not of that type, while GameObject entries are used uncast.
    /// </summary>
    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general_info = panel.GetCom("(ScrollPanel)spl_general_info") as CScrollPanel;
        sp_portrait_border = panel.GetCom("(Sprite)sp_portrait_border") as CSprite;
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;

        go_general_fighting = panel.GetCom("(GameObject)go_general_fighting");
        lbl_general_fighting = panel.GetCom("(Label)lbl_general_fighting") as CLabel;

        sp_grant_border = panel.GetCom("(Sprite)sp_grant_border") as CSprite;
        sp_job = panel.GetCom("(Sprite)sp_job") as CSprite;
        lbl_strategic_info_name = panel.GetCom("(Label)lbl_strategic_info_name") as CLabel;
        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;

        sp_not_recruit = panel.GetCom("(Sprite)sp_not_recruit") as CSprite;

        lbl_role_atk = panel.GetCom("(Label)lbl_role_atk") as CLabel;
        lbl_role_def = panel.GetCom("(Label)lbl_role_def") as CLabel;
        lbl_role_hp = panel.GetCom("(Label)lbl_role_hp") as CLabel;
        lbl_role_command = panel.GetCom("(Label)lbl_role_command") as CLabel;
        lbl_role_brave = panel.GetCom("(Label)lbl_role_brave") as CLabel;
        lbl_role_skill_desc = panel.GetCom("(Label)lbl_role_skill_desc") as CLabel;
        lbl_role_general_desc = panel.GetCom("(Label)lbl_role_general_desc") as CLabel;

        cb_info = panel.GetCom("(Checkbox)cb_info") as CCheckbox;
        cb_fetter = panel.GetCom("(Checkbox)cb_fetter") as CCheckbox;

        go_info = panel.GetCom("(GameObject)go_info");
        go_fetter = panel.GetCom("(GameObject)go_fetter");

        lbl_nonefetter_tip = panel.GetCom("(Label)lbl_nonefetter_tip") as CLabel;
        grid_fetter = panel.GetCom("(Grid)grid_fetter") as CGrid;

        lbl_d_starLevel = panel.GetCom("(Label)lbl_d_starLevel") as CLabel;
        lbl_d_arr = panel.GetCom("(Label)lbl_d_arr") as CLabel;
        lbl_d_atk = panel.GetCom("(Label)lbl_d_atk") as CLabel;
        lbl_d_def = panel.GetCom("(Label)lbl_d_def") as CLabel;
        lbl_d_hp = panel.GetCom("(Label)lbl_d_hp") as CLabel;
        lbl_d_command = panel.GetCom("(Label)lbl_d_command") as CLabel;
        lbl_d_brave = panel.GetCom("(Label)lbl_d_brave") as CLabel;
        lbl_d_skill = panel.GetCom("(Label)lbl_d_skill") as CLabel;
        lbl_d_general = panel.GetCom("(Label)lbl_d_general") as CLabel;
    }

    protected override void Init()
    {
        // Must run first, since every later step in Init reads the widget fields it fills.
        GetCom();

        SetFix(132);

        InitDefault();

        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;

        // Plays the UI effect named "zhanli" on the fighting-power holder's transform, with the
        // fighting label's widget passed as well.
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanli", go_general_fighting.tf, lbl_general_fighting.GetWidget(),0,false);

        btn_close.SetClickDelegate(OnClose);

        checkGroup.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        cb_info.SetGroup(checkGroup);
        cb_info.SetStateChange(OnCheckboxStateChange);

        cb_fetter.SetGroup(checkGroup);
        cb_fetter.SetStateChange(OnCheckboxStateChange);
    }

    /// <summary>
    /// Fills the fixed captions from language ids; it runs once from Init, so switching generals
    /// never touches these labels.
    /// </summary>
    private void InitDefault()
    {
        lbl_d_starLevel.Text = Language.GetTextByLanguageId(693);
        lbl_d_arr.Text = Language.GetTextByLanguageId(703);
        lbl_d_atk.Text = Language.GetTextByLanguageId(671);
        lbl_d_def.Text = Language.GetTextByLanguageId(672);
        lbl_d_hp.Text = Language.GetTextByLanguageId(673);
        lbl_d_command.Text = Language.GetTextByLanguageId(694);
        lbl_d_brave.Text = Language.GetTextByLanguageId(704);
        lbl_d_skill.Text = Language.GetTextByLanguageId(705);
        lbl_d_general.Text = Language.GetTextByLanguageId(706);
    }

    /// <summary>
    /// 只针对韩文调整
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_d_atk.FontSize = 20;
        lbl_d_def.FontSize = 20;
        lbl_d_hp.FontSize = 20;
        lbl_d_command.FontSize = 20;
        lbl_d_brave.FontSize = 20;
    }

    public override void Open()
    {
        base.Open();

        // Checking cb_info on every Open makes the window always come back on the info page,
        // whatever tab was active when it last closed.
        cb_info.IsChecked = true;
    }

    /// <summary>
    /// Stats come from the server message and text and art from the config looked up by leaderId;
    /// with a null message or no matching config it returns without opening the window.
    /// </summary>
    public void ShowGeneralIntro(GeneralDetailMessageVo generalDetailMessageVo)
    {
        // Reset before the null checks, so even an early return leaves the window out of handbook
        // mode.
        onHandBook = false;

        if (generalDetailMessageVo == null)
        {
            return;
        }

        leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalDetailMessageVo.leaderId);
        if (leaderConfigVo == null)
        {
            return;
        }

        Open();

        // The rarity enum's integer is appended to the prefix, so a rarity value of 3 gives
        // "border_ty_0001_03".
        sp_portrait_border.SetSpriteName("border_ty_0001_0" + (int)leaderConfigVo.eGeneralRare);
        sp_portrait.SetSpriteName("touxiang_" + leaderConfigVo.headsculpture);

        go_general_fighting.SetActive(true);
        lbl_general_fighting.Text = generalDetailMessageVo.fightPoint.ToString();

        sp_job.SetSpriteName(leaderConfigVo.armyIcon);

        lbl_strategic_info_name.Text = leaderConfigVo.name;
        GeneralData.Ins.SetStar(starArr, grid_general_star, leaderConfigVo.advancedLevel);

        sp_not_recruit.SetActive(false);
        sp_grant_border.SetSpriteName("border_wj_0004_01");

        lbl_role_atk.Text = generalDetailMessageVo.attack.ToString();
        lbl_role_def.Text = generalDetailMessageVo.defense.ToString();
        lbl_role_hp.Text = generalDetailMessageVo.hp.ToString();
        lbl_role_command.Text = generalDetailMessageVo.commander.ToString();
        lbl_role_brave.Text = generalDetailMessageVo.courage.ToString();

        lbl_role_skill_desc.Text = leaderConfigVo.skill_desc;
        lbl_role_general_desc.Text = leaderConfigVo.desc;

        spl_general_info.dragOffset = UnityEngine.Vector2.zero;
    }

    /// <summary>
    /// Shows a general from its config alone: the fighting-power block is hidden, stats are the
    /// config's base values, and notRecruit toggles the not-recruited marker.
    /// </summary>
    public void ShowHandbookGeneralIntro(LeaderConfigVo configVo, bool notRecruit = false)
    {
        if (configVo == null)
        {
            return;
        }

        Open();

        onHandBook = true;

        leaderConfigVo = configVo;

        sp_portrait_border.SetSpriteName("border_ty_0001_0" + (int)configVo.eGeneralRare);
        sp_portrait.SetSpriteName("touxiang_" + configVo.headsculpture);

        go_general_fighting.SetActive(false);

        sp_job.SetSpriteName(configVo.armyIcon);

        lbl_strategic_info_name.Text = configVo.name;
        GeneralData.Ins.SetStar(starArr, grid_general_star, configVo.advancedLevel);

        sp_not_recruit.SetActive(notRecruit);
        sp_grant_border.SetSpriteName("border_wj_0004_01");

        lbl_role_atk.Text = configVo.atk.ToString();
        lbl_role_def.Text = configVo.def.ToString();
        lbl_role_hp.Text = configVo.hp.ToString();
        lbl_role_command.Text = configVo.commander.ToString();
        // Brave is not taken from the config here and always shows as "0".
        lbl_role_brave.Text = "0";

        lbl_role_skill_desc.Text = configVo.skill_desc;
        lbl_role_general_desc.Text = configVo.desc;

        spl_general_info.dragOffset = UnityEngine.Vector2.zero;
    }

    /// <summary>
    /// Works from an owned GeneralVo: the config comes from generalVo.configVo, while fighting
    /// power and every stat come from the general's getters rather than from the config.
    /// </summary>
    public void ShowGeneralFetterInfoOnAnother(GeneralVo generalVo) {
        if (generalVo == null) {
            return;
        }
        leaderConfigVo = generalVo.configVo;
        if (leaderConfigVo == null) {
            return;
        }
        onHandBook = false;
        
        Open();
        
        sp_portrait_border.SetSpriteName("border_ty_0001_0" + (int)leaderConfigVo.eGeneralRare);
        sp_portrait.SetSpriteName("touxiang_" + leaderConfigVo.headsculpture);
        
        go_general_fighting.SetActive(true);
        lbl_general_fighting.Text = generalVo.GetFighting().ToString();
        
        sp_job.SetSpriteName(leaderConfigVo.armyIcon);
        
        lbl_strategic_info_name.Text = leaderConfigVo.name;
        GeneralData.Ins.SetStar(starArr, grid_general_star, leaderConfigVo.advancedLevel);
        
        sp_not_recruit.SetActive(false);
        sp_grant_border.SetSpriteName("border_wj_0004_01");
        
        lbl_role_atk.Text = generalVo.GetAtk().ToString();
        lbl_role_def.Text = generalVo.GetDef().ToString();
        lbl_role_hp.Text = generalVo.GetHp().ToString();
        lbl_role_command.Text = generalVo.GetCommand().ToString();
        lbl_role_brave.Text = generalVo.GetBrave().ToString();
        
        lbl_role_skill_desc.Text = leaderConfigVo.skill_desc;
        lbl_role_general_desc.Text = leaderConfigVo.desc;
        
        spl_general_info.dragOffset = UnityEngine.Vector2.zero;  
    }

    /// <summary>
    /// Rebuilds the fetter page for leaderConfigVo. An empty or null pre_type_id means the general
    /// has no fetters, so only the tip label is shown. Otherwise each id in fetters is looked up,
    /// as a current config when showReal is true or as a max-level config when false.
    /// </summary>
    private void ShowGeneralFetterInfo(bool showReal)
    {
        if (leaderConfigVo == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(leaderConfigVo.pre_type_id))
        {
            //该武将无羁绊
            lbl_nonefetter_tip.SetActive(true);
            grid_fetter.SetActive(false);
            return;
        }

        lbl_nonefetter_tip.SetActive(false);
        grid_fetter.SetActive(true);

        // Needed because this runs on every switch to the fetter tab; without it the entries from
        // earlier switches would pile up.
        grid_fetter.ClearItem();

        FetterConfigVo temVo;
        for (int i = 0; i < leaderConfigVo.fetters.Length; i++)
        {
            int id = leaderConfigVo.fetters[i];

            if (showReal)
            {
                temVo = FetterMgr.Ins.GetFetterConfigVo(id);
            }
            else
            {
                temVo = FetterMgr.Ins.GetMaxLevelFetterConfigVo(id);
            }

            // A null lookup is skipped, so the grid can hold fewer entries than fetters has ids.
            if (null != temVo)
            {
                ComponentFetterView temV = grid_fetter.AddItem<ComponentFetterView>();
                temV.RefreshView(temVo, leaderConfigVo);
            }
        }

        // Lays out the grid once, after all entries have been added.
        grid_fetter.Reposition();
    }

    private void OnClose(CButton btn)
    {
        // Closing comes first; only after that is GeneralInfoMediator's fetter element shown
        // again, and only if that window is open.
        Close(null);

        //将武将技能按钮显示出来
        if (MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowFetterGo(true);
        }
    }

    private void OnCheckboxStateChange(CCheckbox checkbox, bool state)
    {
        // Unchecked events are ignored; the page swap happens on the event of the box that became
        // checked.
        if (state)
        {
            if (checkbox == cb_info)
            {
                go_info.SetActive(true);
                go_fetter.SetActive(false);
            }
            else if (checkbox == cb_fetter)
            {
                go_info.SetActive(false);
                go_fetter.SetActive(true);
                // For example, a handbook view has onHandBook true, so showReal is false and
                // max-level fetter configs are listed.
                ShowGeneralFetterInfo(!onHandBook);
            }

            // Runs after either page swap so the scroll panel lays out the page that is now
            // visible.
            spl_general_info.Reposition(true);
        }
    }
}
