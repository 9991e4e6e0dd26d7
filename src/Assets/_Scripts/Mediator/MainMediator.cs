/*
 * Drives the main in-game panel: player name, level, experience bar, fighting power, chat, email
 * and arena buttons, and a grid of function buttons. Init caches the widgets and wires the clicks
 * once. FirstOpen resets the queues, subscribes to the chat, role, general and email data
 * singletons, and then does a full refresh. After that the data events call the same refresh
 * methods. Outside callers use the public methods to update the rob and unlock buttons, the
 * new-system entries and the edge layout. The function grid is repositioned whenever a button in
 * it is shown or hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainMediator : BaseMediator {
    #region Widget

    private CGameObject go_top;

    private CGameObject go_right;

    //主公信息
    private CGameObject go_player_info;

    private CSprite sp_player_camp;

    private CLabel lbl_player_name;

    private CProgressBar pb_player_exp;

    private CSprite sp_player_exp_fg;

    private CSprite sp_player_exp_thumb;

    private CLabel lbl_player_exp;

    private CButton btn_player_portrait;

    private CGameObject go_player_vip;

    private CLabel lbl_player_vip;

    private CLabel lbl_player_level;

    //战力
    private CGameObject go_fighting;

    private CSprite sp_fighting_border;

    private CLabel lbl_fighting;

    //聊天
    private CButton btn_chat_small;

    private CSprite sp_redpoint_chat;

    //邮件
    private CButton btn_email;

    private CSprite sp_redpoint_email;

    //聊天
    private CButton btn_chat;

    private CGameObject go_chat;

    //竞技场
    private CButton btn_arena;

    private CLabel lbl_arena_exp_rate;

    private CSprite sp_arena_redPoint;

    //功能按钮
    private CGrid grid_function;

    //武将解锁
    private CButton btn_general_unlock;

    private CLabel lbl_general_unlock;

    //武将被抢
    private CButton btn_general_rob;

    private CLabel lbl_general_rob;

    #endregion

    /// <summary>
    /// Cap on visible chat lines. When a fifth line is added, ChatEnqueue drops the oldest one.
    /// </summary>
    private const int MAX_MAIN_CHAT_TEXT_COUNT = 4;

    /// <summary>
    /// Chat lines currently shown in go_chat, oldest first. ChatEnqueue uses the queue to shift
    /// lines upward and to evict the oldest line.
    /// </summary>
    private Queue<ComponentChatMainTextView> chatTextQueue = new Queue<ComponentChatMainTextView>();

    /// <summary>
    /// New-system entries added to the function grid, in the order they were added. ShowSysNew
    /// consumes them one at a time, and FirstOpen destroys any still queued.
    /// </summary>
    private Queue<ComponentSystemNewView> sysNewViews = new Queue<ComponentSystemNewView>();

    public ComponentGeneralSupplyView generalSupplyView;

    /// <summary>
    /// Rarity saved by GeneralOpen for the unlock dialog. It is reset to bai after the dialog is
    /// shown and on every FirstOpen.
    /// </summary>
    private ERare unlockGeneralRare = ERare.bai;

    public MainMediator() {
    }

    public override void LoadWin() {
        LoadWinPrefab("panel/slg/panel_main");
    }

    protected override void GetCom() {
        this.go_top = this.panel.GetCom("(GameObject)go_top");
        this.go_right = this.panel.GetCom("(GameObject)go_right");

        this.go_player_info = this.panel.GetCom("(GameObject)go_player_info");
        this.sp_player_camp = this.panel.GetCom("(Sprite)sp_player_camp") as CSprite;
        this.lbl_player_name = this.panel.GetCom("(Label)lbl_player_name") as CLabel;
        this.pb_player_exp = this.panel.GetCom("(ProgressBar)pb_player_exp") as CProgressBar;
        this.sp_player_exp_fg = this.panel.GetCom("(Sprite)sp_player_exp_fg") as CSprite;
        this.sp_player_exp_thumb = this.panel.GetCom("(Sprite)sp_player_exp_thumb") as CSprite;
        this.lbl_player_exp = this.panel.GetCom("(Label)lbl_player_exp") as CLabel;
        this.btn_player_portrait = this.panel.GetCom("(Button)btn_player_portrait") as CButton;
        this.go_player_vip = this.panel.GetCom("(GameObject)go_player_vip");
        this.lbl_player_vip = this.panel.GetCom("(Label)lbl_player_vip") as CLabel;
        this.lbl_player_level = this.panel.GetCom("(Label)lbl_player_level") as CLabel;

        this.go_fighting = this.panel.GetCom("(GameObject)go_fighting");
        this.sp_fighting_border = this.panel.GetCom("(Sprite)sp_fighting_border") as CSprite;
        this.lbl_fighting = this.panel.GetCom("(Label)lbl_fighting") as CLabel;

        this.btn_chat_small = this.panel.GetCom("(Button)btn_chat_small") as CButton;
        this.sp_redpoint_chat = this.panel.GetCom("(Sprite)sp_redpoint_chat") as CSprite;
        this.btn_email = this.panel.GetCom("(Button)btn_email") as CButton;
        this.sp_redpoint_email = this.panel.GetCom("(Sprite)sp_redpoint_email") as CSprite;
        this.btn_chat = this.panel.GetCom("(Button)btn_chat") as CButton;
        this.go_chat = this.panel.GetCom("(GameObject)go_chat");

        this.btn_arena = this.panel.GetCom("(Button)btn_arena") as CButton;
        this.lbl_arena_exp_rate = this.panel.GetCom("(Label)lbl_arena_exp_rate") as CLabel;
        this.sp_arena_redPoint = panel.GetCom("(Sprite)sp_arena_redPoint") as CSprite;

        this.grid_function = this.panel.GetCom("(Grid)grid_function") as CGrid;
        this.btn_general_unlock = this.panel.GetCom("(Button)btn_general_unlock") as CButton;
        this.lbl_general_unlock = this.panel.GetCom("(Label)lbl_general_unlock") as CLabel;
        this.btn_general_rob = this.panel.GetCom("(Button)btn_general_rob") as CButton;
        this.lbl_general_rob = this.panel.GetCom("(Label)lbl_general_rob") as CLabel;
    }

    /// <summary>
    /// Runs once before FirstOpen. The supply view is created here, so FirstOpen can subscribe its
    /// methods to GeneralData.
    /// </summary>
    protected override void Init() {
        GetCom();
        SetFix(13);
        SetMaskActive(false);

        // The supply view becomes an item of the function grid. Its start and complete callbacks
        // reposition the grid so the other buttons move around it.
        this.generalSupplyView = this.grid_function.AddItem<ComponentGeneralSupplyView>();
        this.generalSupplyView.generalSupplyStartDelegate += GeneralSupplyStart;
        this.generalSupplyView.generalSupplyCompleteDelegate += GeneralSupplyComplete;

        Singleton<EffectManager>.Ins.PlayUiEffect("tujian", this.btn_general_unlock.tf, this.btn_general_unlock.GetWidget(), 0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("tujian", this.btn_general_rob.tf, this.btn_general_rob.GetWidget(), 0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanli", this.go_fighting.tf, this.sp_fighting_border.GetWidget(), 0f, false);

        this.btn_email.SetClickDelegate(EmailBtnClick);
        this.btn_chat_small.SetClickDelegate(ChatBtnClick);

        this.btn_chat.SetClickDelegate(ChatBtnClick);
        this.btn_player_portrait.SetClickDelegate(BtnClickPlayerPortrait);
        this.btn_general_unlock.SetClickDelegate(CommonBtnClick);
        this.btn_general_unlock.SetClickSound("ui_dianji2");
        this.btn_general_rob.SetClickDelegate(CommonBtnClick);
        this.btn_general_rob.SetClickSound("ui_dianji2");
        this.btn_arena.SetClickDelegate(BtnClickArena);
    }

    /// <summary>
    /// The reset comes first so that replaying the stored chat and rebuilding the grid entries does
    /// not stack on top of an earlier open. The subscriptions are added before the initial refresh
    /// calls, so later data events keep the panel current.
    /// </summary>
    protected override void FirstOpen() {
        this.chatTextQueue.Clear();
        foreach (ComponentSystemNewView systemNewView in sysNewViews) {
            GameObject.Destroy(systemNewView.go);
        }
        sysNewViews.Clear();
        unlockGeneralRare = ERare.bai;

        ChatData.Ins.chatEnqueueDelegate += ChatEnqueue;

        RoleData.Ins.updateRoleDelegate += UpdateRole;

        GeneralData.Ins.updateTeamFightingDelegate += UpdateFighting;
        GeneralData.Ins.generalSupplyStartDelegate += generalSupplyView.UpdateGeneralSupply;
        GeneralData.Ins.generalSupplyCompleteDelegate += generalSupplyView.GeneralSupplyComplete;
        GeneralData.Ins.robbedGeneralEnqueueDelegate += CheckRobBtn;

        // RefreshArenaRedPointShow is subscribed to the same role event as UpdateRole, so the
        // arena red point follows experience-rate changes.
        RoleData.Ins.updateRoleDelegate += RefreshArenaRedPointShow;

        EmailData.Ins.addEmailDelegate += UpdateEmail;
        EmailData.Ins.updateEmailDelegate += UpdateEmail;
        EmailData.Ins.deleteEmailDelegate += UpdateEmail;

        RefreshArenaRedPointShow();

        this.generalSupplyView.UpdateGeneralSupply();

        // The existing chat history is replayed through ChatEnqueue so it gets the same
        // formatting, stacking and four-line cap as live messages.
        this.go_chat.ClearItem();
        List<ChatVo> list = ChatData.Ins.GetChatVoList();
        foreach (ChatVo vo in list) {
            ChatEnqueue(vo);
        }

        // Both buttons start hidden. CheckRobBtn below shows the rob button again if a
        // robbed-general entry is pending. The unlock button stays hidden until GeneralOpen is
        // called.
        this.btn_general_unlock.SetActive(false);
        this.btn_general_rob.SetActive(false);

        // The team fighting value is updated before UpdateFighting reads it through GetFighting.
        GeneralData.Ins.UpdateTeamFighting(false);
        UpdateFighting();
        UpdateRole();

        CheckRobBtn();

        CheckGuideComplete();

        RefreshChatRedPoint();
        RefreshEmailRedPoint();
    }
    /// <summary>
    /// Advances the supply view every frame.
    /// </summary>
    public override void Update(float deltaTime) {
        if (this.generalSupplyView != null) {
            this.generalSupplyView.UpdateData();
        }
    }

    void EmailBtnClick(CButton source) {
        BattleData.Ins.IsLightingState = false;
        MediatorManager.Ins.GetBaseMediator<EmailMediator>().Open();
    }

    void ChatBtnClick(CButton source) {
        BattleData.Ins.IsLightingState = false;
        MediatorManager.Ins.GetBaseMediator<ChatMediator>().Open();
    }

    /// <summary>
    /// The player info panel is only reachable after the guide is complete. Before that, the click
    /// does nothing.
    /// </summary>
    void BtnClickPlayerPortrait(CButton source) {
        if (GuideMgr.Ins.IsGuideComplete()) {
            BattleData.Ins.IsLightingState = false;
            MediatorManager.Ins.GetBaseMediator<PlayerInfoMediator>().Open();
        }
    }

    /// <summary>
    /// Shared handler for the rob and unlock buttons; source tells them apart.
    /// </summary>
    void CommonBtnClick(CButton source) {
        if (source == btn_general_rob) {
            // Dequeue consumes the oldest robbed-general entry. If its leader config is missing,
            // the entry is gone but no dialog is shown and the button is not refreshed.
            GeneralRobInfoMessageVo robInfoMessageVo = GeneralData.Ins.RobGeneralDequeue();
            if (robInfoMessageVo != null) {
                LeaderConfigVo leaderCfg = ConfigManager.Ins.Get<LeaderConfigVo>(robInfoMessageVo.robbedGeneralId);
                if (leaderCfg != null) {
                    // The portrait sprite name comes from the robber icon, for example icon 3
                    // gives "pic_rwyh_0001_03".
                    string spName = "pic_rwyh_0001_0" + robInfoMessageVo.robberIcon;
                    string title = robInfoMessageVo.robberName;
                    string desc = Const.GetColorString(leaderCfg.name, Const.GetRareColorStr(leaderCfg.eGeneralRare));
                    // The leader name, already coloured by rarity, replaces %s in the configured
                    // template, and the whole sentence is then wrapped in the body text colour.
                    desc = Const.GetColorString(Singleton<CurConfigManager>.Ins.GeneralRobContentText.Replace("%s", desc), "bebeb7");
                    string notes = string.Empty;
                    string tips = string.Empty;
                    MediatorManager.Ins.GetBaseMediator<DialogPopUpMediator>().Show(spName, title + "：", desc, Language.GetTextByLanguageId(604), () => {
                        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().SetTab(ERecruitType.tavern);
                    }, notes, tips);

                    // Peeks at the next entry, so the button stays visible with the next name or
                    // hides once the queue is empty.
                    MediatorManager.Ins.GetBaseMediator<MainMediator>().CheckRobBtn();
                }
            }
        }
        else if (source == btn_general_unlock) {
            // The rarity text is coloured with that rarity's colour and inserted into that
            // rarity's unlock sentence.
            string rareDesc = Const.GetColorString(Language.GetERareDesc(unlockGeneralRare) + Language.GetTextByLanguageId(605), Const.GetRareColorStr(unlockGeneralRare));
            string desc = Const.GetColorString(Language.GetERareUnLockDesc(unlockGeneralRare).Replace("%s", rareDesc), "bebeb7");
            MediatorManager.Ins.GetBaseMediator<DialogPopUpMediator>().Show("pic_rwyh_0003_01", Language.GetTextByLanguageId(268), desc, Language.GetTextByLanguageId(606), () => {
                MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
            }, string.Empty, string.Empty);
            // The rarity goes back to bai and the button is hidden, so each GeneralOpen call
            // produces one dialog.
            unlockGeneralRare = ERare.bai;
            btn_general_unlock.SetActive(false);
            grid_function.Reposition();
        }
    }

    /// <summary>
    /// The gate uses InstanceOpenPlayerLevel. Below that level, a tip showing the required level
    /// opens instead of the arena.
    /// </summary>
    void BtnClickArena(CButton resource) {
        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel) {
            BattleData.Ins.IsLightingState = false;
            MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
        }
        else {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(607, Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel));
        }
    }


    /// <summary>
    /// Rebuilds every player widget from the current role. Nothing changes while there is no role.
    /// </summary>
    void UpdateRole() {
        if (RoleData.Ins.GetCurRole() != null) {
            this.lbl_player_name.Text = RoleData.Ins.GetCurRole().rolename;

            this.btn_player_portrait.SetSpriteName("pic_ty_0003_0" + RoleData.Ins.GetCurRole().imageId);

            // A camp of 0 hides the camp sprite. Any other value picks a sprite by number, for
            // example camp 2 gives "word_ty_0001_02".
            if (RoleData.Ins.GetCurRole().camp != 0) {
                this.sp_player_camp.SetActive(true);
                this.sp_player_camp.SetSpriteName("word_ty_0001_0" + RoleData.Ins.GetCurRole().camp);
            }
            else {
                this.sp_player_camp.SetActive(false);
            }

            this.lbl_player_vip.Text = RoleData.Ins.GetCurRole().vipLevel.ToString();
            this.lbl_player_level.Text = RoleData.Ins.GetCurRole().level.ToString();

            // expRate chooses one of three colour sets for the bar: 1 or more uses set 0001, above
            // 0.2 uses set 0002, and anything else uses set 0003. For example, 0.5 gives the 0002
            // sprites.
            float expRate = RoleData.Ins.GetCurRole().expRate;
            if (expRate >= 1f) {
                this.sp_player_exp_fg.SetSpriteName("ui_zjm_0001_01");
                this.sp_player_exp_thumb.SetSpriteName("ui_zjm_0001_02");
            }
            else if (expRate > 0.2f) {
                this.sp_player_exp_fg.SetSpriteName("ui_zjm_0002_01");
                this.sp_player_exp_thumb.SetSpriteName("ui_zjm_0002_02");
            }
            else {
                this.sp_player_exp_fg.SetSpriteName("ui_zjm_0003_01");
                this.sp_player_exp_thumb.SetSpriteName("ui_zjm_0003_02");
            }

            float playerExpVal = 0f;
            // Progress is the current exp divided by the exp in the next level's config. For
            // example, 300 of 1200 gives 0.25.
            PlayersLevelConfigVo levelCfg = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level + 1);
            if (levelCfg != null) {
                long levelExp = levelCfg.exp;
                // When the next level needs 0 exp, the bar stays at 0 and the exp label keeps its
                // old text.
                if (levelExp != 0) {
                    playerExpVal = (float)RoleData.Ins.GetCurRole().exp / (float)levelExp;
                    this.lbl_player_exp.Text = Language.GetBigValueString(RoleData.Ins.GetCurRole().exp) + "/" + Language.GetBigValueString(levelExp);
                }
            }
            else {
                playerExpVal = 1f;
                this.lbl_player_exp.Text = Language.GetTextByLanguageId(312);
            }

            // The thumb is hidden when the bar is empty.
            if (playerExpVal > 0f) {
                this.sp_player_exp_thumb.SetActive(true);
            }
            else {
                this.sp_player_exp_thumb.SetActive(false);
            }
            this.pb_player_exp.SetValue(playerExpVal);

            // Arena button and rate label appear only from ArenaExpRateOpenPlayerLevel. They use
            // the same three expRate tiers as the exp bar. For example, expRate 1.25 shows "125%"
            // with the first icon and a green gradient.
            if (RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.ArenaExpRateOpenPlayerLevel) {
                this.btn_arena.SetActive(true);
                this.lbl_arena_exp_rate.Text = (expRate * 100f).ToString("G7") + "%";
                if (expRate >= 1f) {
                    this.btn_arena.SetSpriteName("icon_zjm_0005_01");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientTop = Const.GetColor("feffce");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientBottom = Const.GetColor("81b866");
                }
                else if (expRate > 0.2f) {
                    this.btn_arena.SetSpriteName("icon_zjm_0006_01");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientTop = Const.GetColor("feffce");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientBottom = Const.GetColor("b2935e");
                }
                else {
                    this.btn_arena.SetSpriteName("icon_zjm_0007_01");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientTop = Const.GetColor("feffce");
                    this.lbl_arena_exp_rate.tf.GetComponent<UILabel>().gradientBottom = Const.GetColor("627b7a");
                }
            }
            else {
                this.btn_arena.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignored until Init has run, so data events that arrive earlier create no views.
    /// </summary>
    void ChatEnqueue(ChatVo chatVo) {
        if (!isInit || chatVo == null || chatVo.messageVo == null) {
            return;
        }
        ComponentChatMainTextView view = go_chat.AddItem<ComponentChatMainTextView>();
        // Each chat type gets its own prefix and colour. Messages the player sent use different
        // text from messages others sent. A chat type not listed here still adds a line, with its
        // text left unset.
        switch ((EChatType)chatVo.messageVo.chatType) {
            case EChatType.System://系统
                view.lbl_chat_text.Text = Language.GetTextByLanguageId(536) + chatVo.messageVo.sendText;
                view.lbl_chat_text.SetColor(Const.greenTextColor);
                break;
            case EChatType.World://世界
                if (RoleData.Ins.GetCurRole() != null
                    && chatVo.messageVo.sendRoleId == RoleData.Ins.GetCurRole().roleid) {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(537) + chatVo.messageVo.sendText;
                }
                else {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(538) + Language.GetEPlayerCampDesc((ENationCamp)chatVo.messageVo.sendRoleCamp) + "·" + chatVo.messageVo.sendRoleName + ":" + chatVo.messageVo.sendText;
                }
                view.lbl_chat_text.SetColor(Const.whiteTextColor);
                break;
            case EChatType.Country://国家
                if (RoleData.Ins.GetCurRole() != null
                    && chatVo.messageVo.sendRoleId == RoleData.Ins.GetCurRole().roleid) {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(539) + chatVo.messageVo.sendText;
                }
                else {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(540) + Language.GetEOfficialPositionDesc((EOfficialPosition)chatVo.messageVo.sendRoleOfficialPosition) + "·" + chatVo.messageVo.sendRoleName + ":" + chatVo.messageVo.sendText;
                }
                view.lbl_chat_text.SetColor(Const.whiteTextColor);
                break;
            case EChatType.Private://私聊
                if (RoleData.Ins.GetCurRole() != null && chatVo.messageVo.sendRoleId == RoleData.Ins.GetCurRole().roleid) {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(541, chatVo.messageVo.receiveRoleName, chatVo.messageVo.sendText);
                }
                else {
                    view.lbl_chat_text.Text = Language.GetTextByLanguageId(542, chatVo.messageVo.sendRoleName, chatVo.messageVo.sendText);
                }
                view.lbl_chat_text.SetColor(Color.cyan);
                break;
        }

        // Emoji markup is applied after the text is set, because it works on the finished label.
        ChatData.Ins.PrintEmoji(view.lbl_chat_text.uiLabel, true);
        
        this.chatTextQueue.Enqueue(view);
        // The new view is already in the queue, so it moves up by its own height along with every
        // older line. Each new line pushes the stack up by exactly its height.
        foreach (ComponentChatMainTextView textView in this.chatTextQueue) {
            textView.go.transform.localPosition += new Vector3(0f, view.lbl_chat_text.Size.y, 0f);
        }
        // This runs once per add, so the count never goes above the cap. The oldest line is
        // removed from both the queue and go_chat.
        if (this.chatTextQueue.Count > MAX_MAIN_CHAT_TEXT_COUNT) {
            ComponentChatMainTextView view2 = this.chatTextQueue.Dequeue();
            go_chat.RemoveItem(view2);
        }

        RefreshChatRedPoint();
    }

    public void SetGoUpGradeEffectShow() {
        // Plays the upgrade effect on the portrait, then offsets it relative to the portrait when
        // the effect object is returned.
        GameObject effectObj = Singleton<EffectManager>.Ins.AddUiEffect("zhanchangshengji_01", btn_player_portrait.tf, btn_player_portrait.GetWidget(), true, 3f, true);
        if (effectObj != null) {
            effectObj.GetComponent<Transform>().localPosition = new Vector3(20f, -40f, 0f);
        }
    }

    void UpdateFighting() {
        int fighting = GeneralData.Ins.GetFighting();
        // Fighting power of 0 or less hides the whole fighting block instead of showing 0.
        if (fighting > 0) {
            this.go_fighting.SetActive(true);
            this.lbl_fighting.Text = fighting.ToString();
        }
        else {
            this.go_fighting.SetActive(false);
        }
    }

    /// <summary>
    /// The email id is not used. Add, update and delete all lead to the same red-point check.
    /// </summary>
    void UpdateEmail(long emailId) {
        RefreshEmailRedPoint();
    }

    /// <summary>
    /// Chat and email buttons stay hidden until the guide is complete. The check is skipped before
    /// Init.
    /// </summary>
    public void CheckGuideComplete() {
        if (!isInit) {
            return;
        }
        if (GuideMgr.Ins.IsGuideComplete()) {
            this.btn_chat_small.SetActive(true);
            this.btn_email.SetActive(true);
            this.btn_chat.SetActive(true);
        }
        else {
            this.btn_chat_small.SetActive(false);
            this.btn_email.SetActive(false);
            this.btn_chat.SetActive(false);
        }
    }

    public void CheckRobBtn() {
        if (!isInit) {
            return;
        }
        // Peek reads the next entry without consuming it. Only a click on the button dequeues it.
        GeneralRobInfoMessageVo robInfoMessageVo = GeneralData.Ins.RobGeneralPeek();
        if (robInfoMessageVo != null) {
            this.btn_general_rob.SetActive(true);

            LeaderConfigVo leaderCfg = ConfigManager.Ins.Get<LeaderConfigVo>(robInfoMessageVo.robbedGeneralId);
            if (leaderCfg != null) {
                // If the leader config is missing, the button is shown but the label keeps its
                // previous text.
                this.lbl_general_rob.Text = leaderCfg.name + Language.GetTextByLanguageId(543);
            }
        }
        else {
            this.btn_general_rob.SetActive(false);
        }
        grid_function.Reposition();
    }

    /// <summary>
    /// Saves the rarity so the next unlock click describes the same rarity.
    /// </summary>
    public void GeneralOpen(ERare eRare) {
        if (!isInit) {
            return;
        }
        this.unlockGeneralRare = eRare;
        this.lbl_general_unlock.Text = Language.GetERareDesc(eRare) + Language.GetTextByLanguageId(544);
        this.btn_general_unlock.SetActive(true);
        grid_function.Reposition();
    }

    void GeneralSupplyStart() {
        grid_function.Reposition();
    }

    void GeneralSupplyComplete() {
        grid_function.Reposition();
    }

    public void RepositionGrid() {
        grid_function.Reposition();
    }

    public void SetBtnArenaShow(bool isShow) {
        btn_arena.SetActive(isShow);
    }

    public void RefreshChatRedPoint() {
        if (ChatData.Ins.HasRedPoint()) {
            this.sp_redpoint_chat.SetActive(true);
        }
        else {
            this.sp_redpoint_chat.SetActive(false);
        }
    }

    void RefreshEmailRedPoint() {
        if (EmailData.Ins.HasRedPoint()) {
            this.sp_redpoint_email.SetActive(true);
        }
        else {
            this.sp_redpoint_email.SetActive(false);
        }
    }

    public void RefreshArenaRedPointShow() {
        // Skipped while isNoOpen is set. The point is shown when there is a role and its expRate
        // is below 1.3. For example, 1.2 shows it, and 1.3 or no role hides it.
        if (isNoOpen) {
            return;
        }
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null && roleMessageVo.expRate < 1.3f) {
            this.sp_arena_redPoint.SetActive(true);
        }
        else {
            this.sp_arena_redPoint.SetActive(false);
        }
    }

    /// <summary>
    /// The view is added to the grid right away. The config it holds is handed to
    /// SystemOpenMediator later, by ShowSysNew.
    /// </summary>
    public void AddNewSystemGo(SystemOpenConfigVo vo) {
        ComponentSystemNewView view = grid_function.AddItem<ComponentSystemNewView>();
        view.RefreshView(vo);
        sysNewViews.Enqueue(view);
        RepositionGrid();
    }

    /// <summary>
    /// Acts only when BattleMgr has set isClickBack. The flag is cleared first, and at most one
    /// entry is handed to SystemOpenMediator per call.
    /// </summary>
    public void ShowSysNew() {
        if (BattleMgr.Ins.isClickBack) {
            BattleMgr.Ins.isClickBack = false;
            if (sysNewViews.Count > 0) {
                ComponentSystemNewView view = sysNewViews.Dequeue();
                MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(view.curConfigVo);
            }
        }
    }
    /// <summary>
    /// Tweens the chat button, top bar and right bar to their hidden or shown local positions over
    /// 0.5 seconds, and sets each one's active state right after its tween starts.
    /// </summary>
    public void ControlEdgeMove(bool isHide) {
        if (isHide) {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.btn_chat.tf, this.btn_chat.tf.localPosition, new Vector3(-493f, -413f, 0f), 0.5f);
            this.btn_chat.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_top.tf, this.go_top.tf.localPosition, new Vector3(0f, 160f, 0f), 0.5f);
            this.go_top.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_right.tf, this.go_right.tf.localPosition, new Vector3(-155f, 0f, 0f), 0.5f);
            this.go_right.SetActive(false);
        }
        else {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.btn_chat.tf, this.btn_chat.tf.localPosition, new Vector3(-493f, -312f, 0f), 0.5f);
            this.btn_chat.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_top.tf, this.go_top.tf.localPosition, new Vector3(0f, 0f, 0f), 0.5f);
            this.go_top.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_right.tf, this.go_right.tf.localPosition, new Vector3(0f, 0f, 0f), 0.5f);
            this.go_right.SetActive(true);
        }
    }
}
