/*
 * Renders a system chat entry with a category tag chosen from the tip configuration, the message
 * text with the configured link text appended, an optional timestamp and a clickable bubble.
 * UpdateInfo fills the widgets found by GetCom and sets componentHeight from the bubble height.
 * Clicking the bubble dispatches on the message's chatTipId. Depending on the id it opens a
 * mediator, sends a detail request through RoleData, or points the world map at a town through
 * ShowDirectArrowByState. ShowDirectArrowByState checks battle, trade, event and role state before
 * it moves the map and closes chat.
 */
using UnityEngine;

public class ComponentChatSystemView : ComponentChatBaseView
{
    public CLabel lbl_time;
    public CGameObject go_anchor_chat_text;
    public CButton btn_chat_text;
    public CSprite sp_chat_system_type;
    public CLabel lbl_chat_system_type;
    public CLabel lbl_chat_text;
    /// <summary>
    /// Sprite names for the category tag, picked by the config's view value in UpdateInfo.
    /// </summary>
    private const string HearsaySpriteName = "border_lt_0002_02";
    private const string CountryEventSpriteName = "border_lt_0002_01";
    private const string SystemInfoSpriteName = "border_lt_0002_03";
    
    protected override void GetCom()
    {
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        go_anchor_chat_text = panel.GetCom("(GameObject)go_anchor_chat_text");
        btn_chat_text = panel.GetCom("(Button)btn_chat_text") as CButton;
        sp_chat_system_type = panel.GetCom("(Sprite)sp_chat_system_type") as CSprite;
        lbl_chat_system_type = panel.GetCom("(Label)lbl_chat_system_type") as CLabel;
        lbl_chat_text = panel.GetCom("(Label)lbl_chat_text") as CLabel;
    }

