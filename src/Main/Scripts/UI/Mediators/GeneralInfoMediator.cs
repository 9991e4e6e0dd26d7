/*
 * Shows one general's detail window and keeps it in step with GeneralData. GetCom binds the
 * panel's widgets, and Init wires the buttons and the six tab checkboxes and builds one equip slot
 * per EEquipType value. FirstOpen resets state, subscribes to two GeneralData delegates and checks
 * the role tab. ShowGeneral stores curGeneralType, which every handler and refresh reads, and
 * UpdateGeneralInfo redraws the header before calling each tab's update method and RefreshRedPoint
 * in turn. Button handlers either open other mediators or send requests for the current general
 * through GeneralData, and UpgradeResult and GrantSuccess play effects that StopEffect removes on
 * the next redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralInfoMediator : BaseMediator
{
    #region 组件

    private CButton btn_close;
    private CButton btn_help;

    //===============整体信息===============

    //左上角的半身像 由武将详情
    private CSprite sp_general_bg;

    private CSprite sp_general_bg2;

    //整体图
    private CTexture sp_general_image;
    /// <summary>
    /// Taken from the sp_general_image GameObject in GetCom; UpdateGeneralInfo sets its
    /// TexSpriteName from the general's headsculpture to change the large portrait.
    /// </summary>
    private TextureHandle textureHandle;

    //欠框 由武将详情
    private CSprite sp_general_border;

    //战斗力的组件 由武将详情
    private CGameObject go_general_fighting;
    /// <summary>
    /// Receives GetFighting's value on each redraw; Init plays an effect anchored on
    /// go_general_fighting that is given this label's widget.
    /// </summary>
    private CLabel lbl_general_fighting;

    //武将头像图片背框 由武将详情
    private CSprite sp_portrait_border;

    //武将头像图片 由武将详情
    private CSprite sp_portrait;

    //授勋背框 由武将详情
    private CSprite sp_grant_border;

    //兵种图标 由武将详情
    private CSprite sp_job;

    //武将名称 由武将详情
    private CLabel lbl_strategic_info_name;

    //星星的Grid 由武将详情
    private CGrid grid_general_star;

    //星星 由武将详情
    private CSprite sp_general_star_01;
    private CSprite sp_general_star_02;
    private CSprite sp_general_star_03;

    //授勋按钮 由武将详情
    private CButton btn_grant;
    /// <summary>
    /// Red dot on the grant button, switched by RefreshRedPoint from HasGrantRedPoint; unlike the
    /// other red-dot features, the grant feature has no tab checkbox dot.
    /// </summary>
    private CSprite sp_redpoint_btn_grant;

    //===============勋将信息 由武将详情===============
    private CGameObject go_role;

    /// <summary>
    /// Its dragOffset is zeroed on every role refresh, so the offset reached while viewing one
    /// general is not carried over to the next.
    /// </summary>
    private CScrollPanel spl_role;

    //各种属性值
    private CLabel lbl_role_atk;
    private CLabel lbl_role_def;
    private CLabel lbl_role_hp;
    private CLabel lbl_role_command;
    private CLabel lbl_role_brave;

    //技能描述
    private CLabel lbl_role_skill_desc;

    //武将描述
    private CLabel lbl_role_general_desc;

    //===============突破信息 由武将详情===============
    private CGameObject go_upgrade;

    //=============已到达状态
    private CGameObject go_upgrade_info;

    //各种属性值
    private CGrid grid_upgrade_info_current;
    private CLabel lbl_upgrade_cur_atk;
    private CLabel lbl_upgrade_cur_def;
    private CLabel lbl_upgrade_cur_hp;
    private CLabel lbl_upgrade_cur_command;


    //>>>>箭头
    private CGameObject go_upgrade_info_arrow;

    //各种属性值
    private CGrid grid_upgrade_info_next;
    private CLabel lbl_upgrade_next_atk;
    private CLabel lbl_upgrade_next_def;
    private CLabel lbl_upgrade_next_hp;
    private CLabel lbl_upgrade_next_command;

    //成功率
    private CGameObject go_upgrade_rate;
    /// <summary>
    /// Shows strongRate as a rounded percentage; hidden together with go_upgrade_rate when the role
    /// level is too low or the general is at the top tier.
    /// </summary>
    private CLabel lbl_upgrade_rate;

    //花费
    private CGameObject go_upgrade_cost;
    private CLabel lbl_upgrade_cost;

    //升级按钮
    private CButton btn_upgrade;
    private CSprite sp_redpoint_btn_upgrade;

    //=============未到达状态
    //还没有达到
    private CGameObject go_upgrade_max_level;

    //未解锁 文字显示
    private CGameObject go_upgrade_lock;
    private CLabel lbl_upgrade_lock;

    //===============将心信息 由武将详情===============
    private CGameObject go_loyal;

    private CGameObject go_loyal_not_open;
    private CGameObject go_loyal_info;

    //将心
    private CLabel lbl_loyal;

    //各种属性值
    private CLabel lbl_loyal_atk;
    private CLabel lbl_loyal_def;
    private CLabel lbl_loyal_hp;

    //加将心按钮
    private CButton btn_loyal;
    /// <summary>
    /// Shows the icon of whichever loyal item UpdateLoyalInfo picks, and lbl_loyal_gift_num shows
    /// that item's count, or nothing when no such item is held.
    /// </summary>
    private CSprite sp_loyal_gift;
    private CLabel lbl_loyal_gift_num;
    private CSprite sp_redpoint_btn_loyal;

    //===============宝石信息 由武将详情===============
    private CGameObject go_gem;

    //宝石图
    private CButton btn_gem;
    private CSprite sp_gem;
    private CGameObject go_gem_star;
    private CLabel lbl_gem_lv;
    private CSprite sp_redpoint_btn_gem;

    //锁的时候显示的文字
    private CGameObject go_gem_lock;
    private CLabel lbl_gem_open_level;

    //各种属性值
    private CLabel lbl_gem_atk;
    private CLabel lbl_gem_def;
    private CLabel lbl_gem_hp;
    private CLabel lbl_gem_brave;

    //===============装备信息 由武将详情===============
    private CGameObject go_equip;
    //锻造背框
    private CButton btn_equip_suit_quality;
    private CLabel lbl_equip_suit_quality;
    //强化背框
    private CButton btn_equip_suit_reinforce;
    private CLabel lbl_equip_suit_reinforce;
    //Grid
    private CGrid grid_equip;
    //一键穿戴
    private CButton btn_one_key_equip;

    //===============各功能左上角的开关按钮 由武将详情===============

    private CCheckbox cb_role;

    /// <summary>
    /// The upgrade, loyal, gem and equip tabs each carry a red dot sprite beside their checkbox;
    /// RefreshRedPoint sets them, and the role and fetter tabs have none.
    /// </summary>
    private CCheckbox cb_upgrade;
    private CSprite sp_redpoint_cb_upgrade;

    private CCheckbox cb_loyal;
    private CSprite sp_redpoint_cb_loyal;

    private CCheckbox cb_gem;
    private CSprite sp_redpoint_cb_gem;

    private CCheckbox cb_equip;
    private CSprite sp_redpoint_cb_equip;

    private CCheckbox cb_fetter;

    //===============羁绊信息 由武将详情===============
    private CGameObject go_fetter;
    /// <summary>
    /// Its visibility is set both by RefreshFetterInfo, from pre_type_id, and by the public
    /// ShowFetterGo; the later call wins until the next redraw.
    /// </summary>
    private CScrollPanel spl_fetter;

    /// <summary>
    /// Shown in place of spl_fetter when the general's config has an empty pre_type_id.
    /// </summary>
    private CLabel lbl_nonefetter_tip;

    //===============左右武将切换按钮 由武将详情===============
    private CButton btn_left;
    private CButton btn_right;

    //===============文字信息===============
    private CLabel lbl_d_starLevel;
    private CLabel lbl_d_arr;
    private CLabel lbl_d_atk;
    private CLabel lbl_d_def;
    private CLabel lbl_d_hp;
    private CLabel lbl_d_command;
    private CLabel lbl_d_brave;
    private CLabel lbl_d_skil;
    private CLabel lbl_d_general;
    private CLabel lbl_d_role;
    private CLabel lbl_d_rolem;
    private CLabel lbl_d_upgrade;
    private CLabel lbl_d_upgradem;
    private CLabel lbl_d_loyal;
    private CLabel lbl_d_loyalm;
    private CLabel lbl_d_gem;
    private CLabel lbl_d_gemm;
    private CLabel lbl_d_equip;
    private CLabel lbl_d_equipm;
    private CLabel lbl_d_onemeyequip;
    private CLabel lbl_d_suit;
    private CLabel lbl_d_equipinfo;
    private CLabel lbl_d_upgradetitle;
    private CLabel lbl_d_uatk;
    private CLabel lbl_d_udef;
    private CLabel lbl_d_uhp;
    private CLabel lbl_d_ucommand;
    private CLabel lbl_unatk;
    private CLabel lbl_undef;
    private CLabel lbl_unhp;
    private CLabel lbl_uncommand;
    private CLabel lbl_d_loyaltitle;
    private CLabel lbl_d_ltip;
    private CLabel lbl_d_say;
    private CLabel lbl_d_attr;
    private CLabel lbl_d_latk;
    private CLabel lbl_d_ldef;
    private CLabel lbl_d_lhp;
    private CLabel lbl_d_lytip;
    private CLabel lbl_d_gemtitle;
    private CLabel lbl_d_gatk;
    private CLabel lbl_d_gdef;
    private CLabel lbl_d_ghp;
    private CLabel lbl_d_gbrave;
    private CLabel lbl_d_bupgrade;
    private CLabel lbl_d_reinds;
    private CLabel lbl_d_successrate;
    private CLabel lbl_d_maxlevel;

    #endregion

    #region 成员变量

    //当前显示的武将类型
    private int curGeneralType;

    //当前显示的锻造
    private EquipSuitConfigVo curEquipSuitQuality;

    //当前显示的强化
    private EquipSuitConfigVo curEquipSuitReinforce;

    #endregion

    #region 特效

    /// <summary>
    /// Holds the three star sprites in order, filled in Init; passed to GeneralData.SetStar with
    /// grid_general_star on every redraw and again in UpgradeResult.
    /// </summary>
    private CSprite[] starArr;

    /// <summary>
    /// Tracked so StopEffect can destroy them on the next redraw; FirstOpen clears the references.
    /// levelUpEffect and starUpEffect come from UpgradeResult, grantEffect from GrantSuccess.
    /// </summary>
    private GameObject grantEffect;
    private GameObject levelUpEffect;
    private GameObject starUpEffect;
    /// <summary>
    /// Each is created at most once, in UpdateEquipInfo, the first time a suit exists; later
    /// refreshes only show or hide it, and StopEffect does not touch these two.
    /// </summary>
    private GameObject suitQualityEff;//锻造灰色圈圈
    private GameObject suitReinforceEff;//强化灰色圈圈
    #endregion

    #region 子类

    /// <summary>
    /// 左上角开关按钮的集合
    /// </summary>
    private List<CCheckbox> checkboxGroup;
    /// <summary>
    /// One slot view per EEquipType value, in Enum.GetValues order; slot index i pairs with
    /// equipArr[i] in UpdateEquipInfo and with equip type i + 1 in EquipBtnClick.
    /// </summary>
    private List<ComponentGeneralEquipView> equipViewList;

    #endregion

    /// <summary>
    /// Containers are allocated once per mediator instance; Init clears both lists and overwrites
    /// the three starArr entries, so a reloaded window reuses them.
    /// </summary>
    public GeneralInfoMediator()
    {
        starArr = new CSprite[3];
        checkboxGroup = new List<CCheckbox>();
        equipViewList = new List<ComponentGeneralEquipView>();
    }

    /// <summary>
    /// Passes the prefab path to LoadWinPrefab; every "(Type)name" key that GetCom looks up is
    /// expected to exist in that prefab.
    /// </summary>
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_info");
    }

    #region 组件初始化相关

    /// <summary>
    /// Binds every widget field by its "(Type)name" key; each result is cast with as, so a key that
    /// resolves to a widget of another type leaves the field null. Init calls this before reading
    /// any field.
    /// </summary>
    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_help = panel.GetCom("(Button)btn_help") as CButton;

        //===============整体信息===============
        sp_general_bg = panel.GetCom("(Sprite)sp_general_bg") as CSprite;
        sp_general_bg2 = panel.GetCom("(Sprite)sp_general_bg2") as CSprite;

        //整体图
        sp_general_image = panel.GetCom("(Texture)sp_general_image") as CTexture;
        // Reads the component from the texture's GameObject, so sp_general_image must have been
        // found on the line above or this line throws.
        textureHandle = sp_general_image.Go.GetComponent<TextureHandle>();
        //欠框
        sp_general_border = panel.GetCom("(Sprite)sp_general_border") as CSprite;

        go_general_fighting = panel.GetCom("(GameObject)go_general_fighting") as CGameObject;
        lbl_general_fighting = panel.GetCom("(Label)lbl_general_fighting") as CLabel;

        sp_portrait_border = panel.GetCom("(Sprite)sp_portrait_border") as CSprite;
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;
        sp_grant_border = panel.GetCom("(Sprite)sp_grant_border") as CSprite;
        sp_job = panel.GetCom("(Sprite)sp_job") as CSprite;
        lbl_strategic_info_name = panel.GetCom("(Label)lbl_strategic_info_name") as CLabel;
        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;
        btn_grant = panel.GetCom("(Button)btn_grant") as CButton;
        sp_redpoint_btn_grant = panel.GetCom("(Sprite)sp_redpoint_btn_grant") as CSprite;

        //===============勋将信息===============
        go_role = panel.GetCom("(GameObject)go_role") as CGameObject;
        spl_role = panel.GetCom("(ScrollPanel)spl_role") as CScrollPanel;
        lbl_role_atk = panel.GetCom("(Label)lbl_role_atk") as CLabel;
        lbl_role_def = panel.GetCom("(Label)lbl_role_def") as CLabel;
        lbl_role_hp = panel.GetCom("(Label)lbl_role_hp") as CLabel;
        lbl_role_command = panel.GetCom("(Label)lbl_role_command") as CLabel;
        lbl_role_brave = panel.GetCom("(Label)lbl_role_brave") as CLabel;

        //技能描述
        lbl_role_skill_desc = panel.GetCom("(Label)lbl_role_skill_desc") as CLabel;

        //武将描述
        lbl_role_general_desc = panel.GetCom("(Label)lbl_role_general_desc") as CLabel;

        //===============突破信息===============
        go_upgrade = panel.GetCom("(GameObject)go_upgrade") as CGameObject;

        //=============已到达状态
        go_upgrade_info = panel.GetCom("(GameObject)go_upgrade_info") as CGameObject;

        //各种属性值
        grid_upgrade_info_current = panel.GetCom("(Grid)grid_upgrade_info_current") as CGrid;
        lbl_upgrade_cur_atk = panel.GetCom("(Label)lbl_upgrade_cur_atk") as CLabel;
        lbl_upgrade_cur_def = panel.GetCom("(Label)lbl_upgrade_cur_def") as CLabel;
        lbl_upgrade_cur_hp = panel.GetCom("(Label)lbl_upgrade_cur_hp") as CLabel;
        lbl_upgrade_cur_command = panel.GetCom("(Label)lbl_upgrade_cur_command") as CLabel;

        //>>>>箭头
        go_upgrade_info_arrow = panel.GetCom("(GameObject)go_upgrade_info_arrow") as CGameObject;

        //各种属性值
        grid_upgrade_info_next = panel.GetCom("(Grid)grid_upgrade_info_next") as CGrid;
        lbl_upgrade_next_atk = panel.GetCom("(Label)lbl_upgrade_next_atk") as CLabel;
        lbl_upgrade_next_def = panel.GetCom("(Label)lbl_upgrade_next_def") as CLabel;
        lbl_upgrade_next_hp = panel.GetCom("(Label)lbl_upgrade_next_hp") as CLabel;
        lbl_upgrade_next_command = panel.GetCom("(Label)lbl_upgrade_next_command") as CLabel;

        //成功率
        go_upgrade_rate = panel.GetCom("(GameObject)go_upgrade_rate") as CGameObject;
        lbl_upgrade_rate = panel.GetCom("(Label)lbl_upgrade_rate") as CLabel;

        //花费
        go_upgrade_cost = panel.GetCom("(GameObject)go_upgrade_cost") as CGameObject;
        lbl_upgrade_cost = panel.GetCom("(Label)lbl_upgrade_cost") as CLabel;

        //升级按钮
        btn_upgrade = panel.GetCom("(Button)btn_upgrade") as CButton;
        sp_redpoint_btn_upgrade = panel.GetCom("(Sprite)sp_redpoint_btn_upgrade") as CSprite;

        //=============未到达状态
        //还没达到
        go_upgrade_max_level = panel.GetCom("(GameObject)go_upgrade_max_level") as CGameObject;

        //未解锁 文字显示
        go_upgrade_lock = panel.GetCom("(GameObject)go_upgrade_lock") as CGameObject;
        lbl_upgrade_lock = panel.GetCom("(Label)lbl_upgrade_lock") as CLabel;

        //===============将心信息===============
        go_loyal = panel.GetCom("(GameObject)go_loyal") as CGameObject;

        go_loyal_not_open = panel.GetCom("(GameObject)go_loyal_not_open") as CGameObject;
        go_loyal_info = panel.GetCom("(GameObject)go_loyal_info") as CGameObject;

        //将心
        lbl_loyal = panel.GetCom("(Label)lbl_loyal") as CLabel;

        //各种属性值
        lbl_loyal_atk = panel.GetCom("(Label)lbl_loyal_atk") as CLabel;
        lbl_loyal_def = panel.GetCom("(Label)lbl_loyal_def") as CLabel;
        lbl_loyal_hp = panel.GetCom("(Label)lbl_loyal_hp") as CLabel;

        //加将心按钮
        btn_loyal = panel.GetCom("(Button)btn_loyal") as CButton;
        sp_loyal_gift = panel.GetCom("(Sprite)sp_loyal_gift") as CSprite;
        lbl_loyal_gift_num = panel.GetCom("(Label)lbl_loyal_gift_num") as CLabel;
        sp_redpoint_btn_loyal = panel.GetCom("(Sprite)sp_redpoint_btn_loyal") as CSprite;

        //===============宝石信息===============
        go_gem = panel.GetCom("(GameObject)go_gem") as CGameObject;

        //宝石图
        btn_gem = panel.GetCom("(Button)btn_gem") as CButton;
        sp_gem = panel.GetCom("(Sprite)sp_gem") as CSprite;
        go_gem_star = panel.GetCom("(GameObject)go_gem_star") as CGameObject;
        lbl_gem_lv = panel.GetCom("(Label)lbl_gem_lv") as CLabel;
        sp_redpoint_btn_gem = panel.GetCom("(Sprite)sp_redpoint_btn_gem") as CSprite;

        //锁的时候显示的文字
        go_gem_lock = panel.GetCom("(GameObject)go_gem_lock") as CGameObject;
        lbl_gem_open_level = panel.GetCom("(Label)lbl_gem_open_level") as CLabel;

        //各种属性值
        lbl_gem_atk = panel.GetCom("(Label)lbl_gem_atk") as CLabel;
        lbl_gem_def = panel.GetCom("(Label)lbl_gem_def") as CLabel;
        lbl_gem_hp = panel.GetCom("(Label)lbl_gem_hp") as CLabel;
        lbl_gem_brave = panel.GetCom("(Label)lbl_gem_brave") as CLabel;

        //===============装备信息===============
        go_equip = panel.GetCom("(GameObject)go_equip") as CGameObject;
        //锻造背框
        btn_equip_suit_quality = panel.GetCom("(Button)btn_equip_suit_quality") as CButton;
        lbl_equip_suit_quality = panel.GetCom("(Label)lbl_equip_suit_quality") as CLabel;
        //强化背框
        btn_equip_suit_reinforce = panel.GetCom("(Button)btn_equip_suit_reinforce") as CButton;
        lbl_equip_suit_reinforce = panel.GetCom("(Label)lbl_equip_suit_reinforce") as CLabel;
        //Grid
        grid_equip = panel.GetCom("(Grid)grid_equip") as CGrid;
        //一键穿戴
        btn_one_key_equip = panel.GetCom("(Button)btn_one_key_equip") as CButton;

        //===============各功能左上角的开关按钮===============

        cb_role = panel.GetCom("(Checkbox)cb_role") as CCheckbox;
		
		cb_upgrade = panel.GetCom("(Checkbox)cb_upgrade") as CCheckbox;
        sp_redpoint_cb_upgrade = panel.GetCom("(Sprite)sp_redpoint_cb_upgrade") as CSprite;

        cb_loyal = panel.GetCom("(Checkbox)cb_loyal") as CCheckbox;
        sp_redpoint_cb_loyal = panel.GetCom("(Sprite)sp_redpoint_cb_loyal") as CSprite;

        cb_gem = panel.GetCom("(Checkbox)cb_gem") as CCheckbox;
        sp_redpoint_cb_gem = panel.GetCom("(Sprite)sp_redpoint_cb_gem") as CSprite;

        cb_equip = panel.GetCom("(Checkbox)cb_equip") as CCheckbox;
        sp_redpoint_cb_equip = panel.GetCom("(Sprite)sp_redpoint_cb_equip") as CSprite;

        cb_fetter = panel.GetCom("(Checkbox)cb_fetter") as CCheckbox;

        //===============羁绊信息===============
        go_fetter = panel.GetCom("(GameObject)go_fetter") as CGameObject;
        spl_fetter = panel.GetCom("(ScrollPanel)spl_fetter") as CScrollPanel;

        lbl_nonefetter_tip = panel.GetCom("(Label)lbl_nonefetter_tip") as CLabel;

        //===============左右武将切换按钮===============
        btn_left = panel.GetCom("(Button)btn_left") as CButton;
        btn_right = panel.GetCom("(Button)btn_right") as CButton;

        //===============文字信息===============
        lbl_d_starLevel = panel.GetCom("(Label)lbl_d_starLevel") as CLabel;
        lbl_d_arr= panel.GetCom("(Label)lbl_d_arr") as CLabel;
        lbl_d_atk= panel.GetCom("(Label)lbl_d_atk") as CLabel;
        lbl_d_def= panel.GetCom("(Label)lbl_d_def") as CLabel;
        lbl_d_hp= panel.GetCom("(Label)lbl_d_hp") as CLabel;
        lbl_d_command= panel.GetCom("(Label)lbl_d_command") as CLabel;
        lbl_d_brave= panel.GetCom("(Label)lbl_d_brave") as CLabel;
        lbl_d_skil= panel.GetCom("(Label)lbl_d_skil") as CLabel;
        lbl_d_general= panel.GetCom("(Label)lbl_d_general") as CLabel;
        lbl_d_role= panel.GetCom("(Label)lbl_d_role") as CLabel;
        lbl_d_rolem= panel.GetCom("(Label)lbl_d_rolem") as CLabel;
        lbl_d_upgrade= panel.GetCom("(Label)lbl_d_upgrade") as CLabel;
        lbl_d_upgradem= panel.GetCom("(Label)lbl_d_upgradem") as CLabel;
        lbl_d_loyal= panel.GetCom("(Label)lbl_d_loyal") as CLabel;
        lbl_d_loyalm= panel.GetCom("(Label)lbl_d_loyalm") as CLabel;
        lbl_d_gem= panel.GetCom("(Label)lbl_d_gem") as CLabel;
        lbl_d_gemm= panel.GetCom("(Label)lbl_d_gemm") as CLabel;
        lbl_d_equip= panel.GetCom("(Label)lbl_d_equip") as CLabel;
        lbl_d_equipm= panel.GetCom("(Label)lbl_d_equipm") as CLabel;
        lbl_d_onemeyequip= panel.GetCom("(Label)lbl_d_onemeyequip") as CLabel;
        lbl_d_suit= panel.GetCom("(Label)lbl_d_suit") as CLabel;
        lbl_d_equipinfo= panel.GetCom("(Label)lbl_d_equipinfo") as CLabel;
        lbl_d_upgradetitle= panel.GetCom("(Label)lbl_d_upgradetitle") as CLabel;
        lbl_d_uatk= panel.GetCom("(Label)lbl_d_uatk") as CLabel;
        lbl_d_udef= panel.GetCom("(Label)lbl_d_udef") as CLabel;
        lbl_d_uhp= panel.GetCom("(Label)lbl_d_uhp") as CLabel;
        lbl_d_ucommand= panel.GetCom("(Label)lbl_d_ucommand") as CLabel;
        lbl_unatk= panel.GetCom("(Label)lbl_unatk") as CLabel;
        lbl_undef= panel.GetCom("(Label)lbl_undef") as CLabel;
        lbl_unhp= panel.GetCom("(Label)lbl_unhp") as CLabel;
        lbl_uncommand= panel.GetCom("(Label)lbl_uncommand") as CLabel;
        lbl_d_loyaltitle= panel.GetCom("(Label)lbl_d_loyaltitle") as CLabel;
        lbl_d_ltip= panel.GetCom("(Label)lbl_d_ltip") as CLabel;
        lbl_d_say= panel.GetCom("(Label)lbl_d_say") as CLabel;
        lbl_d_attr= panel.GetCom("(Label)lbl_d_attr") as CLabel;
        lbl_d_latk= panel.GetCom("(Label)lbl_d_latk") as CLabel;
        lbl_d_ldef= panel.GetCom("(Label)lbl_d_ldef") as CLabel;
        lbl_d_lhp= panel.GetCom("(Label)lbl_d_lhp") as CLabel;
        lbl_d_lytip= panel.GetCom("(Label)lbl_d_lytip") as CLabel;
        lbl_d_gemtitle= panel.GetCom("(Label)lbl_d_gemtitle") as CLabel;
        lbl_d_gatk= panel.GetCom("(Label)lbl_d_gatk") as CLabel;
        lbl_d_gdef= panel.GetCom("(Label)lbl_d_gdef") as CLabel;
        lbl_d_ghp= panel.GetCom("(Label)lbl_d_ghp") as CLabel;
        lbl_d_gbrave= panel.GetCom("(Label)lbl_d_gbrave") as CLabel;
        lbl_d_bupgrade= panel.GetCom("(Label)lbl_d_bupgrade") as CLabel;
        lbl_d_reinds= panel.GetCom("(Label)lbl_d_reinds") as CLabel;
        lbl_d_successrate= panel.GetCom("(Label)lbl_d_successrate") as CLabel;
        lbl_d_maxlevel= panel.GetCom("(Label)lbl_d_maxlevel") as CLabel;
    }

    protected override void Init()
    {
        // Runs first because every following step, InitDefault included, reads the fields it
        // binds.
        GetCom();
        //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
        equipViewList.Clear();
        checkboxGroup.Clear();
        SetFix(124);
        // Fills the fixed caption labels once per load; all per-general text is written later by
        // UpdateGeneralInfo and the tab update methods.
        InitDefault();

        //星星隔标
        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;
        //武将装备
        foreach (EEquipType eEquipType in Enum.GetValues(typeof(EEquipType)))
        {
            // Adds one slot to grid_equip for each EEquipType value, so the slot count equals the
            // enum's value count; every slot button shares EquipBtnClick, which finds its slot by
            // comparing buttons.
            ComponentGeneralEquipView component = grid_equip.AddItem<ComponentGeneralEquipView>();
            component.eEquipType = eEquipType;
            component.btn_equip.SetClickDelegate(EquipBtnClick);
            equipViewList.Add(component);
        }

        //播放战力特效
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanli", go_general_fighting.tf, lbl_general_fighting.GetWidget(), 0, false);

        //左上角按钮
        cb_role.SetGroup(checkboxGroup);
        // All six tab checkboxes join the same checkboxGroup list and share CheckboxStateChange,
        // which picks the panel to show from the checkbox it is handed.
        cb_role.SetStateChange(CheckboxStateChange);

        cb_upgrade.SetGroup(checkboxGroup);
        cb_upgrade.SetStateChange(CheckboxStateChange);

        cb_loyal.SetGroup(checkboxGroup);
        cb_loyal.SetStateChange(CheckboxStateChange);

        cb_gem.SetGroup(checkboxGroup);
        cb_gem.SetStateChange(CheckboxStateChange);

        cb_equip.SetGroup(checkboxGroup);
        cb_equip.SetStateChange(CheckboxStateChange);

        cb_fetter.SetGroup(checkboxGroup);
        cb_fetter.SetStateChange(CheckboxStateChange);

        //帮助按钮
        btn_help.SetClickDelegate(HelpBtnClick);

        //退出按钮
        btn_close.SetClickDelegate(OnClose);

        //授勋按钮
        btn_grant.SetClickDelegate(GrantBtnClick);

        //升级按钮
        btn_upgrade.SetClickDelegate(UpgradeBtnClick);

        //将心增加按钮
        btn_loyal.SetClickDelegate(LoyalBtnClick);

        //添加宝石按钮
        btn_gem.SetClickDelegate(GemBtnClick);

        //装备锻造按钮
        btn_equip_suit_quality.SetClickDelegate(EquipSuitQualityBtnClick);
        //装备强化按钮
        btn_equip_suit_reinforce.SetClickDelegate(EquipSuitReinforceBtnClick);
        //一键穿戴
        btn_one_key_equip.SetClickDelegate(OneKeyEquipBtnClick);

        //左右武将切换按钮
        btn_left.SetClickDelegate(LeftBtnClick);
        btn_right.SetClickDelegate(RightBtnClick);
    }

    /// <summary>
    /// Writes static captions from language ids; an id is reused wherever a caption repeats, for
    /// example 671 for every *_atk caption label across the role, upgrade, loyal and gem tabs.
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
        lbl_d_skil.Text = Language.GetTextByLanguageId(705);
        lbl_d_general.Text = Language.GetTextByLanguageId(706);
        lbl_d_role.Text = Language.GetTextByLanguageId(634);
        lbl_d_rolem.Text = Language.GetTextByLanguageId(634);
        lbl_d_upgrade.Text = Language.GetTextByLanguageId(707);
        lbl_d_upgradem.Text = Language.GetTextByLanguageId(707);
        lbl_d_loyal.Text = Language.GetTextByLanguageId(708);
        lbl_d_loyalm.Text = Language.GetTextByLanguageId(708);
        lbl_d_gem.Text = Language.GetTextByLanguageId(501);
        lbl_d_gemm.Text = Language.GetTextByLanguageId(501);
        lbl_d_equip.Text = Language.GetTextByLanguageId(427);
        lbl_d_equipm.Text = Language.GetTextByLanguageId(427);
        lbl_d_onemeyequip.Text = Language.GetTextByLanguageId(759);
        lbl_d_suit.Text = Language.GetTextByLanguageId(736);
        lbl_d_equipinfo.Text = Language.GetTextByLanguageId(760);
        lbl_d_upgradetitle.Text = Language.GetTextByLanguageId(761);
        lbl_d_uatk.Text = Language.GetTextByLanguageId(671);
        lbl_d_udef.Text = Language.GetTextByLanguageId(672);
        lbl_d_uhp.Text = Language.GetTextByLanguageId(673);
        lbl_d_ucommand.Text = Language.GetTextByLanguageId(694);
        lbl_unatk.Text = Language.GetTextByLanguageId(671);
        lbl_undef.Text = Language.GetTextByLanguageId(672);
        lbl_unhp.Text = Language.GetTextByLanguageId(673);
        lbl_uncommand.Text = Language.GetTextByLanguageId(694);
        lbl_d_loyaltitle.Text = Language.GetTextByLanguageId(762);
        lbl_d_ltip.Text = Language.GetTextByLanguageId(763);
        lbl_d_say.Text = Language.GetTextByLanguageId(764);
        lbl_d_attr.Text = Language.GetTextByLanguageId(1530);
        lbl_d_latk.Text = Language.GetTextByLanguageId(671);
        lbl_d_ldef.Text = Language.GetTextByLanguageId(672);
        lbl_d_lhp.Text = Language.GetTextByLanguageId(673);
        lbl_d_lytip.Text = Language.GetTextByLanguageId(765);
        lbl_d_gemtitle.Text = Language.GetTextByLanguageId(766);
        lbl_d_gatk.Text = Language.GetTextByLanguageId(671);
        lbl_d_gdef.Text = Language.GetTextByLanguageId(672);
        lbl_d_ghp.Text = Language.GetTextByLanguageId(673);
        lbl_d_gbrave.Text = Language.GetTextByLanguageId(704);
        lbl_d_bupgrade.Text = Language.GetTextByLanguageId(707);
        lbl_d_reinds.Text = Language.GetTextByLanguageId(767);
        lbl_d_successrate.Text = Language.GetTextByLanguageId(776);
        lbl_d_maxlevel.Text = Language.GetTextByLanguageId(777);
    }

    /// <summary>
    /// Override hook that sets the role, upgrade and gem tab attribute captions to font size 20;
    /// the loyal captions and every other label keep their size.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_d_atk.FontSize = 20;
        lbl_d_def.FontSize = 20;
        lbl_d_hp.FontSize = 20;
        lbl_d_command.FontSize = 20;
        lbl_d_brave.FontSize = 20;

        lbl_d_uatk.FontSize = 20;
        lbl_d_udef.FontSize = 20;
        lbl_d_uhp.FontSize = 20;
        lbl_d_ucommand.FontSize = 20;
        lbl_unatk.FontSize = 20;
        lbl_undef.FontSize = 20;
        lbl_unhp.FontSize = 20;
        lbl_uncommand.FontSize = 20;
        lbl_d_gatk.FontSize = 20;
        lbl_d_gdef.FontSize = 20;
        lbl_d_ghp.FontSize = 20;
        lbl_d_gbrave.FontSize = 20;
    }
    #endregion

    #region 基类相关

    /// <summary>
    /// Resets per-open state; curGeneralType stays 0 until ShowGeneral stores the real type.
    /// </summary>
    protected override void FirstOpen()
    {
        //武将类型
        curGeneralType = 0;
        // Cleared so a suit button pressed before the first UpdateEquipInfo passes null to its
        // Show call instead of an earlier general's suit.
        curEquipSuitQuality = null;
        curEquipSuitReinforce = null;

        //强将召唤特效
        grantEffect = null;
        //武将升级特效
        levelUpEffect = null;
        //武将升星特效
        starUpEffect = null;

        // UpdateGeneralInfo drops notifications for any type but curGeneralType, so one
        // subscription covers changes to every general; any robbed-general notification closes the
        // window.
        GeneralData.Ins.updateGeneralDelegate += UpdateGeneralInfo;
        GeneralData.Ins.robbedGeneralEnqueueDelegate += RobbedGeneralEnqueue;

        //默认勾勋将图标
        cb_role.IsChecked = true;
    }
    #endregion

    #region 组件事件监听相关
    /// <summary>
    /// Passes HelpManager's general help text and language text 169 to OpenPopUpMediatorOne.
    /// </summary>
    private void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.general, null, string.Empty, Language.GetTextByLanguageId(169), 22);
    }

    /// <summary>
    /// 左边按钮切换
    /// </summary>
    /// <param name="checkbox"></param>
    /// <param name="state"></param>
    private void CheckboxStateChange(CCheckbox checkbox, bool state)
    {
        // Only a box becoming checked matters; an event with state false changes nothing, so the
        // panels change once per switch.
        if (state)
        {
            // All six panels are hidden first, then the branch below shows the one for this
            // checkbox, so at most one panel stays visible.
            go_role.SetActive(false);
            go_upgrade.SetActive(false);
            go_loyal.SetActive(false);
            go_gem.SetActive(false);
            go_equip.SetActive(false);
            go_fetter.SetActive(false);

            if (checkbox == cb_role)
            {
                go_role.SetActive(true);
            }
            else if (checkbox == cb_upgrade)
            {
                // The upgrade, loyal and equip tabs each ask AssistantMgr to check a guide step
                // when opened; the role, gem and fetter tabs do not.
                go_upgrade.SetActive(true);
                //弹出引导教程
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralAdvance);
            }
            else if (checkbox == cb_loyal)
            {
                go_loyal.SetActive(true);
                //弹出引导教程
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralLoyalPage);
            }
            else if (checkbox == cb_gem)
            {
                go_gem.SetActive(true);
            }
            else if (checkbox == cb_equip)
            {
                go_equip.SetActive(true);
                //弹出引导教程
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralEquip);
            }
            else if (checkbox == cb_fetter)
            {
                go_fetter.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the current general's fetter list from configVo.fetters; it looks the general up by
    /// curGeneralType itself and does nothing when the general or its config is missing.
    /// </summary>
    private void RefreshFetterInfo()
    {
        GeneralVo generalVo = GeneralData.Ins.GetGeneral(curGeneralType);
        if (generalVo != null && generalVo.configVo != null)
        {
            // An empty pre_type_id swaps the list for the tip and returns before ClearItem, so the
            // previous items stay in the hidden list.
            if (string.IsNullOrEmpty(generalVo.configVo.pre_type_id))
            {
                lbl_nonefetter_tip.SetActive(true);
                spl_fetter.SetActive(false);
                return;
            }
            else
            {
                lbl_nonefetter_tip.SetActive(false);
                spl_fetter.SetActive(true);
            }

            // Items are rebuilt on every redraw; an id with no FetterConfigVo is skipped, so the
            // list can hold fewer items than fetters has entries.
            spl_fetter.ClearItem();

            for (int index = 0; index < generalVo.configVo.fetters.Length; index++)
            {
                int fetterId = generalVo.configVo.fetters[index];
                FetterConfigVo fetterConfigVo = FetterMgr.Ins.GetFetterConfigVo(fetterId);

                if (fetterConfigVo != null)
                {
                    ComponentFetterView component = spl_fetter.AddItem<ComponentFetterView>();
                    component.RefreshView(fetterConfigVo, generalVo.configVo);
                }
            }

            // Lays out the list once, after every item has been added.
            spl_fetter.Reposition(true);
        }
    }

    /// <summary>
    /// 授勋按钮
    /// </summary>
    /// <param name="source"></param>
    private void GrantBtnClick(CButton source)
    {
        //弹出引导教程
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.BindStamp);

        // With grantState 2 the click offers to undo the grant at a growing price; any other
        // state, including a null general or message, offers a grant. Either request is sent only
        // from its confirm delegate.
        GeneralVo general = GeneralData.Ins.GetGeneral(curGeneralType);

        if (general != null && general.messageVo != null && general.messageVo.grantState == 2)
        {
            // The price grows linearly with past undo count: relieveGrantCount 2 and
            // RelieveGrantParam 50 give (2 + 1) * 50 = 150.
            int consumeCost = (general.messageVo.relieveGrantCount + 1) * Singleton<CurConfigManager>.Ins.RelieveGrantParam;
            string tips = Language.GetTextByLanguageId(384) + Const.GetColorString(consumeCost + Language.GetTextByLanguageId(5), "fdc500") + Language.GetTextByLanguageId(385);
            MediatorManager.Ins.OpenPopUpMediatorTwo(tips, delegate()
            {
                GeneralData.Ins.SendGeneralGrantRelieve(curGeneralType);
            }, Language.GetTextByLanguageId(386));
        }
        else
        {
            MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(387), delegate()
            {
                GeneralData.Ins.SendGeneralGrant(curGeneralType);
            }, Language.GetTextByLanguageId(388));
        }
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    /// <param name="source"></param>
    private void UpgradeBtnClick(CButton source)
    {
        // Sends the request for the current general only; no widget changes here.
        GeneralData.Ins.SendGeneralUp(curGeneralType);
    }

    /// <summary>
    /// 将心增加按钮
    /// </summary>
    /// <param name="source"></param>
    private void LoyalBtnClick(CButton source)
    {
        // No item or limit check here; UpdateLoyalInfo has already disabled btn_loyal when no
        // loyal item is held or loyal is at its maximum.
        GeneralData.Ins.SendGeneralAddLoyals(curGeneralType);
    }

    /// <summary>
    /// 添加宝石按钮
    /// </summary>
    /// <param name="source"></param>
    private void GemBtnClick(CButton source)
    {
        // Config value 801 is the minimum role level for this button; below it only a tip naming
        // that level appears.
        int playerLevel = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(801);

        if (RoleData.Ins.GetCurRole().level < playerLevel)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(389, new object[] { playerLevel }));
            return;
        }

        // A gemId with no GemConfigVo counts as an empty gem slot.
        GeneralVo general = GeneralData.Ins.GetGeneral(curGeneralType);
        GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(general.messageVo.gemId);
        if (gemConfigVo == null)
        {
            // Empty slot: open the gem picker if the player has any gem, otherwise offer to close
            // this window and open RecruitMediator.
            if (GemData.Ins.IsHadGem())
            {
                MediatorManager.Ins.GetBaseMediator<GeneralGemInMediator>().Open();
            }
            else
            {
                MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(390), delegate ()
                {
                    Close();
                    MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                }, Language.GetTextByLanguageId(63));
            }
        }
        else
        {
            // Filled slot: CheckConsumeItemIsEnough gets item id 1000002 and the gem's cost; the
            // first delegate asks for confirmation and then sends the gem-out request, and the
            // last closes this window and GeneralTeamMediator.
            MediatorManager.Ins.CheckConsumeItemIsEnough(delegate()
            {
                MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(391, new object[] { gemConfigVo.cost }), delegate()
                {
                    GeneralData.Ins.SendGeneralGemOut(curGeneralType);
                }, Language.GetTextByLanguageId(392));
            }, 
            1000002, gemConfigVo.cost, delegate()
            {
                this.Close();
                MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Close();
            });
        }
    }

    /// <summary>
    /// 装备按钮
    /// </summary>
    /// <param name="source"></param>
    private void EquipBtnClick(CButton source)
    {
        // Config value 802 gates equip actions; OneKeyEquipBtnClick uses the same id and the same
        // tip.
        int playerLevel = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(802);

        if (RoleData.Ins.GetCurRole().level < playerLevel)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(393, new object[] { playerLevel }));
            return;
        }

        // Every slot shares this handler, so the slot is found by matching its button; its index
        // then selects both equipArr[index] and equip type index + 1.
        for (int index = 0; index < equipViewList.Count; index++)
        {
            ComponentGeneralEquipView component = equipViewList[index];
            if (component.btn_equip == source)
            {
                GeneralVo generalVo = GeneralData.Ins.GetGeneral(curGeneralType);
                // An id that EquipData cannot resolve counts as an empty slot.
                long equipId = generalVo.messageVo.equipArr[index];
                EquipVo equipVo = EquipData.Ins.GetEquip(equipId);
                if (equipVo == null)
                {
                    // Empty slot: open the picker when some equip fits this general and type,
                    // otherwise offer to call EquipMediator.OpenToCreate with type index + 1 and
                    // the general's job.
                    if (EquipData.Ins.IsHadEquipCanDress(curGeneralType, (EEquipType)(index+1)))
                    {
                        MediatorManager.Ins.GetBaseMediator<GeneralEquipInMediator>().ShowEquipList(curGeneralType, (EEquipType)(index + 1));
                    }
                    else
                    {
                        // The delegate captures the loop variable index; the loop breaks right
                        // after, so index still holds this slot's position when the delegate runs.
                        MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(394), delegate()
                        {
                            MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close();
                            Close();
                            MediatorManager.Ins.GetBaseMediator<EquipMediator>().OpenToCreate(index + 1, generalVo.configVo.job);
                        }, Language.GetTextByLanguageId(63));
                    }
                }
                else
                {
                    // Filled slot: shows the slot's curEquipVo, which UpdateEquipInfo set, rather
                    // than the equipVo looked up above.
                    MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowGeneralEquipInfo(curGeneralType, component.curEquipVo);
                }

                break;
            }
        }
    }

    /// <summary>
    /// 装备锻造按钮
    /// </summary>
    /// <param name="source"></param>
    private void EquipSuitQualityBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<GeneralEquipSuitQualityMediator>().Show(curEquipSuitQuality);
    }

    /// <summary>
    /// 装备强化按钮
    /// </summary>
    /// <param name="source"></param>
    private void EquipSuitReinforceBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<GeneralEquipSuitReinforceMediator>().Show(curEquipSuitReinforce);
    }

    /// <summary>
    /// 装备一键穿戴
    /// </summary>
    /// <param name="source"></param>
    private void OneKeyEquipBtnClick(CButton source)
    {
        // Same level gate and tip as EquipBtnClick.
        int playerLevel = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(802);

        if (RoleData.Ins.GetCurRole().level < playerLevel)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(393, new object[] { playerLevel }));
            return;
        }

        // The scan stops at the first slot whose sp_equip_add is active. Slots inactive, active,
        // inactive set the flag at the second slot and break at the third; with none active, tip
        // 395 appears instead of the request.
        bool hadWearEquip = false;
        for (int index = 0; index < equipViewList.Count; index++)
        {
            if (hadWearEquip == false)
            {
                hadWearEquip = equipViewList[index].sp_equip_add.GetActive();
            }
            else
            {
                break;
            }
        }

        if (hadWearEquip)
        {
            GeneralData.Ins.SendGeneralEquipsAllIn(curGeneralType);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(395));
        }
    }

    /// <summary>
    /// 点击了右武将切换
    /// </summary>
    /// <param name="source"></param>
    private void RightBtnClick(CButton source)
    {
        // Steps to the next general in GetGeneralList order and wraps: with types [3, 7, 9] and
        // current 9, index 2 is last, so 3 is next. If the current type is absent, nextGeneralType
        // stays 0.
        int nextGeneralType = 0;
        List<GeneralVo> generalVoList = GeneralData.Ins.GetGeneralList();
        for (int index = 0; index < generalVoList.Count; index++)
        {
            GeneralVo generalVo = generalVoList[index];
            if (generalVo.type == curGeneralType)
            {
                if (index == generalVoList.Count - 1)
                {
                    nextGeneralType = generalVoList[0].type;
                }
                else
                {
                    nextGeneralType = generalVoList[index + 1].type;
                }
                break;
            }
        }

        // EGeneralInfoTab.none keeps whichever tab is checked while the general changes.
        ShowGeneral(nextGeneralType, EGeneralInfoTab.none);
    }

    /// <summary>
    /// 点击了左武将切换
    /// </summary>
    /// <param name="source"></param>
    private void LeftBtnClick(CButton source)
    {
        // Mirror of RightBtnClick: with types [3, 7, 9], current 3 wraps to 9 and current 7 gives
        // 3; an absent type again leaves 0.
        int nextGeneralType = 0;
        List<GeneralVo> generalVoList = GeneralData.Ins.GetGeneralList();
        for (int index = 0; index < generalVoList.Count; index++)
        {
            GeneralVo generalVo = generalVoList[index];
            if (generalVo.type == curGeneralType)
            {
                if (index == 0)
                {
                    nextGeneralType = generalVoList[generalVoList.Count - 1].type;
                }
                else
                {
                    nextGeneralType = generalVoList[index - 1].type;
                }
                break;
            }
        }
        ShowGeneral(nextGeneralType, EGeneralInfoTab.none);
    }

    #endregion

    #region 外部调用
    /// <summary>
    /// Public entry point: opens ResourcesMediatorCopy, which OnClose closes, stores the type,
    /// checks the requested tab's box and redraws; none leaves the current tab checked.
    /// </summary>
    public void ShowGeneral(int generalType, EGeneralInfoTab eGeneralInfoTab = EGeneralInfoTab.none)
    {
        MediatorManager.Ins.GetBaseMediator<ResourcesMediatorCopy>().Open();
        // Stored before the redraw, because UpdateGeneralInfo drops any type other than
        // curGeneralType.
        curGeneralType = generalType;
        switch (eGeneralInfoTab)
        {
            case EGeneralInfoTab.role:
                cb_role.IsChecked = true;
                break;
            case EGeneralInfoTab.upgrade:
                cb_upgrade.IsChecked = true;
                break;
            case EGeneralInfoTab.loyal:
                cb_loyal.IsChecked = true;
                break;
            case EGeneralInfoTab.gem:
                cb_gem.IsChecked = true;
                break;
            case EGeneralInfoTab.equip:
                cb_equip.IsChecked = true;
                break;
            case EGeneralInfoTab.fetter:
                 cb_fetter.IsChecked = true;
                 break;
            default:
                break;
        }

        // Passes curGeneralType, which was just set, so the type check at the start of
        // UpdateGeneralInfo passes.
        UpdateGeneralInfo(curGeneralType);
    }

    /// <summary>
    /// Redraws the whole window; it serves both ShowGeneral and GeneralData's update delegate.
    /// </summary>
    private void UpdateGeneralInfo(int generalType)
    {
        LogUtil.Log_sl("UpdateGeneralInfo");
        // Delegate calls can name any general; this check keeps the window on the one chosen by
        // ShowGeneral.
        if (generalType != curGeneralType)
        {
            return;
        }
        // Runs before the null check, so every redraw of the current general destroys the effects
        // from UpgradeResult and GrantSuccess.
        StopEffect();
        GeneralVo general = GeneralData.Ins.GetGeneral(generalType);

        // With no general or no message data, nothing is redrawn and the widgets keep the previous
        // content.
        if (general == null || general.messageVo == null)
        {
            return;
        }

        //战斗力
        lbl_general_fighting.Text = general.GetFighting().ToString();

        //半身像背景色
        sp_general_bg.SetSpriteColor(Const.GetTeamBgColor(general.configVo.eGeneralRare));
        // The backgrounds, the frame and the portrait border all follow eGeneralRare; its int
        // value is appended to the sprite names, so a value of 3 gives "border_wj_0001_03".
        sp_general_bg2.SetSpriteColor(Const.GetTeamBgColor(general.configVo.eGeneralRare));
        //武将欠框
        sp_general_border.SetSpriteName("border_wj_0001_0" + (int)general.configVo.eGeneralRare);
        //武将头像框
        sp_portrait_border.SetSpriteName("border_ty_0001_0" + (int)general.configVo.eGeneralRare);

        //武将AvatarIcon(MaxIcon)
        textureHandle.TexSpriteName = "wujiang_" + general.configVo.headsculpture;
        //武将AvatarIcon(MinIcon)
        sp_portrait.SetSpriteName("touxiang_" + general.configVo.headsculpture);
        //兵种图标
        sp_job.SetSpriteName(general.configVo.armyIcon);
        //武将名字
        lbl_strategic_info_name.Text = general.configVo.name;
        //武将星级
        GeneralData.Ins.SetStar(starArr, grid_general_star, general.configVo.advancedLevel);

        //授勋状态 未授勋=0 未激活=1 已授勋=2
        //状态为未授勋时授勋背框及按钮置灰
        //状态为未激活时授勋背框及授勋按钮状态为完整但不可点击
        //状态为已授勋时可点击授勋按钮进行解除授勋
        switch (general.messageVo.grantState)
        {
            // grantState 0 hides the button; 1 shows it and enables it only if the rarity's item
            // is held; 2 shows the second sprites, enabled; 3 shows it grey and disabled. Any
            // other value leaves the grant widgets as they were.
            case 0:
                {
                    //授勋背框
                    sp_grant_border.SetSpriteName("border_wj_0004_01");

                    //授勋按钮
                    btn_grant.SetActive(false);
                    break;
                }
            case 1:
                {
                    //授勋背框
                    sp_grant_border.SetSpriteName("border_wj_0004_01");

                    //授勋按钮 
                    btn_grant.SetActive(true);
                    btn_grant.SetSpriteName("icon_wj_0010_01");
                    // Rarity cheng needs item 1050101 and hong needs 1050102, each with itemNum
                    // above 0; any other rarity logs language text 396 and disables the button.
                    if (general.configVo.eGeneralRare == ERare.cheng)
                    {
                        ItemVo itemVo = ItemData.Ins.GetItem(1050101);
                        if(itemVo != null && itemVo.messageVo != null && itemVo.messageVo.itemNum > 0)
                        {
                            btn_grant.SetEnable(true);
                        }
                        else
                        {
                            btn_grant.SetEnable(false);
                        }
                    }
                    else if (general.configVo.eGeneralRare == ERare.hong)
                    {
                        ItemVo itemVo = ItemData.Ins.GetItem(1050102);
                        if (itemVo != null && itemVo.messageVo != null && itemVo.messageVo.itemNum > 0)
                        {
                            btn_grant.SetEnable(true);
                        }
                        else
                        {
                            btn_grant.SetEnable(false);
                        }
                    }
                    else
                    {
                        LogUtil.LogError_sys(Language.GetTextByLanguageId(396), false);
                        btn_grant.SetEnable(false);
                    }

                    break;
                }
            // Granted state: the second border and button sprite, enabled, so GrantBtnClick takes
            // its undo branch.
            case 2:
                {
                    //授勋背框
                    sp_grant_border.SetSpriteName("border_wj_0004_02");

                    //授勋按钮
                    btn_grant.SetActive(true);
                    btn_grant.SetSpriteName("icon_wj_0010_02");
                    btn_grant.SetEnable(true);

                    break;
                }
            //已经解除授勋
            case 3:
                {
                    btn_grant.SetActive(true);
                    btn_grant.SetSpriteName("icon_wj_0010_02");
                    btn_grant.SetSpriteColor(Color.grey);
                    btn_grant.SetEnable(false);
                    break;
                }
        }




        //武将信息
        UpdateRoleInfo(general);
        // Every tab is refreshed on each redraw, visible or not, so switching tabs needs no
        // further refresh.
        UpdateUpgradeInfo(general);
        UpdateLoyalInfo(general);
        UpdateGemInfo(general);
        UpdateEquipInfo(general);
        RefreshFetterInfo();
        // Red dots are set last, after all tab widgets for this general are filled.
        RefreshRedPoint(general);
    }

    /// <summary>
    /// 更新武将信息
    /// </summary>
    /// <param name="generalVo"></param>
    private void UpdateRoleInfo(GeneralVo generalVo)
    {
        // Role values come from the GeneralVo getters, while the upgrade tab shows configVo fields
        // directly.
        lbl_role_atk.Text = generalVo.GetAtk().ToString();
        lbl_role_def.Text = generalVo.GetDef().ToString();
        lbl_role_hp.Text = generalVo.GetHp().ToString();
        lbl_role_command.Text = generalVo.GetCommand().ToString();
        lbl_role_brave.Text = generalVo.GetBrave().ToString();

        lbl_role_skill_desc.Text = generalVo.configVo.skill_desc;

        lbl_role_general_desc.Text = generalVo.configVo.desc;

        spl_role.dragOffset = Vector2.zero;
    }

    /// <summary>
    /// 更新突破信息
    /// </summary>
    /// <param name="generalVo"></param>
    private void UpdateUpgradeInfo(GeneralVo generalVo)
    {
        //现在的配置属性
        lbl_upgrade_cur_atk.Text = generalVo.configVo.atk.ToString();
        // The current column shows raw configVo stats. The next column uses the LeaderConfigVo
        // whose id is configVo.id + 1, so id 1203 looks up 1204; no entry means the top tier.
        lbl_upgrade_cur_def.Text = generalVo.configVo.def.ToString();
        lbl_upgrade_cur_hp.Text = generalVo.configVo.hp.ToString();
        lbl_upgrade_cur_command.Text = generalVo.configVo.commander.ToString();

        //下一等级的配置
        LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalVo.configVo.id + 1);

        //还未到达最高等级
        if (leaderConfigVo != null)
        {
            // Below the top tier, the arrow and next column show and the current grid uses
            // maxPerLine 0 at (-214, 59); the top-tier branch uses 2 per line at (-136, -5).
            // Reposition applies either setting.
            btn_upgrade.SetActive(true);

            go_upgrade_info_arrow.SetActive(true);
            grid_upgrade_info_next.SetActive(true);
            go_upgrade_max_level.SetActive(false);

            grid_upgrade_info_current.uiGrid.maxPerLine = 0;
            grid_upgrade_info_current.Position = new Vector2(-214, 59);
            grid_upgrade_info_current.Reposition();

            //下一等级的配置
            lbl_upgrade_next_atk.Text = leaderConfigVo.atk.ToString();
            lbl_upgrade_next_def.Text = leaderConfigVo.def.ToString();
            lbl_upgrade_next_hp.Text = leaderConfigVo.hp.ToString();
            lbl_upgrade_next_command.Text = leaderConfigVo.commander.ToString();

            //等级限制
            if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= leaderConfigVo.needLevel)
            {
                // Role level meets needLevel: rate and cost are shown, and the button is enabled
                // only when coin covers strongCost.
                go_upgrade_lock.SetActive(false);
                go_upgrade_cost.SetActive(true);
                go_upgrade_rate.SetActive(true);

                // strongRate times 100 is rounded with Math.Round's default to-even rule: 0.125
                // gives 12.5, which shows as 12%.
                lbl_upgrade_rate.Text = Math.Round((double)(generalVo.messageVo.strongRate * 100f)) + "%";
                int currentRoleCoin = RoleData.Ins.GetCurRole().coin;
                // Coin below strongCost uses the first prefix and disables the button, otherwise
                // the second prefix and enables it; coin 900 against strongCost 1000 disables it.
                if (currentRoleCoin < generalVo.configVo.strongCost)
                {
                    lbl_upgrade_cost.Text = "[F10000]" + Language.GetBigValueString(generalVo.configVo.strongCost);
                    btn_upgrade.SetEnable(false);
                }
                else
                {
                    lbl_upgrade_cost.Text = "[DCDCD2]" + Language.GetBigValueString(generalVo.configVo.strongCost);
                    btn_upgrade.SetEnable(true);
                }
            }
            else
            {
                // Level too low: the lock text shows needLevel, cost and rate are hidden, and the
                // button stays visible but disabled.
                go_upgrade_lock.SetActive(true);
                lbl_upgrade_lock.Text = Const.GetColorString(leaderConfigVo.needLevel.ToString(), "fdc500") + Const.GetColorString("级开启", "bebeb7");

                go_upgrade_cost.SetActive(false);
                go_upgrade_rate.SetActive(false);
                btn_upgrade.SetEnable(false);
            }
        }
        else
        {
            // Top tier: the button, arrow and next column are hidden, and so are the lock, cost
            // and rate rows.
            btn_upgrade.SetActive(false);

            //已经到达了最高级
            go_upgrade_info_arrow.SetActive(false);
            grid_upgrade_info_next.SetActive(false);
            go_upgrade_max_level.SetActive(true);

            grid_upgrade_info_current.uiGrid.maxPerLine = 2;
            grid_upgrade_info_current.Position = new Vector2(-136, -5);
            grid_upgrade_info_current.Reposition();


            go_upgrade_lock.SetActive(false);
            go_upgrade_cost.SetActive(false);
            go_upgrade_rate.SetActive(false);

        }
    }

    /// <summary>
    /// 更新将心信息
    /// </summary>
    /// <param name="generalVo"></param>
    private void UpdateLoyalInfo(GeneralVo generalVo)
    {
        // The loyal tab opens by the general's advancedLevel, not by role level as the gem tab
        // does.
        if(generalVo.configVo.advancedLevel >= Singleton<CurConfigManager>.Ins.GeneralLoyalOpenGeneralLevel)
        {
            go_loyal_not_open.SetActive(false);
            go_loyal_info.SetActive(true);

            lbl_loyal_atk.Text = generalVo.messageVo.loyalAttack.ToString();
            lbl_loyal_def.Text = generalVo.messageVo.loyalDefense.ToString();
            lbl_loyal_hp.Text = generalVo.messageVo.loyalHp.ToString();

            // Item 1030202 is tried first and 1030201 second; an item counts as held when its
            // itemNum is not 0. With neither held, 1030201's config icon shows with an empty count
            // and a disabled button.
            ItemVo itemVo_02 = ItemData.Ins.GetItem(1030202);
            if(itemVo_02 != null && itemVo_02.configVo != null && itemVo_02.messageVo != null && itemVo_02.messageVo.itemNum != 0)
            {
                sp_loyal_gift.SetSpriteName(itemVo_02.configVo.icon);
                lbl_loyal_gift_num.Text = itemVo_02.messageVo.itemNum.ToString();
                btn_loyal.SetEnable(true);
            }
            else
            {
                ItemVo itemVo_01 = ItemData.Ins.GetItem(1030201);
                if(itemVo_01 != null && itemVo_01.configVo != null && itemVo_01.messageVo != null && itemVo_01.messageVo.itemNum != 0)
                {
                    sp_loyal_gift.SetSpriteName(itemVo_01.configVo.icon);
                    lbl_loyal_gift_num.Text = itemVo_01.messageVo.itemNum.ToString();
                    btn_loyal.SetEnable(true);
                }
                else
                {
                    // The ItemConfigVo is read from config because the player holds no such item
                    // to take the icon from.
                    ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(1030201);
                    sp_loyal_gift.SetSpriteName(itemConfigVo.icon);
                    lbl_loyal_gift_num.Text = string.Empty;
                    btn_loyal.SetEnable(false);
                }
            }

            // Runs after the item choice, so reaching the maximum disables the button even when
            // items are held: loyal 100 of max 100 shows the value highlighted and disables it.
            int generalMaxLoyal = generalVo.GetMaxLoyal();
            if (generalVo.messageVo.loyal >= generalMaxLoyal)
            {
                lbl_loyal.Text = Const.GetColorString(generalVo.messageVo.loyal.ToString(), "fdc500") + Const.GetColorString("/" + generalMaxLoyal, "bebeb7");
                btn_loyal.SetEnable(false);
            }
            else
            {
                // Below the maximum the text uses one color and the button keeps the state the
                // item check gave it.
                lbl_loyal.Text = Const.GetColorString(generalVo.messageVo.loyal + "/" + generalMaxLoyal, "bebeb7");
            }

        }
        else
        {
            // Below the open level only the info block is hidden; its labels keep their last
            // values.
            go_loyal_not_open.SetActive(true);
            go_loyal_info.SetActive(false);
        }

    }

    private void UpdateGemInfo(GeneralVo generalVo)
    {
        // The gem tab opens by role level against GemOpenPlayerLevel; while locked, the stat
        // labels read 0 and the lock text names that level.
        if(RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
        {
            go_gem_lock.SetActive(false);
            sp_gem.SetActive(true);
            btn_gem.SetEnable(true);

            GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(generalVo.messageVo.gemId);
            // A gem shows its icon at alpha 1 and its stats; a gemId without config shows the
            // placeholder at alpha 0.25 with zeros. Both set alpha because the same sprite is
            // reused between generals.
            if(gemConfigVo != null)
            {
                sp_gem.SetSpriteName(gemConfigVo.gemicon);
                sp_gem.SetSpriteAlpha(1);
                go_gem_star.SetActive(true);
                lbl_gem_lv.Text = gemConfigVo.gemlevel.ToString();

                lbl_gem_atk.Text = gemConfigVo.atk.ToString();
                lbl_gem_def.Text = gemConfigVo.def.ToString();
                lbl_gem_hp.Text = gemConfigVo.hp.ToString();
                lbl_gem_brave.Text = gemConfigVo.brave.ToString();
            }
            else
            {
                sp_gem.SetSpriteName("icon_dj_0000_01");
                sp_gem.SetSpriteAlpha(0.25f);
                go_gem_star.SetActive(false);
                lbl_gem_lv.Text = "0";

                lbl_gem_atk.Text = "0";
                lbl_gem_def.Text = "0";
                lbl_gem_hp.Text = "0";
                lbl_gem_brave.Text = "0";
            }
        }
        else
        {
            go_gem_lock.SetActive(true);
            sp_gem.SetActive(false);
            btn_gem.SetEnable(false);

            lbl_gem_open_level.Text = Language.GetTextByLanguageId(397, new object[] { Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel });

            lbl_gem_atk.Text = "0";
            lbl_gem_def.Text = "0";
            lbl_gem_hp.Text = "0";
            lbl_gem_brave.Text = "0";
        }
    }

    /// <summary>
    /// Hands each slot its EquipVo and the general, then lets the slot redraw itself; the slot
    /// receives whatever GetEquip returns for the id.
    /// </summary>
    private void UpdateEquipInfo(GeneralVo generalVo)
    {
        long[] equipArr = generalVo.messageVo.equipArr;

        for (int index = 0; index < equipArr.Length; index++)
        {
            // Slot index and equipArr index must match, so equipArr must not be longer than
            // equipViewList, which holds one view per EEquipType value.
            ComponentGeneralEquipView component = equipViewList[index];
            EquipVo equipVo = EquipData.Ins.GetEquip(equipArr[index]);
            component.curEquipVo = equipVo;
            component.curGeneralVo = generalVo;
            component.UpdateEquipInfo();
        }

        // Stored for the two suit button handlers; a null suit shows level 0.
        curEquipSuitQuality = generalVo.GetSuitQuality();
        curEquipSuitReinforce = generalVo.GetSuitReinforce();

        lbl_equip_suit_quality.Text = curEquipSuitQuality == null ? "0" : curEquipSuitQuality.level.ToString();
        lbl_equip_suit_reinforce.Text = curEquipSuitReinforce == null ? "0" : curEquipSuitReinforce.level.ToString();

        // Each suit effect is created only the first time a suit exists and then kept; later
        // refreshes show it while the suit is non-null and hide it otherwise.
        if (curEquipSuitQuality != null && suitQualityEff == null)
        {
            suitQualityEff = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_qianghua", btn_equip_suit_quality.tf, btn_equip_suit_quality.GetWidget(), 0f, true);
        }
        if (suitQualityEff != null)
        {
            suitQualityEff.SetActive(curEquipSuitQuality != null);
        }

        if (curEquipSuitReinforce != null && suitReinforceEff == null)
        {
            suitReinforceEff = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_qianghua", btn_equip_suit_reinforce.tf, btn_equip_suit_reinforce.GetWidget(), 0f, true);
        }
        if (suitReinforceEff != null)
        {
            suitReinforceEff.SetActive(curEquipSuitReinforce != null);
        }
    }

    /// <summary>
    /// Mirrors GeneralVo's red-dot checks: upgrade, loyal and gem each drive both the tab dot and
    /// the button dot, equip only the tab dot, and grant only the button dot.
    /// </summary>
    private void RefreshRedPoint(GeneralVo generalVo)
    {
        //加红点
        if (generalVo.HasGrantRedPoint())
        {
            sp_redpoint_btn_grant.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_grant.SetActive(false);
        }

        if (generalVo.HasUpgradeRedPoint())
        {
            sp_redpoint_cb_upgrade.SetActive(true);
            sp_redpoint_btn_upgrade.SetActive(true);
        }
        else
        {
            sp_redpoint_cb_upgrade.SetActive(false);
            sp_redpoint_btn_upgrade.SetActive(false);
        }

        if (generalVo.HasLoyalRedPoint())
        {
            sp_redpoint_cb_loyal.SetActive(true);
            sp_redpoint_btn_loyal.SetActive(true);
        }
        else
        {
            sp_redpoint_cb_loyal.SetActive(false);
            sp_redpoint_btn_loyal.SetActive(false);
        }

        if (generalVo.HasGemRedPoint())
        {
            sp_redpoint_cb_gem.SetActive(true);
            sp_redpoint_btn_gem.SetActive(true);
        }
        else
        {
            sp_redpoint_cb_gem.SetActive(false);
            sp_redpoint_btn_gem.SetActive(false);
        }

        if (generalVo.HasEquipRedPoint())
        {
            sp_redpoint_cb_equip.SetActive(true);
        }
        else
        {
            sp_redpoint_cb_equip.SetActive(false);
        }
    }

    /// <summary>
    /// 武将被抢夺了回调
    /// </summary>
    private void RobbedGeneralEnqueue()
    {
        // The delegate carries no general, so any robbed-general notification closes the window,
        // whichever general is shown.
        Close();
    }

    /// <summary>
    /// 添加宝石
    /// </summary>
    /// <param name="gemId"></param>
    public void GemIn(int gemId)
    {
        // Called from outside with a chosen gem id; the request is sent for curGeneralType.
        GeneralData.Ins.SendGeneralGemIn(curGeneralType, gemId);
    }

    /// <summary>
    /// 添加装备
    /// </summary>
    /// <param name="equipId"></param>
    public void EquipIn(long equipId)
    {
        // Called from outside with a chosen equip id; the request is sent for curGeneralType.
        GeneralData.Ins.SendGeneralEquipIn(curGeneralType, equipId);
    }

    /// <summary>
    /// 武将升级的结果
    /// </summary>
    /// <param name="success"></param>
    public void UpgradeResult(int generalType, bool success)
    {
        // Results for other generals are ignored. Success plays a border effect and, if SetStar
        // returns a sprite, a star effect on it; failure plays a different border effect.
        if (generalType == curGeneralType)
        {
            if (success)
            {
                //播放一个升级成功的特效
                levelUpEffect = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_jinjiechenggong", sp_general_border.tf, sp_general_border.GetWidget(), 1.2f, true);
                GeneralVo generalVo = GeneralData.Ins.GetGeneral(generalType);
                if (generalVo != null)
                {
                    // Redraws the stars from the general's advancedLevel and returns the sprite
                    // for the star effect; null means no star effect plays.
                    CSprite starSprite = GeneralData.Ins.SetStar(starArr, grid_general_star, generalVo.configVo.advancedLevel);
                    if(starSprite != null)
                    {
                        starUpEffect = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_jinjiejiaxing", starSprite.tf, starSprite.GetWidget(), 0.5f, true);
                    }
                }
            }
            else
            {
                //播放一个升级失败的特效
                levelUpEffect = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_jinjieshibai", sp_general_border.tf, sp_general_border.GetWidget(), 1.5f, true);
            }
        }
    }

    /// <summary>
    /// 成功授印的回调
    /// </summary>
    /// <param name="generalMessageVo"></param>
    public void GrantSuccess(GeneralMessageVo generalMessageVo)
    {
        //播放授印的特效
        LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalMessageVo.type * 100);
        // The config is looked up by type * 100, so type 12 reads id 1200; its name goes into the
        // popup text. A missing entry only logs, with no effect or popup.
        if (leaderConfigVo != null)
        {
            grantEffect = Singleton<EffectManager>.Ins.PlayUiEffect("wujiang_yinshou", btn_grant.tf, btn_grant.GetWidget(), 5f, true);
            MediatorManager.Ins.OpenPopUpMediatorOne(Language.GetTextByLanguageId(398, new object[] { leaderConfigVo.name }), null);
        }
        else
        {
            LogUtil.LogError_sys("武将授印返回 leaderConfigVo 未找到：generalType = " + generalMessageVo.type, false);
        }
    }

    /// <summary>
    /// Destroys whichever of the three tracked effect objects are set; the two suit effects are
    /// left alone.
    /// </summary>
    private void StopEffect()
    {
        if (levelUpEffect != null)
        {
            UnityEngine.Object.Destroy(levelUpEffect);
        }

        if (starUpEffect != null)
        {
            UnityEngine.Object.Destroy(starUpEffect);
        }

        if(grantEffect != null)
        {
            UnityEngine.Object.Destroy(grantEffect);
        }
    }

    /// <summary>
    /// Returns the general type that every handler and refresh in this window acts on.
    /// </summary>
    public int GetCurGeneralType()
    {
        return curGeneralType;
    }
    #endregion

    #region 扩展内容
    /// <summary>
    /// Also closes ResourcesMediatorCopy, which ShowGeneral opened.
    /// </summary>
    private void OnClose(CButton source)
    {
        Close();
        MediatorManager.Ins.GetBaseMediator<ResourcesMediatorCopy>().Close();
    }
    #endregion

    //羁绊跳转
    public void ShowFetterGo(bool show)
    {
        // Affects only the list's visibility; the next RefreshFetterInfo sets it again from
        // pre_type_id.
        spl_fetter.SetActive(show);      
    }

    #region 辅助item 指定字段
    /// <summary>
    /// 强化按钮
    /// </summary>
    public Vector2 CbUpGrade
    {
        // These properties give AssistantMgr guide steps the position of a widget, computed by
        // AssistantMgr.GetGoPos from the widget's transform.
        get
        {
            return AssistantMgr.Ins.GetGoPos(cb_upgrade.tf);
        }
    }
    /// <summary>
    /// 选入item
    /// </summary>
    public Vector2 CbEquip
    {
        get
        {
            return AssistantMgr.Ins.GetGoPos(cb_equip.tf);
        }
    }
    /// <summary>
    /// 每日前往按钮
    /// </summary>
    public Vector2 CbLoyal
    {
        get
        {
            return AssistantMgr.Ins.GetGoPos(cb_loyal.tf);
        }
    }
    /// <summary>
    /// 授印章按钮
    /// </summary>
    public Vector2 BtnGrant
    {
        get
        {
            return AssistantMgr.Ins.GetGoPos(btn_grant.tf);
        }
    }


    #endregion

    #region 辅助判断s
    /// <summary>
    /// 获取checkbox状态
    /// </summary>
    public bool IsChecked(int page)
    {
        // Maps page numbers to tabs: 5 role, 4 upgrade, 3 loyal, 2 gem, 1 equip; any other number
        // returns false, and the fetter tab has no number.
        switch (page)
        {            
            case 5:
                return cb_role.IsChecked;
            case 4:
                return cb_upgrade.IsChecked;
            case 3:
                return cb_loyal.IsChecked;
            case 2:
                return cb_gem.IsChecked;
            case 1:
                return cb_equip.IsChecked;
            default:
                return false;
        }
    }

    #endregion

}
