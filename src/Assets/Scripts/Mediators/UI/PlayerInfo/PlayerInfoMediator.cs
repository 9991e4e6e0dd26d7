/*
 * A Unity UI mediator for a player window with three tabs: player details, a list of battle-power
 * improvement items, and system settings for sound and consumption prompts. Init binds the widgets
 * found by GetCom, wires checkbox and slider callbacks to LocalDataMgr and SoundManager, builds
 * one battle item per fighting type, and fills localized labels. RefreshUI switches tabs and is
 * guarded by curClickRemark, which Close resets so the next Open redraws the details tab.
 * FirstOpen hooks UpdateResource onto RoleData's update delegate, so the resource bars follow role
 * changes. RefreshBattleAdd walks chained FightingConfigVo steps to find each item's current tier
 * and progress count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PlayerInfoMediator : BaseMediator
{
    /// <summary>
    /// Tab identifiers stored in curClickRemark; None means no tab has been drawn since the window
    /// opened or closed.
    /// </summary>
    public enum PlayerInfoToggleType : int
    {
        None = 0,
        PlayerInfo = 1,
        BattleAdd = 2,
        SystemSet = 3,
    }

    // PublicLeftPanel
    CButton btn_close;
    CLabel lbl_title;
    CButton btn_playerInfo;
    CSprite sp_select_playerinfo;
    CButton btn_battleAdd;
    CSprite sp_select_battleAdd;
    CButton btn_systemSet;
    CSprite sp_select_systemSet;

    CGameObject go_playerAndBattleInfo;
    CSprite sp_player_icon;
    CSprite sp_camp_icon;
    CLabel lbl_battleCapability;
    CLabel lbl_player_name;
    CLabel lbl_vip_level; 
    // PlayerInfo
    CGameObject go_playerInfo;
    CLabel lbl_role_level;
    CLabel lbl_add_num;
    CProgressBar pr_exp_hp;
    CLabel lbl_exp_value;
    CLabel lbl_office;
    CLabel lbl_define;

    CProgressBar pb_coin;
    CSprite sp_coin_bg;
    CSprite sp_coin_image;
    CLabel lbl_coin_num;

    CProgressBar pb_food;
    CSprite sp_food_bg;
    CSprite sp_food_image;
    CLabel lbl_food_num;

    CProgressBar pb_marble;
    CSprite sp_marble_bg;
    CLabel lbl_marble_num;
    CSprite sp_marble_image;

    CSprite sp_gold_image;
    CLabel lbl_gold_num;

    CLabel lbl_arena_levelName;

    CLabel lbl_cur_resultTip;
    CLabel lbl_cur_result;
    
    //BattleInfo
    CGameObject go_battleInfo;
    CScrollPanel spl_battleInfo_items;
    /// <summary>
    /// Keyed by fighting type number, from 1 up to the highest type derived in InitBattleAddItems;
    /// RefreshUI iterates the values to refresh every item when the BattleAdd tab is shown.
    /// </summary>
    Dictionary<int, ComponentBattleInfoItem> dicBattleInfoItem = new Dictionary<int, ComponentBattleInfoItem>();

    //SystemSet
    CGameObject go_systemSet;

    //音乐设置
    CGameObject go_music;

    CCheckbox cb_bgm; 
    CProgressBar pb_bgm;
    CLabel lbl_bgm;

    CCheckbox cb_se;
    CProgressBar pb_se;
    CLabel lbl_se;


    //消耗提示
    CGameObject go_consume;

    CCheckbox cb_buildCD;
    CCheckbox cb_otherConsume;

    CButton btn_lookReport;
    CButton btn_reLogin;

    //language
    CLabel lbl_playerInfo;
    CLabel lbl_battleAdd;
    CLabel lbl_systemSet;

    CLabel lbl_role_title;
    CLabel lbl_role_levelTitle;
    CLabel lbl_add_title;
    CLabel lbl_exp_title;
    CLabel lbl_office_title;
    CLabel lbl_define_title;
    CLabel lbl_Resource_title;
    CLabel lbl_arena_levelTitle;
    CLabel lbl_cur_result_tip;

    CLabel lbl_Arena_title; 
    CLabel lbl_music_title;
    CLabel lbl_bg_music;
    CLabel lbl_bg_effect;
    CLabel lbl_consume_title;
    CLabel lbl_buildCD;
    CLabel lbl_otherConsume;
    CLabel lbl_consume_tip;


    CLabel lbl_lookReport;
    CLabel lbl_reLogin;

    /// <summary>
    /// Last tab drawn by RefreshUI; a request for the same tab returns early, so this must be reset
    /// to None for a redraw to happen.
    /// </summary>
    PlayerInfoToggleType curClickRemark = PlayerInfoToggleType.None;
    /// <summary>
    /// GetCom looks up widgets by name inside this prefab, so its node names must match the keys
    /// used there.
    /// </summary>
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/player_info/panel_player_info");
    }

    /// <summary>
    /// Each lookup uses a "(Type)name" key and an as-cast, so a node missing or of another type
    /// leaves its field null and fails later when Init or a refresh touches it.
    /// </summary>
    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        btn_playerInfo = panel.GetCom("(Button)btn_playerInfo") as CButton;
        sp_select_playerinfo = panel.GetCom("(Sprite)sp_select_playerinfo") as CSprite;
        btn_battleAdd = panel.GetCom("(Button)btn_battleAdd") as CButton;
        sp_select_battleAdd = panel.GetCom("(Sprite)sp_select_battleAdd") as CSprite;
        btn_systemSet = panel.GetCom("(Button)btn_systemSet") as CButton;
        sp_select_systemSet = panel.GetCom("(Sprite)sp_select_systemSet") as CSprite;

        go_playerAndBattleInfo = panel.GetCom("(GameObject)go_playerAndBattleInfo");
        sp_player_icon = panel.GetCom("(Sprite)sp_player_icon") as CSprite;
        sp_camp_icon = panel.GetCom("(Sprite)sp_camp_icon") as CSprite;
        lbl_battleCapability = panel.GetCom("(Label)lbl_battleCapability") as CLabel;
        lbl_player_name = panel.GetCom("(Label)lbl_player_name") as CLabel;
        lbl_vip_level = panel.GetCom("(Label)lbl_vip_level") as CLabel;

        go_playerInfo = panel.GetCom("(GameObject)go_playerInfo");
        lbl_role_level = panel.GetCom("(Label)lbl_role_level") as CLabel;
        lbl_add_num = panel.GetCom("(Label)lbl_add_num") as CLabel;
        pr_exp_hp = panel.GetCom("(ProgressBar)pr_exp_hp") as CProgressBar;
        lbl_exp_value = panel.GetCom("(Label)lbl_exp_value") as CLabel;
        lbl_office = panel.GetCom("(Label)lbl_office") as CLabel;
        lbl_define = panel.GetCom("(Label)lbl_define") as CLabel;
        pb_coin = panel.GetCom("(ProgressBar)pb_coin") as CProgressBar;
        sp_coin_bg = panel.GetCom("(Sprite)sp_coin_bg") as CSprite;
        sp_coin_image = panel.GetCom("(Sprite)sp_coin_image") as CSprite;
        lbl_coin_num = panel.GetCom("(Label)lbl_coin_num") as CLabel;
        pb_food = panel.GetCom("(ProgressBar)pb_food") as CProgressBar;
        sp_food_bg = panel.GetCom("(Sprite)sp_food_bg") as CSprite;
        sp_food_image = panel.GetCom("(Sprite)sp_food_image") as CSprite;
        lbl_food_num = panel.GetCom("(Label)lbl_food_num") as CLabel;
        pb_marble = panel.GetCom("(ProgressBar)pb_marble") as CProgressBar;
        sp_marble_bg = panel.GetCom("(Sprite)sp_marble_bg") as CSprite;
        lbl_marble_num = panel.GetCom("(Label)lbl_marble_num") as CLabel;
        sp_marble_image = panel.GetCom("(Sprite)sp_marble_image") as CSprite;
        sp_gold_image = panel.GetCom("(Sprite)sp_gold_image") as CSprite;
        lbl_gold_num = panel.GetCom("(Label)lbl_gold_num") as CLabel;
        lbl_arena_levelName = panel.GetCom("(Label)lbl_arena_levelName") as CLabel;
        lbl_cur_resultTip = panel.GetCom("(Label)lbl_cur_resultTip") as CLabel;
        lbl_cur_result = panel.GetCom("(Label)lbl_cur_result") as CLabel;

        go_battleInfo = panel.GetCom("(GameObject)go_battleInfo");
        spl_battleInfo_items = panel.GetCom("(ScrollPanel)spl_battleInfo_items") as CScrollPanel;

        go_systemSet = panel.GetCom("(GameObject)go_systemSet");

        //音乐设置
        go_music = panel.GetCom("(GameObject)go_music");
        cb_bgm = panel.GetCom("(Checkbox)cb_bgm") as CCheckbox;
        pb_bgm = panel.GetCom("(ProgressBar)pb_bgm") as CProgressBar;
        lbl_bgm = panel.GetCom("(Label)lbl_bgm") as CLabel;
        cb_se = panel.GetCom("(Checkbox)cb_se") as CCheckbox;
        pb_se = panel.GetCom("(ProgressBar)pb_se") as CProgressBar;
        lbl_se = panel.GetCom("(Label)lbl_se") as CLabel;

        //消耗提示
        go_consume = panel.GetCom("(GameObject)go_consume");
        cb_buildCD = panel.GetCom("(Checkbox)cb_buildCD") as CCheckbox;
        cb_otherConsume = panel.GetCom("(Checkbox)cb_otherConsume") as CCheckbox;

        btn_lookReport = panel.GetCom("(Button)btn_lookReport") as CButton;
        btn_reLogin = panel.GetCom("(Button)btn_reLogin") as CButton;

        lbl_playerInfo = panel.GetCom("(Label)lbl_playerInfo") as CLabel;
        lbl_battleAdd = panel.GetCom("(Label)lbl_battleAdd") as CLabel;
        lbl_systemSet = panel.GetCom("(Label)lbl_systemSet") as CLabel;
        lbl_role_title = panel.GetCom("(Label)lbl_role_title") as CLabel;
        lbl_role_levelTitle = panel.GetCom("(Label)lbl_role_levelTitle") as CLabel;
        lbl_add_title = panel.GetCom("(Label)lbl_add_title") as CLabel;
        lbl_exp_title = panel.GetCom("(Label)lbl_exp_title") as CLabel;
        lbl_office_title = panel.GetCom("(Label)lbl_office_title") as CLabel;
        lbl_define_title = panel.GetCom("(Label)lbl_define_title") as CLabel;
        lbl_Resource_title = panel.GetCom("(Label)lbl_Resource_title") as CLabel;
        lbl_arena_levelTitle = panel.GetCom("(Label)lbl_arena_levelTitle") as CLabel; 
        lbl_cur_result_tip = panel.GetCom("(Label)lbl_cur_result_tip") as CLabel;
        lbl_Arena_title = panel.GetCom("(Label)lbl_Arena_title") as CLabel;  
        lbl_music_title = panel.GetCom("(Label)lbl_music_title") as CLabel;
        lbl_bg_music = panel.GetCom("(Label)lbl_bg_music") as CLabel;
        lbl_bg_effect = panel.GetCom("(Label)lbl_bg_effect") as CLabel;
        lbl_consume_title = panel.GetCom("(Label)lbl_consume_title") as CLabel;
        lbl_buildCD = panel.GetCom("(Label)lbl_buildCD") as CLabel;
        lbl_otherConsume = panel.GetCom("(Label)lbl_otherConsume") as CLabel;
        lbl_consume_tip = panel.GetCom("(Label)lbl_consume_tip") as CLabel;
        lbl_lookReport = panel.GetCom("(Label)lbl_lookReport") as CLabel;
        lbl_reLogin = panel.GetCom("(Label)lbl_reLogin") as CLabel;
    }

    /// <summary>
    /// GetCom has to run first, because every line below dereferences the fields it fills.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(44);

        cb_bgm.canEmpty = true;
        // The state callback is registered before IsChecked is assigned, so if the checkbox raises
        // its callback on assignment, the stored mute flag is pushed to the bgm player at once;
        // the same order is used for the sound-effect box.
        cb_bgm.SetStateChange(BgmStateChange);
        cb_bgm.IsChecked = !LocalDataMgr.Ins.GetBgmMute();
        // The value callback is attached before SetValue, so the stored volume can reach the
        // player and the percentage label through BgmValueChange when the slider reports the
        // change.
        pb_bgm.SetValueChange(BgmValueChange);
        pb_bgm.SetValue(LocalDataMgr.Ins.GetBgmVolume());

        cb_se.canEmpty = true;
        cb_se.SetStateChange(SeStateChange);
        cb_se.IsChecked = !LocalDataMgr.Ins.GetSeMute();
        pb_se.SetValueChange(SeValueChange);
        pb_se.SetValue(LocalDataMgr.Ins.GetSeVolume());

        cb_buildCD.canEmpty = true;
        // For the two consumption boxes the order is reversed: IsChecked is set before the state
        // callbacks exist, so the initial value is not written back to LocalDataMgr.
        cb_buildCD.IsChecked = !LocalDataMgr.Ins.GetBuildingAddSpeedMute();
        cb_buildCD.SetStateChange(CheckBoxBuildCDChange);
        // Both consumption boxes share one click handler, which tells them apart by comparing the
        // checkbox reference with cb_buildCD.
        cb_buildCD.SetOnClick(CheckBoxClickBuildCDChange);

        cb_otherConsume.canEmpty = true;
        cb_otherConsume.IsChecked = !LocalDataMgr.Ins.GetOtherConsumeMute();
        cb_otherConsume.SetStateChange(CheckBoxOtherConsumeChange);
        cb_otherConsume.SetOnClick(CheckBoxClickBuildCDChange);

        btn_lookReport.SetClickDelegate(BtnClickLookReport);
        btn_reLogin.SetClickDelegate(BtnClickReLogin);

        btn_close.SetClickDelegate(Close);
        btn_playerInfo.SetClickDelegate(BtnClickPlayerInfo);
        btn_battleAdd.SetClickDelegate(BtnClickBattleAdd);
        btn_systemSet.SetClickDelegate(BtnClickSystemSet);

        // Runs after the checkbox setup and before the labels; it only depends on
        // spl_battleInfo_items having been bound by GetCom.
        InitBattleAddItems();

        // Localized text holds the two characters backslash and n; Replace turns them into a real
        // line break so the tab button captions can wrap.
        lbl_playerInfo.Text = Language.GetTextByLanguageId(1106).Replace("\\n", "\n");
        lbl_battleAdd.Text = Language.GetTextByLanguageId(1107).Replace("\\n", "\n");
        lbl_systemSet.Text = Language.GetTextByLanguageId(1108).Replace("\\n", "\n");
        lbl_role_title.Text = Language.GetTextByLanguageId(1109);
        // A colon is appended in code, so the localized entry itself is expected to carry no
        // trailing punctuation.
        lbl_role_levelTitle.Text = Language.GetTextByLanguageId(166) + ":";
        lbl_add_title.Text = Language.GetTextByLanguageId(1028);
        lbl_exp_title.Text = Language.GetTextByLanguageId(258) + ":";
        lbl_office_title.Text = Language.GetTextByLanguageId(167) + ":";
        lbl_define_title.Text = Language.GetTextByLanguageId(1029);
        lbl_Resource_title.Text = Language.GetTextByLanguageId(1110);
        lbl_arena_levelTitle.Text = Language.GetTextByLanguageId(1111);
        lbl_cur_result_tip.Text = Language.GetTextByLanguageId(1112);
        lbl_Arena_title.Text = Language.GetTextByLanguageId(1092);
        lbl_music_title.Text = Language.GetTextByLanguageId(1113);        
        lbl_bg_music.Text = Language.GetTextByLanguageId(1114);
        lbl_bg_effect.Text = Language.GetTextByLanguageId(1115);
        lbl_consume_title.Text = Language.GetTextByLanguageId(1116);
        lbl_buildCD.Text = Language.GetTextByLanguageId(1117);
        lbl_otherConsume.Text = Language.GetTextByLanguageId(1118);
        lbl_consume_tip.Text = Language.GetTextByLanguageId(1116);
        lbl_lookReport.Text = Language.GetTextByLanguageId(1119);
        lbl_reLogin.Text = Language.GetTextByLanguageId(1120);
    }

    /// <summary>
    /// Assigns fixed font sizes to the labels; labels not listed here keep the size set in the
    /// prefab.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 34;

        lbl_playerInfo.FontSize = 24;
        lbl_battleAdd.FontSize = 24;
        lbl_systemSet.FontSize = 24;
        lbl_player_name.FontSize = 18;
        lbl_battleCapability.FontSize = 28;
        lbl_vip_level.FontSize = 24;
        lbl_role_title.FontSize = 30;
        lbl_role_levelTitle.FontSize = 24;
        lbl_role_level.FontSize = 20;
        lbl_add_title.FontSize = 24;
        lbl_add_num.FontSize = 20;
        lbl_exp_title.FontSize = 24;
        lbl_exp_value.FontSize = 16;
        lbl_office_title.FontSize = 24;
        lbl_office.FontSize = 24;
        lbl_define_title.FontSize = 24;
        lbl_define.FontSize = 20;
        lbl_Resource_title.FontSize = 30;
        lbl_coin_num.FontSize = 16;
        lbl_food_num.FontSize = 16;
        lbl_marble_num.FontSize = 16;
        lbl_gold_num.FontSize = 16;
        lbl_arena_levelTitle.FontSize = 24;
        lbl_arena_levelName.FontSize = 20;
        lbl_cur_result_tip.FontSize = 24;
        lbl_cur_resultTip.FontSize = 20;
        lbl_cur_result.FontSize = 20;
        lbl_Arena_title.FontSize = 30;
        lbl_music_title.FontSize = 30;        
        lbl_bg_music.FontSize = 24;
        lbl_bgm.FontSize = 18;
        lbl_bg_effect.FontSize = 24;
        lbl_se.FontSize = 18;
        lbl_consume_title.FontSize = 30;
        lbl_buildCD.FontSize = 24;
        lbl_otherConsume.FontSize = 24;
        lbl_consume_tip.FontSize = 30;
        lbl_lookReport.FontSize = 28;
        lbl_reLogin.FontSize = 30;
    }

    /// <summary>
    /// InitDicDateFromConfig fills PlayerInfoData.dicFightingType_Vo, which RefreshBattleAdd reads,
    /// so it has to happen before the BattleAdd tab is first shown.
    /// </summary>
    protected override void FirstOpen()
    {
        RoleData.Ins.updateRoleDelegate += UpdateResource;
        PlayerInfoData.Ins.InitDicDateFromConfig();
        // Called once here so the resource bars are filled even before RoleData raises its first
        // update.
        UpdateResource();
    }

    /// <summary>
    /// Each open starts on the details tab; this only redraws because Close has put curClickRemark
    /// back to None.
    /// </summary>
    public override void Open()
    {
        base.Open();

        RefreshUI(PlayerInfoToggleType.PlayerInfo);

        // Re-reads the stored consumption flags, since a dismissed prompt or RefreshCheckBoxState
        // can leave the boxes differing from LocalDataMgr.
        RefreshConsumeCboxState();
    }

    public override void Close(CButton source = null)
    {
        base.Close(source);
        // Without this reset the RefreshUI call in Open would hit the early return and keep the
        // previous tab's content.
        curClickRemark = PlayerInfoToggleType.None;
    }

    void BtnClickPlayerInfo(CButton resource)
    {
        RefreshUI(PlayerInfoToggleType.PlayerInfo);
    }

    void BtnClickBattleAdd(CButton resource)
    {
        RefreshUI(PlayerInfoToggleType.BattleAdd);
    }

    void BtnClickSystemSet(CButton resource)
    {
        RefreshUI(PlayerInfoToggleType.SystemSet);
    }

    void BtnClickLookReport(CButton resource)
    {
        LoginData.Ins.ShowNotices();
    }

    void BtnClickReLogin(CButton resource)
    {
        ResInitMgr.Ins.RestartToStart();
    }

    /// <summary>
    /// A checked box means sound on, so the mute flag is the inverse of the state.
    /// </summary>
    void BgmStateChange(CCheckbox checkbox, bool state)
    {
        SoundManager.Ins.bgmPlayer.IsMute = !state;
    }

    /// <summary>
    /// The slider value is passed straight to the player as volume; the label shows it as a
    /// truncated percentage, e.g. 0.456 becomes 45.6 and is shown as 45%.
    /// </summary>
    void BgmValueChange()
    {
        float value = pb_bgm.GetValue();
        SoundManager.Ins.bgmPlayer.Volume = value;
        lbl_bgm.Text = (int)(value * 100) + "%";
    }

    void SeStateChange(CCheckbox checkbox, bool state)
    {
        SoundManager.Ins.sePlayer.IsMute = !state;
    }

    void SeValueChange()
    {
        float value = pb_se.GetValue();
        SoundManager.Ins.sePlayer.Volume = value;
        lbl_se.Text = (int)(value * 100) + "%";
    }

    /// <summary>
    /// Acts only while the window is open. If the clicked box reads checked, a two-button popup
    /// shows the config tip chosen by the box; confirming stores the inverse of the box's state at
    /// that time, and cancelling forces the box back to checked. If it reads unchecked, a plain tip
    /// is shown and the state callback alone stores the flag.
    /// </summary>
    void CheckBoxClickBuildCDChange(CCheckbox checkbox)
    {
        if (this.IsOpen)
        {
            TipsConfigVo _vo = null;
            if (checkbox.IsChecked)
            {
                // cb_buildCD and cb_otherConsume each map to their own tip config id; a missing
                // config entry means no popup is shown at all.
                _vo = ConfigManager.Ins.Get<TipsConfigVo>(checkbox == cb_buildCD ? 311 : 310);
                if (_vo != null)
                {
                    MediatorManager.Ins.OpenPopUpMediatorTwo(_vo.text, () =>
                    {
                        if (checkbox == cb_buildCD)
                        {
                            LocalDataMgr.Ins.SetBuildingAddSpeedMute(!checkbox.IsChecked);
                        }
                        else
                        {
                            LocalDataMgr.Ins.SetOtherConsumeMute(!checkbox.IsChecked);
                        }
                    }, () =>
                    {
                        // Setting IsChecked here goes through the box's state callback if it fires
                        // on assignment, which then stores mute as false.
                        checkbox.IsChecked = true;
                    }, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(63), 22, 0, true);
                }
            }
            else
            {
                // The unchecked case uses a second pair of tip ids, again selected by which box
                // was clicked.
                _vo = ConfigManager.Ins.Get<TipsConfigVo>(checkbox == cb_buildCD ? 312 : 313);
                if (_vo != null)
                {
                    MediatorManager.Ins.OpenTipsMediator(_vo.text);
                }
            }
        }
    }

    /// <summary>
    /// Checked means the building-speed prompt stays on, so the stored mute flag is the inverse.
    /// </summary>
    void CheckBoxBuildCDChange(CCheckbox checkbox, bool state)
    {
        LocalDataMgr.Ins.SetBuildingAddSpeedMute(!state);
    }

    void CheckBoxOtherConsumeChange(CCheckbox checkbox, bool state)
    {
        LocalDataMgr.Ins.SetOtherConsumeMute(!state);
    }

    /// <summary>
    /// Sets both consumption boxes at once; LocalDataMgr only follows if the state callbacks fire
    /// on assignment.
    /// </summary>
    public void RefreshCheckBoxState(bool onOff)
    {
        cb_buildCD.IsChecked = onOff;
        cb_otherConsume.IsChecked = onOff;
    }

    /// <summary>
    /// Creates one scroll item per fighting type, with the type count taken from the id of the last
    /// FightingConfigVo in the list.
    /// </summary>
    void InitBattleAddItems()
    {
        List<FightingConfigVo> _list = ConfigManager.Ins.GetList<FightingConfigVo>();
        if (_list != null && _list.Count > 0)
        {
            // Config ids carry the type in their hundreds, so integer division gives the type;
            // e.g. a last id of 807 gives 8, and items for types 1 through 8 are created.
            int maxTypeId = _list[_list.Count - 1].id / 100;
            //the window is built again after a re-login (DestoryWin): the items of the old one go
            dicBattleInfoItem.Clear();
            for (int i = 1; i <= maxTypeId; i++)
            {
                var item = spl_battleInfo_items.AddItem<ComponentBattleInfoItem>();
                // Dictionary.Add throws on a repeated key, so the Clear above is what lets this
                // run a second time.
                dicBattleInfoItem.Add(i, item);
                TaskMessageVo _msgVo = new TaskMessageVo();
                // The loop index is cast straight to BattleAddItemType, so the enum values must
                // run 1..N in the same order as the config types.
                item.type = (BattleAddItemType)i;
                item.btn_go.SetClickDelegate(item.BtnClickGo);
            }
            // Lays out the panel once after all items are added rather than per item.
            spl_battleInfo_items.Reposition(true);
        }
    }

    /// <summary>
    /// Checked shows the prompt, so each box is the inverse of its stored mute flag.
    /// </summary>
    public void RefreshConsumeCboxState()
    {
        cb_buildCD.IsChecked = !LocalDataMgr.Ins.GetBuildingAddSpeedMute();
        cb_otherConsume.IsChecked = !LocalDataMgr.Ins.GetOtherConsumeMute();
    }

    /// <summary>
    /// Each branch sets the title, the three selection markers and the content groups, then
    /// refreshes that tab's data. The details and BattleAdd tabs share go_playerAndBattleInfo,
    /// which SystemSet hides. None or any other value changes nothing.
    /// </summary>
    public void RefreshUI(PlayerInfoToggleType clickRemark)
    {
        if (clickRemark == PlayerInfoToggleType.PlayerInfo)
        {
            // Re-clicking the active tab returns here, so its data is not refreshed again until
            // another tab is shown or the window is reopened.
            if (curClickRemark == PlayerInfoToggleType.PlayerInfo)
            {
                return;
            }
            lbl_title.Text = Language.GetTextByLanguageId(140);
            curClickRemark = PlayerInfoToggleType.PlayerInfo;
            sp_select_playerinfo.SetActive(true);
            sp_select_battleAdd.SetActive(false);
            sp_select_systemSet.SetActive(false);
            go_playerAndBattleInfo.SetActive(true);
            go_playerInfo.SetActive(true);
            go_battleInfo.SetActive(false);
            go_systemSet.SetActive(false);
            RefreshPublicLeftPanelInfo();
            RefreshPlayerInfo();
        }
        else if (clickRemark == PlayerInfoToggleType.BattleAdd)
        {
            if (curClickRemark == PlayerInfoToggleType.BattleAdd)
            {
                return;
            }
            lbl_title.Text = Language.GetTextByLanguageId(141);
            curClickRemark = PlayerInfoToggleType.BattleAdd;
            sp_select_playerinfo.SetActive(false);
            sp_select_battleAdd.SetActive(true);
            sp_select_systemSet.SetActive(false);
            go_playerAndBattleInfo.SetActive(true);
            go_playerInfo.SetActive(false);
            go_battleInfo.SetActive(true);
            go_systemSet.SetActive(false);
            RefreshPublicLeftPanelInfo();
            // Every item is recomputed on each switch to this tab, because team, level and
            // equipment may have changed since the last visit.
            foreach (var item in dicBattleInfoItem.Values)
            {
                RefreshBattleAdd(item);
            }
        }
        else if (clickRemark == PlayerInfoToggleType.SystemSet)
        {
            if (curClickRemark == PlayerInfoToggleType.SystemSet)
            {
                return;
            }
            lbl_title.Text = Language.GetTextByLanguageId(142);
            curClickRemark = PlayerInfoToggleType.SystemSet;
            sp_select_playerinfo.SetActive(false);
            sp_select_battleAdd.SetActive(false);
            sp_select_systemSet.SetActive(true);
            go_playerAndBattleInfo.SetActive(false);
            go_playerInfo.SetActive(false);
            go_battleInfo.SetActive(false);
            go_systemSet.SetActive(true);
            RefreshSystemSet();
        }
    }

    /// <summary>
    /// Fills coin, food and marble as amount/capacity text and a fill ratio, and shows gold as a
    /// plain number.
    /// </summary>
    void UpdateResource()
    {
        // The role update delegate can fire before Init has bound the widgets; this guard skips
        // the update until then.
        if (!isInit) return;

        RoleMessageVo _roleMsgVo = RoleData.Ins.GetCurRole();

        if (_roleMsgVo != null)
        {
            lbl_coin_num.Text = _roleMsgVo.coin + "/" + _roleMsgVo.silver_capacity;
            lbl_food_num.Text = _roleMsgVo.food + "/" + _roleMsgVo.grain_capacity;
            lbl_marble_num.Text = _roleMsgVo.marble + "/" + _roleMsgVo.marble_capacity;
            lbl_gold_num.Text = _roleMsgVo.gold.ToString();

            // The ratio can exceed 1 when the amount is above capacity; e.g. coin 1500 with
            // capacity 1000 gives 1.5.
            float rate = (float)_roleMsgVo.coin / (float)_roleMsgVo.silver_capacity;
            pb_coin.SetValue(rate);
            // At or over capacity the text turns yellow and the background switches to the _02
            // sprite; below capacity it uses white and _01. Food and marble follow the same rule.
            if (_roleMsgVo.coin >= _roleMsgVo.silver_capacity)
            {
                lbl_coin_num.Color = Const.yellowTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                lbl_coin_num.Color = Const.whiteTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_01");
            }


            float rate2 = (float)_roleMsgVo.food / (float)_roleMsgVo.grain_capacity;
            pb_food.SetValue(rate2);
            if (_roleMsgVo.food >= _roleMsgVo.grain_capacity)
            {
                lbl_food_num.Color = Const.yellowTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                lbl_food_num.Color = Const.whiteTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_01");
            }


            float rate3 = (float)_roleMsgVo.marble / (float)_roleMsgVo.marble_capacity;
            pb_marble.SetValue(rate3);
            if (_roleMsgVo.marble >= _roleMsgVo.marble_capacity)
            {
                lbl_marble_num.Color = Const.yellowTextColor;
                sp_marble_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                lbl_marble_num.Color = Const.whiteTextColor;
                sp_marble_bg.SetSpriteName("border_ty_0006_01");
            }
        }
    }

    void RefreshPublicLeftPanelInfo()
    {
        RoleMessageVo _role = RoleData.Ins.GetCurRole();
        if (_role != null)
        {
            //sp_camp_icon
            sp_camp_icon.SetSpriteName("word_ty_0001_0" + _role.camp);
            //sp_player_icon
            sp_player_icon.SetSpriteName("pic_rwyh_0001_0" + _role.imageId);
            //lbl_battleCapability
            int _battleReality = 0;
            // Sprite names above are built by appending camp and imageId after "_0", so camp 2
            // gives word_ty_0001_02. Battle capability is the sum of GetFighting over the team,
            // and team ids with no general are skipped.
            int[] _teamIds = GeneralData.Ins.GetTeam();
            for (int i = 0; i < _teamIds.Length; i++)
            {
                GeneralVo _general = GeneralData.Ins.GetGeneral(_teamIds[i]);
                if (_general != null)
                {
                    _battleReality += _general.GetFighting();
                }
            }
            lbl_battleCapability.Text = _battleReality.ToString();
            //lbl_vip_level
            lbl_vip_level.Text = _role.vipLevel.ToString();
            lbl_player_name.Text = RoleData.Ins.GetCurRole().rolename;
        }
    }

    /// <summary>
    /// Fills level, title, attack, defence, experience, the exp-rate line and the name of the next
    /// main task.
    /// </summary>
    void RefreshPlayerInfo()
    {
        RoleMessageVo _role = RoleData.Ins.GetCurRole();
        if (_role != null)
        {
            lbl_role_level.Text = _role.level.ToString();
            // Positions 1 to 5 map to their own language entries; any other value, including 0,
            // falls through to the last one.
            if (_role.officialPosition == 1)
            {
                lbl_office.Text = Language.GetTextByLanguageId(143);
            }
            else if (_role.officialPosition == 2)
            {
                lbl_office.Text = Language.GetTextByLanguageId(144);
            }
            else if (_role.officialPosition == 3)
            {
                lbl_office.Text = Language.GetTextByLanguageId(145);
            }
            else if (_role.officialPosition == 4)
            {
                lbl_office.Text = Language.GetTextByLanguageId(146);
            }
            else if (_role.officialPosition == 5)
            {
                lbl_office.Text = Language.GetTextByLanguageId(147);
            }
            else
            {
                lbl_office.Text = Language.GetTextByLanguageId(148);
            }

            // Attack, defence and the exp bar come only from the level config; without an entry
            // for the current level those labels keep their previous text.
            PlayersLevelConfigVo _levelVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(_role.level);
            if (_levelVo != null)
            {
                lbl_add_num.Text = _levelVo.atk.ToString();
                lbl_define.Text = _levelVo.def.ToString();
                // The exp target is the next level's exp value, e.g. exp 300 and next 1200 shows
                // 300/1200 and a quarter bar. With no next level, a fixed text and a full bar are
                // shown.
                PlayersLevelConfigVo _nextLevelVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(_role.level + 1);
                if (_nextLevelVo != null)
                {
                    lbl_exp_value.Text = _role.exp + "/" + _nextLevelVo.exp;
                    pr_exp_hp.SetValue((float)_role.exp / (float)_nextLevelVo.exp);
                }
                else
                {
                    lbl_exp_value.Text = Language.GetTextByLanguageId(312);
                    pr_exp_hp.SetValue(1f);
                }
            }

            // expRate is a fraction; "G7" keeps up to seven significant digits, so 1.5 is shown as
            // 150% in green, and anything under 100 is red.
            float _expInfoPer = _role.expRate * 100;
            lbl_cur_result.Text = _expInfoPer.ToString("G7") + "%";
            if (_expInfoPer >= 100)
            {
                lbl_cur_result.Color = Const.greenTextColor;
                lbl_cur_resultTip.Color = Const.greenTextColor;
            }
            else
            {
                lbl_cur_result.Color = Const.redTextColor;
                lbl_cur_resultTip.Color = Const.redTextColor;
            }
            int star = 0;
            // An id of 0 means no main task has been unlocked yet, so the first task's name is
            // shown.
            if (_role.lastUnlockMainTaskId == 0)
            {
                star = 501001;
                InstanceMainTaskConfigVo main_taskconifgVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(star);
                lbl_arena_levelName.Text = main_taskconifgVo.name;
            }
            else
            {
                // Otherwise the label names the task after the last unlocked one, or a fixed text
                // once nextid is 0; an unknown task id leaves the label unchanged.
                star = _role.lastUnlockMainTaskId;
                InstanceMainTaskConfigVo main_taskconifgVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(star);
                if (main_taskconifgVo != null)
                {
                    if (main_taskconifgVo.nextid == 0)
                    {
                        lbl_arena_levelName.Text = Language.GetTextByLanguageId(124);
                    }
                    else
                    {
                        InstanceMainTaskConfigVo nextmain_taskconifgVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(main_taskconifgVo.nextid);
                        lbl_arena_levelName.Text = nextmain_taskconifgVo.name;
                    }
                }


            }
        }
    }

    /// <summary>
    /// Finds the step this item has reached for the current team and passes its id and progress
    /// count to the item. Types without an entry in dicFightingType_Vo are left untouched.
    /// </summary>
    void RefreshBattleAdd(ComponentBattleInfoItem item)
    {
        RoleMessageVo _role = RoleData.Ins.GetCurRole();
        if (_role == null)
        {
            return;
        }
        if (PlayerInfoData.Ins.dicFightingType_Vo.ContainsKey((int)item.type))
        {
            List<FightingConfigVo> _list = PlayerInfoData.Ins.dicFightingType_Vo[(int)item.type];

            if (_list.Count > 0)
            {
                // The list is read in ascending level order: the chosen step is the one before the
                // first entry above the role's level. With levels 10, 20, 30, level 25 picks 20,
                // level 5 picks 10, and level 40 keeps the last.
                FightingConfigVo _lastStepVo = _list[_list.Count - 1];
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_role.level < _list[i].level)
                    {
                        if (i == 0)
                        {
                            _lastStepVo = _list[0];
                        }
                        else
                        {
                            _lastStepVo = _list[i - 1];
                        }
                        break;
                    }
                }

                // Each pass counts matching team members into votes, then moves to the follow step
                // while the count reaches the step's denominator. E.g. 4 of 5 generals meet
                // quality 4 against a denominator of 3, so the follow step is loaded and
                // recounted; if only 2 meet it, that step is shown with 2.
                int votes = 0;
                bool IsNeedCalculateNext;
                do
                {   //递归计算最终战斗力提升对应Vo
                    // On the first pass votes is still 0, so a step is only advanced here if its
                    // denominator is 0 or less.
                    if (votes >= _lastStepVo.denominator)
                    {   //满足条件且下一级战斗力有所提升
                        if (_lastStepVo.follow != 0)
                        {
                            _lastStepVo = ConfigManager.Ins.Get<FightingConfigVo>(_lastStepVo.follow);
                        }
                    }
                    // The count is rebuilt from scratch against the step now in _lastStepVo.
                    votes = 0;
                    int[] _teamIds = GeneralData.Ins.GetTeam();
                    for (int i = 0; i < _teamIds.Length; i++)
                    {
                        GeneralVo _general = GeneralData.Ins.GetGeneral(_teamIds[i]);
                        if (_general != null)
                        {
                            switch (item.type)
                            {
                                // This type counts no generals, so its votes stay 0 and only the
                                // level check below decides its button.
                                case BattleAddItemType.MainManUpLevel:
                                    break;
                                case BattleAddItemType.GeneralRecruit:
                                    if (_general.configVo.quality >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.GeneralAdd:
                                    if (_general.configVo.advancedLevel >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.Gem:
                                    GemConfigVo gemVo = ConfigManager.Ins.Get<GemConfigVo>(_general.messageVo.gemId);
                                    if (gemVo != null && gemVo.gemlevel >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.EquipBuild:
                                    EquipSuitConfigVo SuitQualityvo = _general.GetSuitQuality();
                                    if (SuitQualityvo != null && SuitQualityvo.quality >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.EquipStrength:
                                    EquipSuitConfigVo SuitReinforcevo = _general.GetSuitReinforce();
                                    if (SuitReinforcevo != null && SuitReinforcevo.reinforce_level >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.GeneralFaith:
                                    // Generals below the configured advanced level are left out of
                                    // the loyalty count entirely.
                                    if (_general.configVo.advancedLevel < Singleton<CurConfigManager>.Ins.GeneralLoyalOpenGeneralLevel)
                                    {
                                        break;
                                    }
                                    if (_general.messageVo.loyal >= _lastStepVo.parameter1)
                                    {
                                        votes++;
                                    }
                                    break;
                                case BattleAddItemType.WarCraft:
                                    votes = 0;    //战法等级属于主公，不随上阵武将重复计数
                                    List<StrategicsVo> _strategicsVoList = StrategicsData.Ins.GetStrategicsList();
                                    // This sum is only reached inside the team loop, so it is
                                    // computed only when at least one team id resolves to a
                                    // general, and it replaces the count on each such general.
                                    for (int j = 0; j < _strategicsVoList.Count; j++)
                                    {
                                        if (_strategicsVoList[j].configVo.stra_stage == _lastStepVo.parameter1)
                                        {
                                            votes += _strategicsVoList[j].configVo.level;
                                        }
                                    }

                                    break;
                                default:
                                    LogUtil.Log_chq("不存在该战斗力提升的item类型");
                                    break;
                            }
                        }
                    }
                    // The loop stops at the end of a chain (follow 0) or when the team falls short
                    // of the current step's denominator.
                    if (_lastStepVo.follow == 0)
                    {
                        IsNeedCalculateNext = false;
                    }
                    else if (votes >= _lastStepVo.denominator)
                    {
                        IsNeedCalculateNext = true;
                    }
                    else
                    {
                        IsNeedCalculateNext = false;
                    }

                } while (IsNeedCalculateNext);

                item.RefreshUI(_lastStepVo.id, votes);
                if (item.type == BattleAddItemType.MainManUpLevel)
                {
                    // The level-up item's button is disabled whenever a battle scene is active,
                    // regardless of level.
                    if (BattleMgr.Ins.curSceneType != ESceneType.none)
                    {
                        item.ControlBtnEnable(false);
                    }
                    else if (_role.level >= _lastStepVo.level)
                    {
                        item.ControlBtnEnable(true);
                    }
                    else
                    {
                        item.ControlBtnEnable(false);
                    }
                }
                else
                {
                    // Other items enable their button once the role's level reaches the chosen
                    // step's level.
                    if (_role.level >= _lastStepVo.level)
                    {
                        item.ControlBtnEnable(true);
                    }
                    else
                    {
                        item.ControlBtnEnable(false);
                    }
                }


            }
        }
    }

    void RefreshSystemSet()
    {

    }
}
