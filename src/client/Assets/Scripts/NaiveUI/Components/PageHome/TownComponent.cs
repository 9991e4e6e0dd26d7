/*
 * Drives one town marker on the world map. GetCom binds the marker's widgets from the panel by
 * type-tagged names, and Init starts its standing effects and fixed texts. After that,
 * RefreshTownUI and the narrower Refresh methods (reward, fief, vote, affair, trade, country war)
 * redraw parts of the marker from WorldData, RoleData and related singletons, then reposition the
 * grids. Click handlers send requests or open mediators, using curCityId or the town name two
 * levels above the clicked button. curCityId has to be set before any refresh, because
 * RefreshTownUI ignores other ids. curCityState, which RefreshTownUI caches, is later read by
 * click and arrow handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 城池所有组件
/// </summary>
public class TownComponent : BaseComponentView
{
    /// <summary>
    /// GetCom assigns each widget field below from the panel by its type-prefixed name; the public
    /// fields are otherwise only written by that method.
    /// </summary>
    public CGameObject go_state_effect;
    public CButton btn_twon_icon;
    public CGameObject go_flag;
    public CSprite sp_state_icon;
    public CLabel lbl_atk_num;
    public CLabel lbl_def_num;
    public CSprite sp_def_icon;
    public CSprite sp_rebel_icon;
    public CGameObject go_define;
    public CGameObject go_get_fief;
    public CGrid grid_tip;

    public CGameObject go_owncity;
    public CLabel lbl_town_own_num;
    public CGameObject go_name;
    public CSprite sp_city_type_bg;
    public CLabel lbl_city_name;
    public CGrid grid_remark;
    public CSprite sp_ground_type_icon;
    public CGameObject go_sprite_star1;
    public CGameObject go_sprite_star2;
    public CGameObject go_my_city;
    public CGameObject go_my_own_city;

    public CGameObject go_attack_num;
    public CGameObject go_vote_icon;
    public CButton btn_vote_icon;
    public CLabel lbl_attack_num;

    public CButton btn_reward;
    public CButton btn_fief;
    public CButton btn_bussiness;
    public CButton btn_affair_event;
    public CGameObject go_effectAffair_pos;
    public CGrid grid_btn;

    public CLabel lbl_affairCountDown_time;
    public CProgressBar pb_affairCountDown_time;
    public CSprite sp_assistant_icon;
    /// <summary>
    /// Despite the sp_ prefix these two are buttons, looked up with the (Button) tag and cast to
    /// CButton in GetCom.
    /// </summary>
    public CButton sp_change;
    public CButton sp_apply;
    public CLabel lbl_isCastellan;
    public CLabel lbl_Castellan_lv;
    public CSprite sp_txt_show;
    public CSprite sp_vote;
    public CLabel lbl_vote_num;
    public CSprite sp_txt_vote;

    public CLabel lbl_affair_name;
    public CLabel lbl_bussiness_time;
    public CProgressBar pb_bussiness_time;
    public CLabel lbl_bussiness_state;
    public CProgressBar pb_rebuild_time;
    public CLabel lbl_time;
    public CSprite sp_capital_remark;
    public CLabel lbl_reward_time;

    public CGameObject go_town_direct_pos;
    public CGameObject go_reward_direct_pos;
    public CGameObject go_bussiness_direct_pos;
    public CGameObject go_affair_direct_pos;

    // 国战模块
    public CGameObject go_countrywar;       // 国战组
    /// <summary>
    /// The country-war fields below are shown only when RefreshTownUI finds RealState.bothBattle,
    /// which then calls UpdateCountryWar to fill them.
    /// </summary>
    public CGameObject go_showeffect;       // 国战阵旗特效
    public CButton btn_country_war;         // 国战部门
    public CSprite sp_bg_atk1;              // 攻1阵旗
    public CLabel lbl_camp_atk1;            // 攻1进度
    public CSprite sp_bg_atk2;              // 攻2阵旗
    public CLabel lbl_camp_atk2;            // 攻2进度
    public CLabel lbl_prograss_atk;         // 攻击值
    public CSprite sp_bg_def1;              // 守1阵旗         
    public CLabel lbl_camp_def1;            // 守1进度
    public CSprite sp_bg_def2;              // 守2阵旗
    public CLabel lbl_camp_def2;            // 守2进度
    public CLabel lbl_prograss_def;         // 防守值
    public CSprite sp_conquer_state;        // 征服状态
    public CLabel lbl_reward;               // 城池奖励
    public CLabel lbl_rebuilding;           // 重建
    public CLabel lbl_country_war;          // 国战

    public CGameObject go_my_own_city_effect;

    public TownGridComponent townGridComponent = new TownGridComponent();

    /// <summary>
    /// Anchor positions for the attack and defence progress labels, chosen by UpdateCountryWar
    /// through SetCountryWarHpProgress: atk1 with def2 when the town belongs to the alliance, atk2
    /// with def1 when the alliance attacks it, atk1 with def1 when no alliance is active.
    /// </summary>
    private Vector2 pos_atk1 = new Vector2(-19f, 43f);
    private Vector2 pos_atk2 = new Vector2(-41f, 43f);
    private Vector2 pos_def1 = new Vector2(88f, 43f);
    private Vector2 pos_def2 = new Vector2(109f, 31f);

    /// <summary>
    /// Local offsets for eff_yexi in PlayYeXiChengChi, keyed by towntap 2, 3 and 4; for any other
    /// towntap the effect keeps whatever position it already has.
    /// </summary>
    private Vector3 pos_2 = new Vector3(-13f, -33f, 0f);
    private Vector3 pos_3 = new Vector3(-13f, -18f, 0f);
    private Vector3 pos_4 = new Vector3(-13f, -10f, 0f);

    /// <summary>
    /// Owned by CreateFlagObjectEffect, which destroys the previous object before adding a new one,
    /// so at most one flag effect sits under go_flag at a time.
    /// </summary>
    public GameObject flagObj; //旗帜特效对象
    /// <summary>
    /// Must match the id passed to RefreshTownUI, which returns early otherwise; vote, affair,
    /// trade, reward-arrow and country-war actions all act on this id.
    /// </summary>
    public int curCityId;
    /// <summary>
    /// Written only by RefreshTownUI while a current role exists; read by BtnClickTownIcon and,
    /// through the mediator's town dictionary, by ControlDirectArrowShowByState.
    /// </summary>
    public RealState curCityState;

    /// <summary>
    /// Stored by RefreshRewardUI whenever a positive leftTime shows the reward button;
    /// BtnClickReward sends it to the server outside the guide step.
    /// </summary>
    private long atkRewardId;

    /// <summary>
    /// Effect handles kept for later toggling: eff_gong is created in Init, while effect_gz and
    /// eff_yexi are created lazily on first show and afterwards only toggled, never recreated.
    /// </summary>
    private GameObject eff_gong;
    private GameObject effect_gz;
    private GameObject eff_yexi;

    /// <summary>
    /// GameObject lookups are assigned directly; the others are cast with as, so a found object of
    /// a different wrapper type ends up as null in its field.
    /// </summary>
    protected override void GetCom()
    {
        // The tag in parentheses must match the widget kind registered in the panel, or the lookup
        // yields nothing for that field.
        go_state_effect = this.panel.GetCom("(GameObject)go_state_effect");

        this.btn_twon_icon = this.panel.GetCom("(Button)btn_twon_icon") as CButton;
        this.go_flag = this.panel.GetCom("(GameObject)go_flag");
        this.sp_state_icon = this.panel.GetCom("(Sprite)sp_state_icon") as CSprite;
        this.lbl_atk_num = this.panel.GetCom("(Label)lbl_atk_num") as CLabel;
        this.lbl_def_num = this.panel.GetCom("(Label)lbl_def_num") as CLabel;
        this.sp_def_icon = this.panel.GetCom("(Sprite)sp_def_icon") as CSprite;
        this.sp_rebel_icon = this.panel.GetCom("(Sprite)sp_rebel_icon") as CSprite;
        this.go_define = this.panel.GetCom("(GameObject)go_define");
        this.go_get_fief = this.panel.GetCom("(GameObject)go_get_fief");
        this.grid_tip = this.panel.GetCom("(Grid)grid_tip") as CGrid;

        this.go_owncity = this.panel.GetCom("(GameObject)go_owncity");
        this.lbl_town_own_num = this.panel.GetCom("(Label)lbl_town_own_num") as CLabel;
        this.go_name = this.panel.GetCom("(GameObject)go_name");
        this.sp_city_type_bg = this.panel.GetCom("(Sprite)sp_city_type_bg") as CSprite;
        this.lbl_city_name = this.panel.GetCom("(Label)lbl_city_name") as CLabel;
        this.sp_ground_type_icon = this.panel.GetCom("(Sprite)sp_ground_type_icon") as CSprite;
        this.go_sprite_star1 = this.panel.GetCom("(GameObject)go_sprite_star1");
        this.go_sprite_star2 = this.panel.GetCom("(GameObject)go_sprite_star2");
        this.go_my_city = this.panel.GetCom("(GameObject)go_my_city");
        this.go_my_own_city = this.panel.GetCom("(GameObject)go_my_own_city");

        this.go_attack_num = this.panel.GetCom("(GameObject)go_attack_num");
        this.go_vote_icon = this.panel.GetCom("(GameObject)go_vote_icon");
        this.lbl_attack_num = this.panel.GetCom("(Label)lbl_attack_num") as CLabel;

        this.btn_reward = this.panel.GetCom("(Button)btn_reward") as CButton;
        this.btn_fief = this.panel.GetCom("(Button)btn_fief") as CButton;
        this.btn_affair_event = this.panel.GetCom("(Button)btn_affair_event") as CButton;
        this.go_effectAffair_pos = this.panel.GetCom("(GameObject)go_effectAffair_pos");
        this.grid_btn = this.panel.GetCom("(Grid)grid_btn") as CGrid;
        this.grid_remark = this.panel.GetCom("(Grid)grid_remark") as CGrid;

        this.lbl_affairCountDown_time = this.panel.GetCom("(Label)lbl_affairCountDown_time") as CLabel;
        this.pb_affairCountDown_time = this.panel.GetCom("(ProgressBar)pb_affairCountDown_time") as CProgressBar;
        this.sp_assistant_icon = this.panel.GetCom("(Sprite)sp_assistant_icon") as CSprite;
        this.sp_change = this.panel.GetCom("(Button)sp_change") as CButton;
        this.sp_apply = this.panel.GetCom("(Button)sp_apply") as CButton;
        this.lbl_isCastellan = this.panel.GetCom("(Label)lbl_isCastellan") as CLabel;
        this.lbl_Castellan_lv = this.panel.GetCom("(Label)lbl_Castellan_lv") as CLabel;
        this.sp_txt_show = this.panel.GetCom("(Sprite)sp_txt_show") as CSprite;
        this.sp_vote = this.panel.GetCom("(Sprite)sp_vote") as CSprite;
        this.lbl_vote_num = this.panel.GetCom("(Label)lbl_vote_num") as CLabel;
        this.btn_vote_icon = this.panel.GetCom("(Button)btn_vote_icon") as CButton;
        this.sp_txt_vote = this.panel.GetCom("(Sprite)sp_txt_vote") as CSprite;

        this.lbl_affair_name = this.panel.GetCom("(Label)lbl_affair_name") as CLabel;

        this.btn_bussiness = this.panel.GetCom("(Button)btn_bussiness") as CButton;
        this.lbl_bussiness_time = this.panel.GetCom("(Label)lbl_bussiness_time") as CLabel;
        this.pb_bussiness_time = this.panel.GetCom("(ProgressBar)pb_bussiness_time") as CProgressBar;
        this.lbl_bussiness_state = this.panel.GetCom("(Label)lbl_bussiness_state") as CLabel;

        this.pb_rebuild_time = this.panel.GetCom("(ProgressBar)pb_rebuild_time") as CProgressBar;
        this.lbl_time = this.panel.GetCom("(Label)lbl_time") as CLabel;

        this.sp_capital_remark = this.panel.GetCom("(Sprite)sp_capital_remark") as CSprite;
        this.lbl_reward_time = this.panel.GetCom("(Label)lbl_reward_time") as CLabel;

        this.lbl_reward = this.panel.GetCom("(Label)lbl_reward") as CLabel;
        this.lbl_rebuilding = this.panel.GetCom("(Label)lbl_rebuilding") as CLabel;
        this.lbl_country_war = this.panel.GetCom("(Label)lbl_country_war") as CLabel;

        // 方向箭头
        this.go_reward_direct_pos = this.panel.GetCom("(GameObject)go_reward_direct_pos");
        // These are parents for the arrow effects; ControlDirectArrowShowByState checks their
        // child counts so that repeated calls do not stack arrows.
        this.go_bussiness_direct_pos = this.panel.GetCom("(GameObject)go_bussiness_direct_pos");
        this.go_affair_direct_pos = this.panel.GetCom("(GameObject)go_affair_direct_pos");
        this.go_town_direct_pos = this.panel.GetCom("(GameObject)go_town_direct_pos");

        // 国战
        this.go_countrywar = this.panel.GetCom("(GameObject)go_countrywar");
        this.go_showeffect = this.panel.GetCom("(GameObject)go_showeffect");
        this.btn_country_war = this.panel.GetCom("(Button)btn_country_war") as CButton;
        this.sp_bg_atk1 = this.panel.GetCom("(Sprite)sp_bg_atk1") as CSprite;
        this.lbl_camp_atk1 = this.panel.GetCom("(Label)lbl_camp_atk1") as CLabel;
        this.sp_bg_atk2 = this.panel.GetCom("(Sprite)sp_bg_atk2") as CSprite;
        this.lbl_camp_atk2 = this.panel.GetCom("(Label)lbl_camp_atk2") as CLabel;
        this.lbl_prograss_atk = this.panel.GetCom("(Label)lbl_prograss_atk") as CLabel;
        this.sp_bg_def1 = this.panel.GetCom("(Sprite)sp_bg_def1") as CSprite;
        this.lbl_camp_def1 = this.panel.GetCom("(Label)lbl_camp_def1") as CLabel;
        this.sp_bg_def2 = this.panel.GetCom("(Sprite)sp_bg_def2") as CSprite;
        this.lbl_camp_def2 = this.panel.GetCom("(Label)lbl_camp_def2") as CLabel;
        this.lbl_prograss_def = this.panel.GetCom("(Label)lbl_prograss_def") as CLabel;
        this.sp_conquer_state = this.panel.GetCom("(Sprite)sp_conquer_state") as CSprite;

        this.go_my_own_city_effect = this.panel.GetCom("(GameObject)go_my_own_city_effect");
    }

    /// <summary>
    /// After base.Init, starts the standing effects on the bound widgets, binds the country-war
    /// click once and sets three fixed texts from language ids; the other buttons get their
    /// delegates later, in the refresh methods that show them.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);

        // Only this handle is kept, because PlayYeXiChengChi hides it through ShowEffGong while
        // the night-raid effect shows; the other effects started here are never touched again.
        this.eff_gong = EffectManager.Ins.PlayUiEffect("gong", this.sp_state_icon.tf, this.sp_state_icon.GetWidget(), 0, false);
        EffectManager.Ins.PlayUiEffect("shou", this.sp_def_icon.tf, this.sp_def_icon.GetWidget(), 0, false);
        EffectManager.Ins.PlayUiEffect("pan", this.sp_rebel_icon.tf, this.sp_rebel_icon.GetWidget(), 0f, false);
        EffectManager.Ins.PlayUiEffect("zhengwu_tongyong", this.btn_reward.tf, this.btn_reward.GetWidget(), 0, false);

        // These effects are anchored on widgets whose visibility the refresh methods toggle, for
        // example go_define only in defineState and sp_vote only when RefreshVoteUI shows the vote
        // marker, so the effects appear and vanish with their anchors.
        EffectManager.Ins.PlayUiEffect("kefangshou", this.go_define.tf, this.btn_twon_icon.GetWidget(), 0, true);
        EffectManager.Ins.PlayUiEffect("zhengwu_tongyong", this.go_effectAffair_pos.tf, this.btn_affair_event.GetWidget(), 0, false);
        EffectManager.Ins.PlayUiEffect("toupiaoxuancheng", this.sp_vote.tf, this.sp_vote.GetWidget(), 0, true);
        EffectManager.Ins.PlayUiEffect("fengdi_liuguang", this.go_my_own_city_effect.tf, this.go_my_own_city.GetWidget(), 0, true);
        this.btn_country_war.SetClickDelegate(OnBtnCountryWarClick);

        // The label texts are set once here and never refreshed, so a language switch after Init
        // leaves them unchanged.
        this.lbl_reward.Text = Language.GetTextByLanguageId(1004);
        this.lbl_rebuilding.Text = Language.GetTextByLanguageId(1005);
        this.lbl_country_war.Text = Language.GetTextByLanguageId(1006);
    }

    /// <summary>
    /// Overrides the font size of the listed labels with fixed values; labels not listed here keep
    /// their prefab sizes.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        this.lbl_atk_num.FontSize = 24;
        this.lbl_def_num.FontSize = 24;
        this.lbl_town_own_num.FontSize = 24;
        this.lbl_city_name.FontSize = 24;
        this.lbl_attack_num.FontSize = 24;
        this.lbl_reward_time.FontSize = 16;
        this.lbl_reward.FontSize = 16;
        this.lbl_bussiness_time.FontSize = 14;
        this.lbl_bussiness_state.FontSize = 16;
        this.lbl_affairCountDown_time.FontSize = 14;
        this.lbl_affair_name.FontSize = 16;
        this.lbl_isCastellan.FontSize = 16;
        this.lbl_Castellan_lv.FontSize = 16;
        this.lbl_vote_num.FontSize = 22;
        this.lbl_time.FontSize = 14;
        this.lbl_rebuilding.FontSize = 20;
        this.lbl_country_war.FontSize = 20;
        this.lbl_camp_atk1.FontSize = 22;
        this.lbl_camp_atk2.FontSize = 22;
        this.lbl_prograss_atk.FontSize = 14;
        this.lbl_prograss_def.FontSize = 14;
        this.lbl_camp_def2.FontSize = 22;
        this.lbl_camp_def1.FontSize = 22;
    }

    /// <summary>
    /// Rebel towns of another camp only show tip text 191. For any other state, the city request is
    /// sent only while the map is in townState, so clicks in other map modes do nothing.
    /// </summary>
    public void BtnClickTownIcon(CButton source)
    {
        if (this.curCityState == RealState.rebelOtherState)
        {
           // 如果是其他阵营叛军的话，不可点击打开城池
           MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(191));
        }
        else
        {
            if (WorldData.Ins.curWorldMapState == WorldMapState.townState)
            {
                // The id is parsed from the name of the button's grandparent, so the town root
                // object must stay exactly two levels above btn_twon_icon in the hierarchy.
                int cityId = ModuleUtil.GetTownIdByName(source.tf.parent.parent.name);
                WorldData.Ins.SendGetCityInfo(cityId);
            }
        }
        
    }

    /// <summary>
    /// Opens the reward mediator first. During guide step 1013310 it fills AtkTownRewardData
    /// locally, with no server round trip. Otherwise it requests the content for the reward id that
    /// RefreshRewardUI stored.
    /// </summary>
    public void BtnClickReward(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<WorldAtkTownRewardMediator>().Open();
        if(GuideMgr.Ins.CurGuideStep == 1013310)
        {
            // Both local records share the guide instance id and use cityId 0; the content record
            // gets rank 1 and one csv id taken from that guide config's atkreward_id.
            int instanceId = GuideMgr.Ins.GetInstanceGuideSceneID();
            AtkCityAwardInfoMessageVo vo = new AtkCityAwardInfoMessageVo()
            {
                id = instanceId,
                cityId = 0,
                createTime = DateTime.Now
            };

            AtkTownRewardData.Ins.UpdateAtkTownReward(vo);

            GetAtkCityAwardContentRespMessageVo contentVo = new GetAtkCityAwardContentRespMessageVo()
            {
                id = instanceId,
                cityId = 0,
                rank = 1,
            };

            GuideWarConfigVo guideWarConfigVo = ConfigManager.Ins.Get<GuideWarConfigVo>(instanceId);
            // int.Parse throws if atkreward_id is not a plain integer, and a missing config for
            // instanceId makes this line throw before anything is updated.
            contentVo.csvIds.Add(int.Parse(guideWarConfigVo.atkreward_id));

            AtkTownRewardData.Ins.UpdateAtkTownReward(contentVo);

            this.btn_reward.SetActive(false);
            // With the default leftTime of 0, RefreshRewardUI takes its expiry path: it removes
            // any dicAtkTownRewardType_Vo entry under instanceId, hides the button and timer, and
            // refreshes the map's reward button.
            this.RefreshRewardUI(instanceId);
        }
        else{
            AtkTownRewardData.Ins.SendGetAtkCityAwardContentReq(atkRewardId);
        }
    }

    public void BtnClickFief(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open();
    }

    /// <summary>
    /// Uses the same grandparent-name lookup as BtnClickTownIcon, so sp_apply must sit two levels
    /// below the town root.
    /// </summary>
    public void BtnClickApply(CButton source)
    {
        int cityId = ModuleUtil.GetTownIdByName(source.tf.parent.parent.name);
        FiefBuildingData.Ins.SendTackManor(cityId);
    }

    /// <summary>
    /// 城郡太守改派
    /// </summary>
    /// <param name="source"></param>
    public void BtnClickChange(CButton source)
    {
        // Sends the same SendTackManor request as BtnClickApply; the two handlers differ only in
        // which button they are bound to.
        int cityId = ModuleUtil.GetTownIdByName(source.tf.parent.parent.name);
        FiefBuildingData.Ins.SendTackManor(cityId);
    }

    /// <summary>
    /// Uses curCityId rather than the hierarchy name, so the vote goes to whichever city this
    /// component was last assigned.
    /// </summary>
    public void BtnClickVote(CButton source)
    {
        VoteData.Ins.SendAtkCityTaskVote(curCityId);
    }

    /// <summary>
    /// For a started affair it opens the info view directly. For one not started yet, it checks the
    /// queue cap and then rewrites the affair's gaId to an event of the same type2 matching the
    /// player's tier. After that it either executes at once or opens the info view. The assistant
    /// check at the end runs on every click, even when the town or affair is missing.
    /// </summary>
    public void BtnClickAffair(CButton source)
    {
        TownVo vo = WorldData.Ins.GetTownVo(curCityId);
        // 只有自己执政的城池才可以处理事件
        if (vo != null && vo.affairVo != null)
        {
            // 已经开始的，状态变成已上报
            if (vo.affairVo.isStart)
            {
                // The mediator reads curAffPInfoMessageVo, so it has to be assigned before Open.
                WorldData.Ins.curAffPInfoMessageVo = vo.affairVo;
                MediatorManager.Ins.GetBaseMediator<AffairEventInfoMediator>().Open();

            }  // 没有开始的，有上报的队列
            else
            {
                // 上报判断事件队列数量配置
                CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2605);
                // The parameter of config entry 2605 is parsed as an upper bound: the report path
                // continues only while affairQueueNumber is below it, and otherwise the click does
                // nothing beyond the assistant check.
                if (curConfigConfigVo != null)
                {
                    if (WorldData.Ins.affairQueueNumber < GameUtil.IntParse(curConfigConfigVo.parameter))
                    {
                        // 得到事件类型
                        int gaType2 = ConfigManager.Ins.Get<EventConfigVo>(vo.affairVo.gaId).type2;
                        // 上报事件判断等阶配置
                        CurConfigConfigVo curConfigConfigVo2 = ConfigManager.Ins.Get<CurConfigConfigVo>(2603);
                        // The tier is the role level divided by the parameter of entry 2603,
                        // rounded up; for example, level 25 with parameter 10 gives 2.5, so tier
                        // 3, while level 20 gives exactly 2.
                        double temp = RoleData.Ins.GetCurRole().level / double.Parse(curConfigConfigVo2.parameter);
                        int curTypeLevel = (int)Math.Ceiling(temp);

                        // 不一定是当前城池事件;随机获得符合当前城池对应等阶的不同事件（比如当前城池中的两个事件都是一种类型但等阶不同，回复类型的）。
                        List<EventConfigVo> eventConfigVoList = ConfigManager.Ins.GetList<EventConfigVo>();
                        if (eventConfigVoList != null)
                        {
                            // Every config with the same type2 whose level_cvList contains the
                            // tier rewrites the gaId, so the last match in list order wins; with
                            // no match the original gaId stays.
                            for (int i = 0; i < eventConfigVoList.Count; i++)
                            {
                                if (gaType2 == eventConfigVoList[i].type2)
                                {
                                    // 判断对应等阶
                                    for (int j = 0; j < eventConfigVoList[i].level_cvList.Count; j++)
                                    {
                                        if (eventConfigVoList[i].level_cvList[j] == curTypeLevel)
                                        {
                                            // 需要请求事件内容，赋值覆盖
                                            GoveAffProgressInfoMessageVo temp1 = new GoveAffProgressInfoMessageVo();
                                            temp1 = vo.affairVo;
                                            temp1.cityId = this.curCityId;
                                            temp1.gaId = eventConfigVoList[i].id;
                                            WorldData.Ins.curAffPInfoMessageVo = vo.affairVo = temp1;
                                        }
                                    }
                                }
                            }
                        }

                        // 赏金事件弹出一个界面确认是否执行
                        EventConfigVo tempVo = ConfigManager.Ins.Get<EventConfigVo>(vo.affairVo.gaId);
                        // The event is looked up again with the possibly rewritten gaId; if no
                        // config exists for it, neither the exec request nor the info view
                        // happens.
                        if (tempVo != null)
                        {
                            // 事件等于赏金时，无需选择接受与否,直接上报服务器，并且提示信息UI
                            if (tempVo.type1 == 6)
                            {
                                // type1 6 skips the confirmation view and sends SendExecGA
                                // straight away with the cached gaId, the current city and a third
                                // argument of 0.
                                int tempGaId = vo.affairVo.gaId;
                                WorldData.Ins.SendExecGA(tempGaId, curCityId, 0);

                            }
                            else
                            {
                                MediatorManager.Ins.GetBaseMediator<AffairEventInfoMediator>().Open();
                            }


                        }
                    }
                }
            }
        }

        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Industry);
    }

    /// <summary>
    /// Requires the building with id 12 and its message. Free slots are the inn limit for that
    /// building's level plus the tech bonus, minus the current queue size: limit 3, bonus 1 and
    /// size 4 leave 0 and show tip 192, while size 2 leaves 2 and proceeds.
    /// </summary>
    public void BtnClickBussiness(CButton source)
    {
        BuildingVo buildingVo = BuildingData.Ins.GetBuilding(12);
        if (buildingVo != null && buildingVo.messageVo != null)
        {
            // 行会等阶
            BuildingInnConfigVo innConfigVo = ConfigManager.Ins.Get<BuildingInnConfigVo>(buildingVo.level);
            if (innConfigVo != null)
            {
                int temp = innConfigVo.limit + BuildingTechnologyData.Ins.TradeLimitAdd - TradeData.Ins.myTradeQueueMessageVo.size;
                // 未满时行会可以接单
                if (temp > 0)
                {

                    // Only a trade in CanTradeState is accepted; other states, or no trade for the
                    // city, make the click do nothing even when slots are free.
                    TradeVo tradeVo = TradeData.Ins.GetTownTrade(curCityId);
                    if (tradeVo != null && tradeVo.tradeState == TradeState.CanTradeState)
                    {
                        // The local state becomes IsTradeState before the request is sent, so the
                        // trade no longer passes the CanTradeState check above while the reply is
                        // pending.
                        TradeData.Ins.UpdateTradeVo(curCityId, TradeState.IsTradeState);
                        TradeData.Ins.SendReceiveTradeReq(curCityId);
                    }
                }
                else  // 满时
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(192));
                }
            }
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(139));
        }
    }

    /// <summary>
    /// Used as the enable delegate of the reward and fief buttons. It tints every child UIWidget
    /// under the button except the button's own widget: labels always go white, and other widgets
    /// take the normal or disabled color.
    /// </summary>
    public void SetEnableColor(CButton resource, bool isEnbaled)
    {
        //灰置按钮
        {
            // The UIButton component must be on the same transform as the CButton, since its
            // transform is where the child search starts.
            UIButton uiBtn = resource.tf.GetComponent<UIButton>();
            foreach (var com in uiBtn.transform.GetComponentsInChildren<UIWidget>())
            {
                //不对自己染色
                if (com == resource.GetWidget()) continue;
                if (com is UILabel)
                {
                    com.color = Color.white;
                }
                else com.color = isEnbaled ? Const.btnNormalColor : Const.btnDisabledColor;
            }
        }
    }

    /// <summary>
    /// Redraws the whole marker for cityId. It returns at once when the town is unknown or the id
    /// is not curCityId. Otherwise it resets indicators to a baseline, sets flag, name, stars, icon
    /// and terrain, then applies the state derived from the role camp and tracks rebuilding towns.
    /// </summary>
    public void RefreshTownUI(int cityId)
    {
        TownVo vo = WorldData.Ins.GetTown(cityId);

        if(vo == null || cityId != curCityId)
        {
            return;
        }

        // The baseline hides what the state branches may show, so indicators from the previous
        // state do not linger; for example go_define is hidden here and reshown only for
        // defineState.
        this.go_owncity.SetActive(false);
        this.go_attack_num.SetActive(false);
        this.go_flag.SetActive(true);
        this.pb_rebuild_time.SetActive(false);
        this.sp_capital_remark.SetActive(false);
        this.sp_rebel_icon.SetActive(false);
        this.go_define.SetActive(false);
        // Calling with all defaults hides the vote marker, the vote button and the conquer state,
        // so callers must call RefreshVoteUI again afterwards to show them.
        this.RefreshVoteUI(false);
        this.HideEffectGZ();

        // Towns of the player's own camp get the animated _donghua flag variants, and other camps
        // the static ones; a camp outside blue, green and red leaves the previous flag object in
        // place.
        if (RoleData.Ins.GetCurRole() != null)
        {
            if (vo.messageVo.camp == RoleData.Ins.GetCurRole().camp)
            {
                if (vo.messageVo.camp == (int)RoleCamp.blue)
                {
                    this.CreateFlagObjectEffect("lanqi_donghua");
                }
                else if (vo.messageVo.camp == (int)RoleCamp.green)
                {
                    this.CreateFlagObjectEffect("lvqi_donghua");
                }
                else if (vo.messageVo.camp == (int)RoleCamp.red)
                {
                    this.CreateFlagObjectEffect("hongqi_donghua");
                }
            }
            else
            {
                if (vo.messageVo.camp == (int)RoleCamp.blue)
                {
                    this.CreateFlagObjectEffect("lanqi");
                }
                else if (vo.messageVo.camp == (int)RoleCamp.green)
                {
                    this.CreateFlagObjectEffect("lvqi");
                }
                else if (vo.messageVo.camp == (int)RoleCamp.red)
                {
                    this.CreateFlagObjectEffect("hongqi");
                }
            }
        }
        
        // 修改城名
        this.lbl_city_name.Text = vo.configVo.name;
        // 修改星级
        if (vo.messageVo.star == 0)
        {
            // Star count sets the background width: 0 stars gives 94, 1 gives 115 and 2 gives 140.
            // Any other value leaves the previous star visibility and width untouched.
            this.go_sprite_star1.SetActive(false);
            this.go_sprite_star2.SetActive(false);
            this.sp_city_type_bg.Size = new Vector2(94f, 32f);
        }
        else if (vo.messageVo.star == 1)
        {
            this.go_sprite_star1.SetActive(true);
            this.go_sprite_star2.SetActive(false);
            this.sp_city_type_bg.Size = new Vector2(115f, 32f);
        }
        else if (vo.messageVo.star == 2)
        {
            this.go_sprite_star1.SetActive(true);
            this.go_sprite_star2.SetActive(true);
            this.sp_city_type_bg.Size = new Vector2(140f, 32f);
        }
        
        // For example, towntap 2 and camp 1 give the sprite name pic_sj_0002_01; the fixed zero
        // padding assumes single-digit towntap and camp values.
        string town_icon = string.Concat("pic_sj_000", vo.messageVo.towntap, "_0", vo.messageVo.camp);
        this.btn_twon_icon.SetSpriteName(town_icon);
        // Each towntap from 1 to 4 sets its own grid_tip offset (-45, -55, -30, -25). Only 1 also
        // shows go_owncity, and only 4 moves sp_city_type_bg, to x -50 without a map icon and -22
        // with one.
        if (vo.messageVo.towntap == 1)
        {
            this.go_owncity.SetActive(true);
            this.sp_capital_remark.SetActive(true);
            this.sp_capital_remark.SetSpriteName("ui_sj_0022_03");
            this.grid_tip.tf.localPosition = new Vector3(38f, -45f, 0f);
        }
        else if (vo.messageVo.towntap == 2)
        {
            this.sp_capital_remark.SetActive(true);
            this.sp_capital_remark.SetSpriteName("ui_sj_0022_01");
            this.grid_tip.tf.localPosition = new Vector3(38f, -55f, 0f);
        }
        else if (vo.messageVo.towntap == 3)
        {
            this.sp_capital_remark.SetActive(true);
            this.sp_capital_remark.SetSpriteName("ui_sj_0022_02");
            this.grid_tip.tf.localPosition = new Vector3(38f, -30f, 0f);
        }
        else if (vo.messageVo.towntap == 4)
        {
            this.grid_tip.tf.localPosition = new Vector3(38f, -25f, 0f);
            if(vo.configVo != null)
            {
                if (string.IsNullOrEmpty(vo.configVo.map_icon))
                {
                    this.sp_city_type_bg.tf.localPosition = new Vector3(-50f, 0f, 0f);
                }
                else
                {
                    this.sp_city_type_bg.tf.localPosition = new Vector3(-22f, 0f, 0f);
                }
            }
            


        }
        // 修改地形图标
        if (vo.configVo != null && !string.IsNullOrEmpty(vo.configVo.map_icon))
        {
            // The terrain icon shows only when the config has a non-empty map_icon; grid_remark is
            // repositioned right after so hidden icons leave no gap.
            this.sp_ground_type_icon.SetActive(true);
            this.sp_ground_type_icon.SetSpriteName(vo.configVo.map_icon);
            
        }
        else
        {
            this.sp_ground_type_icon.SetActive(false);
        }

        // 重新设置显示
        this.grid_remark.Reposition();

        // With no current role the state section is skipped entirely, so curCityState and the
        // state icons keep their previous values.
        if (RoleData.Ins.GetCurRole() != null)
        {
            int roleCamp = RoleData.Ins.GetCurRole().camp;
            RealState stateName = WorldData.Ins.getCityRealState(roleCamp, vo.messageVo);
            this.curCityState = stateName;
            // Country war and the night-raid effect are switched off first; only the bothBattle
            // and strike branches below turn them back on.
            this.go_countrywar.SetActive(false);
            this.PlayYeXiChengChi(false);

            // Enemy, foreign-attack, other-attack and own-attack states all end with the same
            // hidden icons; they differ only in the flag chosen earlier.
            if (stateName == RealState.enmeyState
                || stateName == RealState.otherNationAttackState
                || stateName == RealState.otherAttackState)
            {
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
                this.go_attack_num.SetActive(false);
            }
            else if (stateName == RealState.attackState)
            {
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
                this.go_attack_num.SetActive(false);
            }
            else if (stateName == RealState.defineState)
            {
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.go_define.SetActive(true);
            }
            else if (stateName == RealState.nationAttackState)
            {
                this.sp_state_icon.SetActive(true);
                this.sp_def_icon.SetActive(false);
                this.sp_state_icon.SetSpriteName("ui_sj_0013_01");
                this.go_attack_num.SetActive(false);
                // Both counts are written although only sp_state_icon is made visible here, so
                // lbl_atk_num and lbl_def_num show whatever their own parents allow.
                this.lbl_atk_num.Text = vo.messageVo.enemyNum.ToString();
                this.lbl_def_num.Text = vo.messageVo.defNum.ToString();
            }
            else if (stateName == RealState.nationDefineState)
            {
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(true);
                this.sp_def_icon.SetSpriteName("ui_sj_0013_02");
                this.go_attack_num.SetActive(true);
                // With 0 attackers the count is hidden; otherwise it reads text 214, a full-width
                // colon and the number, for example 12 attackers gives the text followed by ：12.
                if (vo.messageVo.atkPlayers == 0)
                {
                    this.go_attack_num.SetActive(false);
                }
                else
                {
                    this.go_attack_num.SetActive(true);
                    this.lbl_attack_num.Text = Language.GetTextByLanguageId(214) + "：" + vo.messageVo.atkPlayers;
                }
            }
            else if (stateName == RealState.rebelState)
            {
                // Own-camp rebels hide the flag and show the rebel icon; the rebelOtherState
                // branch hides the flag too but leaves the rebel icon hidden by the baseline.
                this.go_flag.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
                this.sp_rebel_icon.SetActive(true);
            }
            else if (stateName == RealState.rebelOtherState)
            {
                this.go_flag.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
            }
            else if (stateName == RealState.bothBattle)
            {
                this.sp_state_icon.SetActive(false);
                this.sp_def_icon.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.go_countrywar.SetActive(true);
                // Fills the country-war flags, labels and button from the town message; see
                // UpdateCountryWar.
                this.UpdateCountryWar(vo.messageVo);
            }
            else if (stateName == RealState.strike)
            {
                this.sp_state_icon.SetActive(true);
                this.sp_def_icon.SetActive(false);
                this.sp_state_icon.SetSpriteName("ui_sj_0023_01");
                // Shows the night-raid effect, which also hides eff_gong through ShowEffGong.
                this.PlayYeXiChengChi(true);
                this.sp_conquer_state.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.lbl_atk_num.Text = vo.messageVo.enemyNum.ToString();
                this.lbl_def_num.Text = vo.messageVo.defNum.ToString();
            }
            else
            {
                // Any state not matched above, buildingState among them, gets the grey flag,
                // replacing the camp flag chosen earlier, and shows the rebuild progress bar.
                this.CreateFlagObjectEffect("huiqi");
                this.sp_state_icon.SetActive(false);
                this.go_attack_num.SetActive(false);
                this.pb_rebuild_time.SetActive(true);
                this.sp_def_icon.SetActive(false);
            }

            // Keeps the shared rebuildingTownList in step with this town: it is added while in
            // buildingState and entries with the same townId are removed for every other state.
            if (stateName == RealState.buildingState)
            {
                WorldData.Ins.rebuildingTownList.Add(vo);
            }
            else
            {
                for (int i = 0; i < WorldData.Ins.rebuildingTownList.Count; i++)
                {
                    if (WorldData.Ins.rebuildingTownList[i].townId == vo.townId)
                    {
                        WorldData.Ins.rebuildingTownList.RemoveAt(i);
                    }
                }
            }

            // Repositioned after all toggles so the visible tip icons close up without gaps.
            this.grid_tip.Reposition();
        }
        
    }

    /// <summary>
    /// Replaces the flag effect under go_flag, sized against the town icon widget; the previous
    /// object is destroyed first so flags never pile up.
    /// </summary>
    private void CreateFlagObjectEffect(string effectName)
    {
        // 删除当前的旗帜对象
        if (this.flagObj != null)
        {
            GameObject.Destroy(this.flagObj);
            this.flagObj = null;
        }

        //创建旗帜特效对象
        this.flagObj = Singleton<EffectManager>.Ins.AddUiEffect(effectName, this.go_flag.tf, this.btn_twon_icon.GetWidget(), false);
    }

    /// <summary>
    /// 刷新攻城奖励按钮及倒计时
    /// </summary>
    /// <param name="rewardId"></param>
    /// <param name="leftTime"></param>
    public void RefreshRewardUI(long rewardId, int leftTime = 0)
    {
        // A leftTime of 0 or less means the reward has expired: its entry is dropped from
        // dicAtkTownRewardType_Vo, the button and timer are hidden, and the map refreshes its
        // reward button display.
        if (leftTime <= 0)
        {
            if (AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.ContainsKey(rewardId))
            {
                AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.Remove(rewardId);
            }
            this.btn_reward.SetActive(false);
            this.lbl_reward_time.SetActive(false);
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshAtkTownRewardBtnShow();
        }
        else
        {
            // Delegates are rebound on each call with the current handlers; drag and press events
            // are forwarded to the WorldMapMediator handlers.
            this.btn_reward.SetActive(true);
            this.atkRewardId = rewardId;
            this.btn_reward.SetClickDelegate(this.BtnClickReward);
            this.btn_reward.SetEnableDelegate(this.SetEnableColor);
            this.btn_reward.SetDragDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressDown);
            this.btn_reward.SetPressDownDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().PressBtnPressDown);
            this.btn_reward.SetPressUpDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressUp);

            // The countdown label appears only in the last 15 units of leftTime; for example 20
            // hides it, while 10 shows the formatted time from GameUtil.GetTimeString.
            if (leftTime <= 15)
            {
                this.lbl_reward_time.SetActive(true);
                this.lbl_reward_time.SetActive(true);
                this.lbl_reward_time.Text = GameUtil.GetTimeString(leftTime);
            }
            else
            {
                this.lbl_reward_time.SetActive(false);
                this.btn_reward.SetActive(true);
            }
        }
        // Runs on both paths so the button grid closes up around a hidden or newly shown reward
        // button.
        this.grid_btn.Reposition();

    }

    /// <summary>
    /// A call with no argument resolves to the parameterless overload below, so the false path here
    /// runs only when false is passed explicitly. That path shows the fief button, plays the
    /// one-shot fief effect and switches the map into fief display. It also resets apply, change
    /// and castellan widgets on every town view, not just this one, then puts FiefBuildingMediator
    /// into CDState.
    /// </summary>
    public void RefreshFiefUI(bool isOldTown = false)
    {
        if (isOldTown)
        {
            // Old towns lose the fief button and both own-city markers; the business button is
            // left as it was.
            this.btn_fief.SetActive(false);
            this.go_my_city.SetActive(false);
            this.go_my_own_city_effect.SetActive(false);
        }
        else
        {
            // 特效
            this.btn_fief.SetActive(true);
            this.btn_bussiness.SetActive(false);
            this.btn_fief.SetClickDelegate(this.BtnClickFief);
            this.btn_fief.SetEnableDelegate(this.SetEnableColor);
            this.btn_fief.SetDragDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressDown);
            this.btn_fief.SetPressDownDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().PressBtnPressDown);
            this.btn_fief.SetPressUpDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressUp);
            this.go_my_city.SetActive(true);
            this.go_my_own_city_effect.SetActive(true);
            EffectManager.Ins.PlayUiEffect("huodefengdi", this.go_get_fief.tf, this.btn_twon_icon.GetWidget(), 2f, false);
            this.sp_txt_show.SetSpriteName("word_sj_0001_05");
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().ControlShowByFiefState(true);
            // Iterates all town views in dicTownId_View, so one call re-enables every town icon
            // and hides every apply and change button and castellan label on the map.
            foreach (var comContent in MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View.Values)
            {
                comContent.btn_twon_icon.SetEnable(true);
                comContent.sp_apply.SetActive(false);
                comContent.sp_change.SetActive(false);
                comContent.lbl_isCastellan.SetActive(false);
            }
            MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().curApplyFiefState = FiefBuildingMediator.ApplyFiefState.CDState;
        }
        this.grid_btn.Reposition();
        this.grid_tip.Reposition();
    }

    /// <summary>
    /// Shows the same fief button and markers as the false path above, without the effect, the
    /// map-wide resets or the apply-state change.
    /// </summary>
    public void RefreshFiefUI()
    {
        // 特效
        this.btn_fief.SetActive(true);
        this.btn_bussiness.SetActive(false);
        this.btn_fief.SetClickDelegate(this.BtnClickFief);
        this.btn_fief.SetEnableDelegate(this.SetEnableColor);
        this.btn_fief.SetDragDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressDown);
        this.btn_fief.SetPressDownDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().PressBtnPressDown);
        this.btn_fief.SetPressUpDeleate(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().DragBtnPressUp);
        this.go_my_city.SetActive(true);
        this.go_my_own_city_effect.SetActive(true);
        this.grid_btn.Reposition();
        this.grid_tip.Reposition();
    }

    /// <summary>
    /// 执行事件按钮注意显示
    /// </summary>
    /// <param name="isShowVote"></param>
    /// <param name="count"></param>
    /// <param name="isShowVoteBtn"></param>
    public void RefreshVoteUI(bool isShowVote = false, int count = 0, bool isShowVoteBtn = false, int type = 0)
    {
        // Controls two separate parts: the vote marker with its count, and the vote button with
        // the conquer state. For both, officialPosition 1 selects an alternate sprite.
        // RefreshTownUI calls this with all defaults, which hides both parts.
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (isShowVote)
        {
            this.sp_vote.SetActive(true);
            if (vo != null && vo.officialPosition == 1)
            {
                this.sp_vote.SetSpriteName("word_fd_0001_05");
            }
            else
            {
                this.sp_vote.SetSpriteName("word_fd_0001_04");
            }
            this.lbl_vote_num.Text = count.ToString();
        }
        else
        {
            this.sp_vote.SetActive(false);
        }

        if (isShowVoteBtn)
        {
            this.go_vote_icon.SetActive(true);
            if (vo != null && vo.officialPosition == 1)
            {
                this.sp_txt_vote.SetSpriteName("word_fd_0001_03");
            }
            else
            {
                this.sp_txt_vote.SetSpriteName("word_fd_0001_02");
            }

            // Hidden first so that the conquer state appears only when the city is still to be
            // conquered and its town message exists.
            this.sp_conquer_state.SetActive(false);
            if (ConquerData.Ins.IsToBeConquered(this.curCityId))
            {
                TownVo town = WorldData.Ins.GetTownVo(this.curCityId);
                if (town != null && town.messageVo != null)
                {
                    this.sp_conquer_state.SetActive(true);
                    this.sp_conquer_state.SetSpriteName("ui_zfz_0001_02");
                    // Type 1 applies only to that conquer case and overrides the text sprite set
                    // above, but only for officialPosition 1; later SetSpriteName calls win.
                    if (type == 1)
                    {
                        if (vo != null && vo.officialPosition == 1)
                        {
                            this.sp_txt_vote.SetSpriteName("word_fd_0001_08");
                        }
                    }
                }
            }
        }
        else
        {
            this.go_vote_icon.SetActive(false);
            this.sp_conquer_state.SetActive(false);
        }
        this.grid_tip.Reposition();
    }

    /// <summary>
    /// A null message hides the affair button. An unknown gaId changes nothing at all, not even the
    /// grid. Otherwise the button shows the event's icon and name, with the effect anchor only for
    /// type1 4.
    /// </summary>
    public void RefreshAffairUI(GoveAffProgressInfoMessageVo messageVo, bool isRefreshing = false)
    {
        if (messageVo == null)
        {
            this.SetBtnAffairEventShow(false);
            this.grid_btn.Reposition();
            return;
        }

        EventConfigVo eventConfigVo = ConfigManager.Ins.Get<EventConfigVo>(messageVo.gaId);
        if (eventConfigVo != null)
        {
            this.SetBtnAffairEventShow(true);

            if (eventConfigVo.type1 == 4)
            {
                this.go_effectAffair_pos.SetActive(true);
            }
            else
            {
                this.go_effectAffair_pos.SetActive(false);
            }
            this.btn_affair_event.SetSpriteName(eventConfigVo.icon);
            this.lbl_affair_name.Text = eventConfigVo.name;
            // The countdown bar appears only while refreshing, and then the assistant icon follows
            // isAuto; when not refreshing, the assistant icon keeps its previous visibility.
            if (isRefreshing)
            {
                this.pb_affairCountDown_time.SetActive(true);
                this.sp_assistant_icon.SetActive(messageVo.isAuto);
            }
            else
            {
                this.pb_affairCountDown_time.SetActive(false);
            }

            this.grid_btn.Reposition();
        }
    }

    /// <summary>
    /// 设置事件按钮显示与否
    /// </summary>
    /// <param name="isShow"></param>
    public void SetBtnAffairEventShow(bool isShow)
    {
        this.btn_affair_event.SetActive(isShow);
    }

    public void RefreshAffairGray(bool isGray)
    {
        // Gray means disabled; SetEnable is expected to trigger the SetEnableColor-style tinting
        // where that delegate is bound.
        this.btn_affair_event.SetEnable(!isGray);
    }

    /// <summary>
    /// Trade状态刷新:1走完为可接，2已接等走马灯结束开始走道路，3走完等走马灯结束变成可接tradeVo.indexLocal  = 0;
    /// </summary>
    /// <param name="tradeState"></param>
    public void RefreshTrade(TradeState tradeState)
    {
        // NotTouch hides the business button and bar. CanTradeState shows it enabled with text
        // 193. IsTradeState shows text 194 and asks the map to gray this city's trade. Any other
        // state shows it disabled with text 195.
        if (tradeState == TradeState.NotTouch)
        {
            this.btn_bussiness.SetEnable(true);
            this.btn_bussiness.SetActive(false);
            this.pb_bussiness_time.SetActive(false);
        }
        else if (tradeState == TradeState.CanTradeState)
        {
            this.btn_bussiness.SetEnable(true);
            this.btn_bussiness.SetActive(true);
            this.pb_bussiness_time.SetActive(false);
            this.lbl_bussiness_state.Text = Language.GetTextByLanguageId(193);
        }
        else if (tradeState == TradeState.IsTradeState)
        {
            // Unlike the other branches, the progress bar is left untouched here, so whatever
            // visibility it had stays.
            this.btn_bussiness.SetEnable(true);
            this.btn_bussiness.SetActive(true);
            this.lbl_bussiness_state.Text = Language.GetTextByLanguageId(194);
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshTradeGray(curCityId, true);
        }
        else
        {
            this.btn_bussiness.SetActive(true);
            //将会在发现待接单任务后关闭此按钮
            this.btn_bussiness.SetEnable(false);
            this.pb_bussiness_time.SetActive(false);
            this.lbl_bussiness_state.Text = Language.GetTextByLanguageId(195);
        }

        this.grid_btn.Reposition();
    }

    /// <summary>
    /// CityDirect re-requests city info, passing true as the second argument, unless this town is a
    /// rebel of another camp. The other states add an arrow effect at the matching anchor, but only
    /// when the anchor has no child yet, so repeated calls add one arrow at most.
    /// </summary>
    public void ControlDirectArrowShowByState(DirectArrowState state)
    {
        if (state == DirectArrowState.CityDirect)
        {
            // The state is read from the map's entry for curCityId, not from this.curCityState,
            // and nothing happens when the map holds no view for this id.
            if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View.ContainsKey(this.curCityId))
            {
                if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View[this.curCityId].curCityState == RealState.rebelOtherState)
                {
                    LogUtil.Log_soltenor("当前城池为不同阵营的叛军状态");
                }
                else
                {
                    if (state == DirectArrowState.CityDirect)
                    {
                        // As with a direct click, the request is sent only in townState.
                        if (WorldData.Ins.curWorldMapState == WorldMapState.townState)
                        {

                            WorldData.Ins.SendGetCityInfo(this.curCityId, true);
                        }
                    }
                }
            }
            
        }
        else
        {
            if (state == DirectArrowState.BussinessDirect)
            {
                if (this.go_bussiness_direct_pos.tf.childCount == 0)
                {
                    // Each arrow is created with the value 5f and the true flag passed to
                    // PlayUiEffect, parented to the anchor so the child-count check above sees it.
                    EffectManager.Ins.PlayUiEffect("jiantou", this.go_bussiness_direct_pos.tf, this.btn_bussiness.GetWidget(), 5f, true);
                }
            }
            else if(state == DirectArrowState.AffairDirect)
            {
                if (this.go_affair_direct_pos.tf.childCount == 0)
                {
                    EffectManager.Ins.PlayUiEffect("jiantou", this.go_affair_direct_pos.tf, this.btn_affair_event.GetWidget(), 5f, true);
                }
            }
            else if (state == DirectArrowState.AtkCityReward)
            {
                if (this.go_reward_direct_pos.tf.childCount == 0)
                {
                    EffectManager.Ins.PlayUiEffect("jiantou", this.go_reward_direct_pos.tf, this.btn_reward.GetWidget(), 5f, true);
                }
            }
        }
    }

    /// <summary>
    /// 点击进入国战按钮
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnCountryWarClick(CButton btn)
    {
        // Enters the country-war scene for this town, passing 1 as the second argument.
        BattleData.Ins.SendPlayerEnterScene(this.curCityId, 1);
    }

    /// <summary>
    /// 隐藏两分队国战特效
    /// </summary>
    public void HideEffectGZ()
    {
        // Hides the country-war effect if it was ever created; UpdateCountryWar shows it again on
        // the next bothBattle refresh.
        if (this.effect_gz != null)
        {
            this.effect_gz.SetActive(false);
        }
    }

    /// <summary>
    /// 更新国战
    /// </summary>
    public void UpdateCountryWar(TownMessageVo messageVo)
    {
        // The effect is created once and only reactivated after that. Without a current alliance,
        // only the effect changes and the flags and progress labels keep their previous values. An
        // active alliance (state not 0) lays out two allied camps against one; otherwise one
        // attacker faces one defender.
        if (messageVo != null)
        {
            if (this.effect_gz == null)
            {
                this.effect_gz = EffectManager.Ins.PlayUiEffect("guozhantubiao_01", this.go_showeffect.tf, this.go_showeffect.GetWidget(), 0f, true);
                //the effect is null when its bundle is missing (EffectManager.LoadResourcesEffect), as HideEffectGZ checks it
                if (this.effect_gz != null)
                    this.effect_gz.transform.localPosition = new Vector3(0f, -24f, 0f);
            }
            else
            {
                this.effect_gz.SetActive(true);
            }
            int camp = messageVo.camp; // 所属阵营
            int atkCamp = messageVo.atkCamp; // 进攻阵营
            AllianceVo allianceVo = AllianceData.Ins.curAlliance_Vo;
            if (allianceVo != null)
            {
                if (allianceVo.state != 0)
                {
                    // Reads the first two alliance camps, so allianceCamps is expected to hold at
                    // least two entries whenever state is not 0.
                    int[] camps = allianceVo.allianceCamps.ToArray();
                    int camp1 = camps[0];
                    int camp2 = camps[1];
                    // A town owned by an allied camp shows a single attacker (atk2) against both
                    // allies (def1, def2). Otherwise both allies attack (atk1, atk2) against the
                    // owner (def1), and the label anchors switch to match.
                    if (camp == camp1 || camp == camp2)
                    {
                        this.sp_bg_atk1.SetActive(false);
                        this.sp_bg_def2.SetActive(true);
                        CountryWarMgr.Ins.SetCampBgAndWorld(atkCamp, this.sp_bg_atk2, this.lbl_camp_atk2, false);
                        CountryWarMgr.Ins.SetCampBgAndWorld(camp1, this.sp_bg_def1, this.lbl_camp_def1, false);
                        CountryWarMgr.Ins.SetCampBgAndWorld(camp2, this.sp_bg_def2, this.lbl_camp_def2, false);
                        this.SetCountryWarHpProgress(this.pos_atk1, this.pos_def2);
                    }
                    else
                    {
                        this.sp_bg_atk1.SetActive(true);
                        this.sp_bg_def2.SetActive(false);
                        CountryWarMgr.Ins.SetCampBgAndWorld(camp1, this.sp_bg_atk1, this.lbl_camp_atk1, false);
                        CountryWarMgr.Ins.SetCampBgAndWorld(camp2, this.sp_bg_atk2, this.lbl_camp_atk2, false);
                        CountryWarMgr.Ins.SetCampBgAndWorld(camp, this.sp_bg_def1, this.lbl_camp_def1, false);
                        this.SetCountryWarHpProgress(this.pos_atk2, this.pos_def1);
                    }
                    this.btn_country_war.SetActive(true);
                }
                else
                {
                    // Without an active alliance, the enter button is shown only to players in the
                    // attacking or owning camp; with no current role its visibility is left
                    // unchanged.
                    RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                    if (roleMessageVo != null)
                    {
                        if (roleMessageVo.camp == atkCamp || roleMessageVo.camp == camp)
                        {
                            this.btn_country_war.SetActive(true);
                        }
                        else
                        {
                            this.btn_country_war.SetActive(false);
                        }
                    }
                    this.sp_bg_atk1.SetActive(false);
                    CountryWarMgr.Ins.SetCampBgAndWorld(atkCamp, this.sp_bg_atk2, this.lbl_camp_atk2, false);
                    CountryWarMgr.Ins.SetCampBgAndWorld(camp, this.sp_bg_def1, this.lbl_camp_def1, false);
                    this.sp_bg_def2.SetActive(false);
                    this.SetCountryWarHpProgress(this.pos_atk1, this.pos_def1);
                }
                // Both progress labels are the raw enemyNum and defNum joined with a percent sign,
                // then CountryWarMgr is told the town's hp changed.
                this.lbl_prograss_atk.Text = GameUtil.SpliceString(messageVo.enemyNum.ToString(), "%");
                this.lbl_prograss_def.Text = GameUtil.SpliceString(messageVo.defNum.ToString(), "%");
                CountryWarMgr.Ins.OnTownHpUpdate(messageVo.cityid);
            }
        }
    }

    /// <summary>
    /// Moves only the two progress labels; the flag sprites keep their prefab positions.
    /// </summary>
    private void SetCountryWarHpProgress(Vector2 pos_atk, Vector2 pos_def)
    {
        this.lbl_prograss_atk.Position = pos_atk;
        this.lbl_prograss_def.Position = pos_def;
    }

    /// <summary>
    /// 野袭城池特效
    /// </summary>
    /// <param name="show"></param>
    public void PlayYeXiChengChi(bool show)
    {
        // Creates the night-raid effect on first show and reactivates it afterwards. It then moves
        // the effect by the town's towntap and finally sets eff_gong to the opposite visibility,
        // so the two effects alternate.
        if (show)
        {
            if (this.eff_yexi == null)
            {
                this.eff_yexi = EffectManager.Ins.PlayUiEffect("yexichengchi", 
                    this.sp_state_icon.tf, this.sp_state_icon.GetWidget(), 0f, false);
            }
            else
            {
                this.eff_yexi.SetActive(true);
            }

            TownVo vo = WorldData.Ins.GetTownVo(this.curCityId);
            if (vo != null && vo.messageVo != null)
            {
                // Only towntap 2, 3 and 4 have offsets; for towntap 1, or when the town is
                // unknown, the effect keeps its current position.
                int t = vo.messageVo.towntap;

                if (t == 2)
                {
                    this.eff_yexi.transform.localPosition = this.pos_2;
                }
                else if (t == 3)
                {
                    this.eff_yexi.transform.localPosition = this.pos_3;
                }
                else if (t == 4)
                {
                    this.eff_yexi.transform.localPosition = this.pos_4;
                }
            }
        }
        else
        {
            if (this.eff_yexi != null)
                this.eff_yexi.SetActive(false);
        }

        this.ShowEffGong(!show);
    }

    /// <summary>
    /// PlayYeXiChengChi calls this with the opposite of its own flag, so eff_gong hides whenever
    /// the night-raid effect is shown there.
    /// </summary>
    public void ShowEffGong(bool show)
    {
        //the effect is null when its bundle is missing (EffectManager.LoadResourcesEffect), as eff_yexi is checked above
        if (this.eff_gong != null)
            this.eff_gong.SetActive(show);
    }
}