    public override void UpdateInfo()
    {   
        // Without a tip config, the category sprite and caption are not touched. View values 1 and
        // 2 get their own style, and every other value, 3 included, uses the system info style.
        if(chatVo.chatTipConfigVo != null)
        {
            switch(chatVo.chatTipConfigVo.view)
            {
            case 1:
                //传闻
                sp_chat_system_type.SetSpriteName(HearsaySpriteName);
                lbl_chat_system_type.Text = Language.GetTextByLanguageId(285);
                break;
            case 2:
                //国家事件
                sp_chat_system_type.SetSpriteName(CountryEventSpriteName);
                lbl_chat_system_type.Text = Language.GetTextByLanguageId(286);
                break;
            case 3:
                //系统信息
                sp_chat_system_type.SetSpriteName(SystemInfoSpriteName);
                lbl_chat_system_type.Text = Language.GetTextByLanguageId(287);
                break;
            default:
                sp_chat_system_type.SetSpriteName(SystemInfoSpriteName);
                lbl_chat_system_type.Text = Language.GetTextByLanguageId(287);
                break;
            }
        }
        // The config's link text is appended after the sent text, and the whole string is wrapped
        // in one colour.
        string msgStr = chatVo.messageVo.sendText;
        if(chatVo.chatTipConfigVo != null)
        {
            msgStr += chatVo.chatTipConfigVo.linktext;
        }
        lbl_chat_text.Text = Const.GetColorString(msgStr, "bebeb7");
        // Only the printed height is used here. The bubble keeps its width and becomes text height
        // plus 20, so 34-high text gives a 54-high bubble.
        Vector2 size = ChatData.Ins.PrintEmoji(lbl_chat_text.uiLabel,false);
        lbl_chat_text.tf.localPosition = new Vector3(-120, -13, 0);
        
        btn_chat_text.SetClickDelegate(ChatTextBtnClick);
        btn_chat_text.StateColor(false);
        btn_chat_text.Size = new Vector2(btn_chat_text.Size.x,size.y + 20);
        
        // With a timestamp, the bubble anchor moves down to y -18 and the entry reports 36 more
        // than the bubble height. Without one, it moves up to y 18 and the height is just the
        // bubble's.
        if(chatVo.includeTime == true)
        {
            go_anchor_chat_text.tf.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -18);
            lbl_time.Text = chatVo.messageVo.sendDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            lbl_time.SetActive(true);
            componentHeight = btn_chat_text.Size.y + 36;
        }
        else
        {
            go_anchor_chat_text.tf.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, 18);
            lbl_time.SetActive(false);
            componentHeight = btn_chat_text.Size.y;
        }
    }
    
    private void ChatTextBtnClick(CButton source)
    {
        // Ids that are not listed do nothing. Several branches refuse while the battle mediator is
        // open and show a localized tip instead.
        switch(chatVo.messageVo.chatTipId)
        {
        case 1:
            //城池、任意显示
            if(MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen == false)
            {
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().Open();
            }
            // Case 1 opens the world map first and passes the default None state. That state moves
            // the map and closes chat, provided no battle is open.
            ShowDirectArrowByState(GameUtil.IntParse(chatVo.messageVo.chatTipParam));
            break;
        case 2:
        case 4:
        case 9:
        case 10:
        case 26:
        case 29:
            // Tip 10 is refused when there is no current role or the message is the current role's
            // own. Otherwise the battle check follows, and then the tip id picks the arrow state.
            if(chatVo.messageVo.chatTipId == 10 && (RoleData.Ins.GetCurRole() == null || RoleData.Ins.GetCurRole().roleid == chatVo.messageVo.sendRoleId))
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(289));
            }
            else if(MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen == false)
            { 
                //城池
                if(chatVo.messageVo.chatTipId == 2 || chatVo.messageVo.chatTipId == 9 || chatVo.messageVo.chatTipId == 26 || chatVo.messageVo.chatTipId == 29)
                    ShowDirectArrowByState(GameUtil.IntParse(chatVo.messageVo.chatTipParam), DirectArrowState.CityDirect);
                //大地图的事件（游侠）
                else if(chatVo.messageVo.chatTipId == 4)
                    ShowDirectArrowByState(GameUtil.IntParse(chatVo.messageVo.chatTipParam), DirectArrowState.AffairDirect);
                //客商
                else if(chatVo.messageVo.chatTipId == 10)
                    ShowDirectArrowByState(GameUtil.IntParse(chatVo.messageVo.chatTipParam), DirectArrowState.BussinessDirect);
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(288));
            }
            break;
        case 21:
            //武将传记
            int generalId = GameUtil.IntParse(chatVo.messageVo.chatTipParam);
            bool isHave = true;
            // Leader configs are keyed by general id times 100, so general 7 is looked up as 700.
            // If there is no config, nothing opens.
            LeaderConfigVo configVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalId * 100);
            if (configVo != null)
            {
                // isHave starts true and becomes false when GeneralData returns a general for this
                // id; it is passed to the intro as it stands.
                if (GeneralData.Ins.GetGeneral(generalId) != null)
                {
                    isHave = false;
                }
                MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro(configVo, isHave);
            }
            break;
        case 11:    //武将
        case 22:    //称王武将
        case 23:    //定策武将
        case 31:    //招降武将
            // General detail requests pass the sender's role id together with the parameter parsed
            // as int.
            RoleData.Ins.SendGetGeneralDetail(chatVo.messageVo.sendRoleId,GameUtil.IntParse(chatVo.messageVo.chatTipParam));
            break;
        case 12:    //武器
        case 13:    //防具
        case 14:    //坐骑
        case 32:    //锻造武器
        case 33:    //锻造防具
            // Equipment ids are parsed as long, unlike the int ids used for generals and gems.
            RoleData.Ins.SendGetEquipDetail(chatVo.messageVo.sendRoleId,GameUtil.LongParse(chatVo.messageVo.chatTipParam));
            break;
        case 19:    //图鉴中未勘探的宝石
        case 20:    //拥有的宝石
            MediatorManager.Ins.GetBaseMediator<GemInfoMediator>().OpenUI(GameUtil.IntParse(chatVo.messageVo.chatTipParam));
            break;
        case 30:    //游侠跳转副本
            if(MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen == false)
            { 
                // Chat closes before the instance view opens, and the arena view is opened after
                // the instance view.
                MediatorManager.Ins.GetBaseMediator<ChatMediator>().Close();
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(288));
            }
            break;
        case 36:    //战盟闲置防守出站
        case 37:    //战盟闲置出战出站
        case 38:    //千羽战盟闲置防守出站
            if(MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen == false)
            { 
                // Passes the default None state, so ShowDirectArrowByState moves the map and
                // closes chat; it also repeats the battle check itself.
                ShowDirectArrowByState(GameUtil.IntParse(chatVo.messageVo.chatTipParam));
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(288));
            }
            break;
        case 39:    //战盟分封成功占地跳转战报中心
        case 40:    //战盟战斗胜利占地跳转战报中心
        case 41:    //战盟分封失败占地跳转战报中心
            MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().OpenReportPage();
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Moves the world map to a town and closes chat, but only if the checks for the given state
    /// pass. While a battle is open it refuses with tip 292. None and CityDirect move the map with
    /// no further checks. BussinessDirect needs the town's trade to be in CanTradeState.
    /// AffairDirect needs the gather event state to be 1 and a current role whose official position
    /// is neither 1 nor 2. Failed checks show tip 290 or 291, AtkCityReward does nothing, and any
    /// other state is logged.
    /// </summary>
    private void ShowDirectArrowByState(int townId,DirectArrowState state = DirectArrowState.None)
    {
        if(MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen == false)
        {
            if(state == DirectArrowState.None)
            {
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(townId, state);
                MediatorManager.Ins.GetBaseMediator<ChatMediator>().Close();
            }
            else if(state == DirectArrowState.CityDirect)
            {
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(townId, state);
                MediatorManager.Ins.GetBaseMediator<ChatMediator>().Close();
            }
            else if(state == DirectArrowState.BussinessDirect)
            {
                TradeVo vo1 = TradeData.Ins.GetTownTrade(townId);
                if (vo1 != null && vo1.tradeState == TradeState.CanTradeState)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(townId, state);
                    MediatorManager.Ins.GetBaseMediator<ChatMediator>().Close();
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(290));
                }
            }
            else if(state == DirectArrowState.AffairDirect)
            { 
                // The event check comes first, and OpenWorld runs before the role check, so the
                // world is opened even when tip 291 is then shown.
                GetGAGatherEventMessageVo vo = InteralRefreshData.Ins.getGAGatherEventMessageVo;
                if(vo != null && vo.state == 1)
                {
                    MediatorManager.Ins.OpenWorld();
                    RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                    if(roleVo != null && roleVo.officialPosition != 1 && roleVo.officialPosition != 2)
                    {
                        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(townId, state);
                        MediatorManager.Ins.GetBaseMediator<ChatMediator>().Close();
                    }
                    else
                    {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(291));
                    }
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(290));
                }
            }
            else if(state == DirectArrowState.AtkCityReward)
            {
            }
            else
            {
                LogUtil.Log_chq("没有此跳转类型");
            }
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(292));
        }
    }
}
