/*
 * Shows the alliance panel: a minimap of the world with a marker and a coloured area for each
 * town, a draggable view frame, the current alliance phase with its town counts, and rank-based
 * rewards. GetCom gathers town objects and area sprites by config id, and Init attaches a marker
 * to each object. FirstOpen fixes the minimap offset and the frame's clamp bounds. Open then
 * recolours every town and reads the phase. Frame and world map positions convert both ways
 * through minificationVec: pressing the map jumps the world map there and closes the panel, and
 * holding the frame drags the world map every frame in Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class AliianceMediator : BaseMediator
{
    #region 控件

    //信息面板
    CGameObject go_panel_info;

    //标题栏
    CLabel lbl_title_name;
    CLabel lbl_alliance_state;
    CButton btn_close;
    //对战阶段
    CLabel lbl_number_state;

    //透明图片
    CButton btn_bg;

    //大国崛起
    CLabel lbl_bigNation_awake;
    CLabel lbl_bigNation_Reward1;
    CSprite sp_bigNation_icon1;
    CLabel lbl_bigNation_Reward2;
    CSprite sp_bigNation_icon2;

    //对战阶段状态
    CSprite sp_state_icon;

    //洛阳信息栏
    CLabel lbl_txt_tip;

    //地图上默认camera的范围显示栈
    CButton btn_slider_bg;

    //地图上当前的城池状态
    CGameObject go_anchor;

    //当前国战城池地图标签
    CSprite sp_conquer_outline;

    //提示
    CLabel lbl_slider_tip;

    //世界等级
    CButton btn_world_level;
    CLabel lbl_world_level;

    #endregion
    #region 参数

    //城市总个数 (81, or the Town table's rows when it holds fewer: the world map counts them so too)
    private int TOWN_NUM { get { return Math.Min(81, ConfigManager.Ins.GetList<TownConfigVo>().Count); } }

    //放世界地图上城池的位置点
    private readonly List<CGameObject> goList = new List<CGameObject>();

    //地图偏移Vector
    private Vector2 offsetMapVec = new Vector2();

    //取地图sprite宽高缩小比例
    private Vector2 minificationVec = new Vector2(5, 6);

    //地图上遮挡的位置
    private Vector2 bg_pos = new Vector2(-380, -230);

    //刷新范围框的控制
    private Vector2 minVecCritical = new Vector2();
    /// <summary>
    /// Upper clamp for the frame's centre, set in FirstOpen along with minVecCritical. On each axis
    /// the centre may sit anywhere from min to max.
    /// </summary>
    private Vector2 maxVecCritical = new Vector2();

    //放城市sprite的容器，算法简化
    Dictionary<int, ComponentCityRemarkView> dicTownId_View = new Dictionary<int, ComponentCityRemarkView>();

    //保存城池背景本地化色sprite
    Dictionary<int, CSprite> dicTownArean_View = new Dictionary<int, CSprite>();

    /// <summary>
    /// True between press and release on the frame; only then does Update drag it.
    /// </summary>
    private bool isPressed = false;

    /// <summary>
    /// Cursor position saved on the previous frame (or at press time), the base for the next drag
    /// delta.
    /// </summary>
    private Vector2 mousePosition = new Vector2();



    #endregion

    public AliianceMediator()
    {

    }


    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/alliance/panel_alliance");
    }

    protected override void GetCom()
    {
        go_panel_info = panel.GetCom("(GameObject)go_panel_info");
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        lbl_alliance_state = panel.GetCom("(Label)lbl_alliance_state") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_number_state = panel.GetCom("(Label)lbl_number_state") as CLabel;
        btn_bg = panel.GetCom("(Button)btn_bg") as CButton;
        lbl_bigNation_awake = panel.GetCom("(Label)lbl_bigNation_awake") as CLabel;
        lbl_bigNation_Reward1 = panel.GetCom("(Label)lbl_bigNation_Reward1") as CLabel;
        sp_bigNation_icon1 = panel.GetCom("(Sprite)sp_bigNation_icon1") as CSprite;
        lbl_bigNation_Reward2 = panel.GetCom("(Label)lbl_bigNation_Reward2") as CLabel;
        sp_bigNation_icon2 = panel.GetCom("(Sprite)sp_bigNation_icon2") as CSprite;
        sp_state_icon = panel.GetCom("(Sprite)sp_state_icon") as CSprite;
        lbl_txt_tip = panel.GetCom("(Label)lbl_txt_tip") as CLabel;
        btn_slider_bg = panel.GetCom("(Button)btn_slider_bg") as CButton;
        go_anchor = panel.GetCom("(GameObject)go_anchor");
        sp_conquer_outline = panel.GetCom("(Sprite)sp_conquer_outline") as CSprite;
        lbl_slider_tip = panel.GetCom("(Label)lbl_slider_tip") as CLabel;
        btn_world_level = panel.GetCom("(Button)btn_world_level") as CButton;
        lbl_world_level = panel.GetCom("(Label)lbl_world_level") as CLabel;

        //a window loaded again (after a re-login's DestoryWin): the towns of the old window go
        goList.Clear();
        dicTownId_View.Clear();
        dicTownArean_View.Clear();
        // Each id from the first TOWN_NUM rows of the Town table names both a marker object and an
        // area sprite "sp_" + id. A town missing either one is simply left out of that collection.
        int[] townIds = new int[TOWN_NUM];
        List<TownConfigVo> systemList = ConfigManager.Ins.GetList<TownConfigVo>();
        for (int i = 0; i < townIds.Length; i++)
        {
            townIds[i] = systemList[i].id;
        }

        //加载城市sprite位置点，得到了城市sprite的id
        for (int i = 0; i < TOWN_NUM; i++)
        {
            var obj = panel.GetCom("(GameObject)" + townIds[i]);
            // Only objects that are found get added, so goList holds them in table order and can
            // be shorter than TOWN_NUM.
            if (obj != null)
            {
                goList.Add(obj);
            }

            // Area sprites are keyed by town id. On a repeated id the first sprite stays and the
            // repeat is only logged.
            if ((panel.GetCom("(Sprite)sp_" + townIds[i]) as CSprite) != null)
            {
                if(!dicTownArean_View.ContainsKey(townIds[i]))
                    dicTownArean_View.Add(townIds[i], panel.GetCom("(Sprite)sp_" + townIds[i]) as CSprite);
                else
                {
                    LogUtil.LogError_sys("重复的城池id：" + townIds[i]);
                }
            }
        }
    }

    protected override void Init()
    {
        GetCom();
        SetFix(114);
        SetMaskActive(true);
        btn_close.SetClickDelegate(Close);

        btn_world_level.SetClickDelegate(BtnClickWorldLevel);
        
        //加载所有城市
        for (int i = 0; i < TOWN_NUM; i++)
        {
            // Each marker takes its town id from its object's name, not from table order.
            // Dictionary.Add throws if two objects yield the same id.
            ComponentCityRemarkView cityItem = goList[i].AddItem<ComponentCityRemarkView>();
            cityItem.curCityId = ModuleUtil.GetTownIdByName(goList[i].tf.name);
            dicTownId_View.Add(cityItem.curCityId, cityItem);
        }

        btn_bg.StateColor(false);
        btn_slider_bg.StateColor(false);
        //add AddListener
        btn_bg.SetPressDownDeleate(BtnClickDown);
        btn_bg.SetPressUpDeleate(BtnClickUp);
        // Press and release on the frame start and stop the drag in Update, while a plain click on
        // it still closes the panel.
        btn_slider_bg.SetPressDownDeleate(DragBtnPressDown);
        btn_slider_bg.SetPressUpDeleate(DragBtnPressUp);
        btn_slider_bg.SetClickDelegate(Close);

        lbl_bigNation_awake.Text = Language.GetTextByLanguageId(1068);
        lbl_slider_tip.Text = Language.GetTextByLanguageId(1069);
    }

    public override void InitFontSettingKorea()
    {
        lbl_world_level.FontSize = 18;
        lbl_title_name.FontSize = 28;
        lbl_alliance_state.FontSize = 38;
        lbl_txt_tip.FontSize = 20;
        lbl_number_state.FontSize = 28;
        lbl_bigNation_awake.FontSize = 28;
        lbl_bigNation_Reward2.FontSize = 23;
        lbl_bigNation_Reward1.FontSize = 23;
        lbl_slider_tip.FontSize = 18;
    }

    protected override void FirstOpen()
    {
        //玩家答题之前的奖励
        if (RoleData.Ins.GetCurRole() != null)
        {
            // Reward rows are chosen by the player's rank. With no role loaded this is only
            // logged, and the reward slots keep what they showed before.
            RefreshAwakeReward(RoleData.Ins.GetCurRole().officialPosition);
        }
        else
        {
            LogUtil.Log_chq("找不到玩家信息");
        }
        //设置地图偏移量
        btn_bg.Position = bg_pos - new Vector2(-Screen.width / 2, -Screen.height / 2);
        offsetMapVec = btn_bg.Position;
        // The frame's centre is kept half a frame inside the map sprite. With offset (260,130), a
        // 40x30 frame and a 300x200 sprite, min is (280,145) and max is (540,315).
        minVecCritical = offsetMapVec + btn_slider_bg.Size / 2;
        maxVecCritical = btn_bg.tf.GetComponent<UISprite>().localSize + offsetMapVec - btn_slider_bg.Size / 2;
        //移动anchor，使得窗口位置变化能与图标正确同步
        go_anchor.Position = new Vector2(-Screen.width / 2, -Screen.height / 2);
    }

    public override void Open()
    {
        base.Open();
        // Every marker is refreshed by the id in its object's name. RefreshUI then places the
        // frame using the bounds set in FirstOpen.
        for (int i = 0; i < TOWN_NUM; i++)
        {
            UpdateTownInfo(ModuleUtil.GetTownIdByName(goList[i].tf.name));
        }
        RefreshUI();
        ShowCurConquerOutLine();
    }

    protected override void UnloadBigRes() { }

    public override void Update(float deltaTime)
    {
        if (isInit == false)
        {
            return;
        }
        //与declear窗口没有联系，但是不想打开后每帧都会执行相同的代码一次，只能加了判断
        if(IsOpen == false)
        {
            return;
        }

        // While the frame is held it moves by the cursor's motion since the last frame. With the
        // frame at (300,200) and the cursor going from (100,100) to (110,95), vec is (-10,5) and
        // the frame goes to (310,195) before clamping.
        if(isPressed)
        {
            Vector2 vec = mousePosition - (Vector2)Input.mousePosition;
            Vector2 relVec = btn_slider_bg.Position - vec;
            relVec = ControlViewCenter(relVec);
            btn_slider_bg.Position = relVec;
            // The clamped centre, taken relative to the minimap corner and scaled by
            // minificationVec (5 and 6), becomes the world map position. A centre 40,50 from the
            // corner gives (200,300), which WorldData.Ins.ControlViewCenter adjusts before
            // WorldMapMediator moves there.
            Vector2 pos = new Vector2(relVec.x, relVec.y) - offsetMapVec;
            Vector2 finalPos = WorldData.Ins.ControlViewCenter(new Vector2(pos.x * minificationVec.x, pos.y * minificationVec.y));
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(finalPos);
            // Saving the cursor every frame makes each delta span one frame, not the whole way
            // from the press point.
            mousePosition = Input.mousePosition;
        }

    }

    //不是采用button的click而是鼠标press事件
    void BtnClickDown(CButton source)
    {
        // Pressing the map snaps the frame's centre to the cursor, held between min and max.
        btn_slider_bg.Position = ControlViewCenter(Input.mousePosition);
    }
    void BtnClickUp(CButton source)
    {
        // On release the raw cursor, not the clamped frame, is converted the same way as in
        // Update. The world map moves there and the panel closes.
        Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - offsetMapVec;
        Vector2 finalPos = WorldData.Ins.ControlViewCenter(new Vector2(pos.x * minificationVec.x, pos.y * minificationVec.y));
        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(finalPos);
        Close();
    }

    void DragBtnPressDown(CButton source)
    {
        isPressed = true;
        // The cursor at press time is the base for Update's first delta.
        mousePosition = Input.mousePosition;
    }
    void DragBtnPressUp(CButton source)
    {
        isPressed = false;
    }

    private void BtnClickWorldLevel(CButton source)
    {
        // The world level panel opens on every branch except EBranch.gat; there the button does
        // nothing.
        if(Game.Ins.eBranch != EBranch.gat)
        {
            MediatorManager.Ins.GetBaseMediator<WorldLevelMediator>().Open();
        }
    }

    #region Update城池信息

    void UpdateTownInfo(int townId)
    {
        ComponentCityRemarkView curCityRemarkTown = null;
        CSprite tempTownArean = null;
        // A town is redrawn only when both its marker and its area sprite were found; otherwise it
        // is skipped without a log.
        if (dicTownId_View.TryGetValue(townId,out curCityRemarkTown) && dicTownArean_View.TryGetValue(townId,out tempTownArean))
        {
            RefreshTownUI(curCityRemarkTown, tempTownArean);
        }
    }

    public void RefreshTownUI(ComponentCityRemarkView cityItem, CSprite townArean)
    {
        TownVo curTownVo = WorldData.Ins.GetTown(cityItem.curCityId);
        // Towns with no data in WorldData keep whatever was drawn last.
        if (curTownVo == null)
            return;

        // The area colour follows the owning camp, and a camp outside 1 to 3 keeps the previous
        // colour.
        if(curTownVo.messageVo.camp == (int)CampType.BlueFlag)
        {
            townArean.SetSpriteColor(Const.blueAreanColor);
        }
        else if(curTownVo.messageVo.camp == (int)CampType.OrangeFlag)
        {
            townArean.SetSpriteColor(Const.redAreanColor);
        }
        else if(curTownVo.messageVo.camp == (int)CampType.GreenFlag)
        {
            townArean.SetSpriteColor(Const.greenAreanColor);
        }

        // Base icon: the camp number is appended to a prefix picked by towntap, so camp 2 with
        // towntap 1 gives icon_lm_0002_02.
        if (curTownVo.messageVo.towntap == 1)
        {
            cityItem.sp_item_icon.SetSpriteName("icon_lm_0002_0" + curTownVo.messageVo.camp);
        }
        else
        {
            cityItem.sp_item_icon.SetSpriteName("icon_lm_0001_0" + curTownVo.messageVo.camp);
        }

        int curRoleCamp = RoleData.Ins.GetCurRole().camp;
        //以前陷落的当前阵营城池修改状态
        RealState _curCityState = WorldData.Ins.getCityRealState(curRoleCamp, curTownVo.messageVo);
        // The state as seen from the player's camp is stored on the marker and can replace the
        // base icon below.
        cityItem.curCityState = _curCityState;
        if (RealState.nationAttackState == _curCityState)
        {
            // The effect is created only once and kept on the marker, so repeated refreshes in
            // this state do not stack effects.
            if (null == cityItem.obj_attack_effect)
            {
                cityItem.obj_attack_effect = Singleton<EffectManager>.Ins.AddUiEffect("gongjichengchileida", cityItem.sp_item_icon.tf, cityItem.sp_item_icon.GetWidget(), false);
            }
            cityItem.sp_item_icon.SetSpriteName("icon_lm_0003_0" + curTownVo.messageVo.camp);

        }
        else
        {
            if (null != cityItem.obj_attack_effect)
            {
                MonoBehaviour.Destroy(cityItem.obj_attack_effect);
            }
            // world and defineState keep the base icon. Both rebel states use one fixed icon with
            // no camp suffix.
            if(RealState.world == _curCityState || RealState.defineState == _curCityState)
            {
                
            }
            else if (RealState.attackState == _curCityState)
            {
                cityItem.sp_item_icon.SetSpriteName("icon_lm_0003_0" + curTownVo.messageVo.camp);
            }
            else if (RealState.nationDefineState == _curCityState)
            {
                cityItem.sp_item_icon.SetSpriteName("icon_lm_0004_0" + curTownVo.messageVo.camp);
            }
            else if (RealState.rebelState == _curCityState)
            {
                cityItem.sp_item_icon.SetSpriteName("icon_lm_0001_04");
            }
            else if (RealState.rebelOtherState == _curCityState)
            {
                cityItem.sp_item_icon.SetSpriteName("icon_lm_0001_04");
            }
        }
    }

    #endregion

    #region 刷新个别ui
    public void RefreshUI()
    {
        //刷线框位置
        Vector2 vec = new Vector2(-WorldData.Ins.curMapPos.x / this.minificationVec.x, -WorldData.Ins.curMapPos.y / this.minificationVec.y) + this.minVecCritical;
        btn_slider_bg.Position = vec;
        AllianceVo curAlliance_Vo = AllianceData.Ins.curAlliance_Vo;

        string str = ConfigManager.Ins.Get<CurConfigConfigVo>(2710).parameter;
        // Config text holds literal backslash-n pairs, which are turned into line breaks here.
        // Phase 0 then swaps in row 2709's text.
        lbl_txt_tip.Text = str.Replace("\\n", "\n");

        // Phase 0 shows the count from GetMyTampTown against row 2700's number, for example 12
        // against 30 as 12/30. Phases 1 to 3 are drawn alike and need exactly two allied camps;
        // otherwise the phase labels keep their last values.
        if (curAlliance_Vo.state == 0)
        {
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2700);
            if(vo != null)
            {
                int _num = GameUtil.IntParse(vo.parameter);
                lbl_number_state.Text = WorldData.Ins.GetMyTampTown().Count + "/" + _num;
                lbl_bigNation_awake.SetActive(true);
                sp_state_icon.SetSpriteName("icon_lm_0005_01");
                sp_state_icon.Size = new Vector2(50f, 50f);
                lbl_alliance_state.Text = Language.GetTextByLanguageId(223);

                str = ConfigManager.Ins.Get<CurConfigConfigVo>(2709).parameter;
                lbl_txt_tip.Text = str.Replace("\\n", "\n");
            }

        }
        else if(curAlliance_Vo.state == 1)
        {
            lbl_bigNation_awake.SetActive(false);
            // state icon lbl
            if (curAlliance_Vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(curAlliance_Vo.allianceCamps[0], curAlliance_Vo.allianceCamps[1]);
            }
        }
        else if(curAlliance_Vo.state == 2)
        {
            lbl_bigNation_awake.SetActive(false);
            // state icon lbl
            if (curAlliance_Vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(curAlliance_Vo.allianceCamps[0], curAlliance_Vo.allianceCamps[1]);
            }
        }
        else if(curAlliance_Vo.state == 3)
        {
            lbl_bigNation_awake.SetActive(false);
            // state icon lbl
            if (curAlliance_Vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(curAlliance_Vo.allianceCamps[0], curAlliance_Vo.allianceCamps[1]);
            }
        }

        //世界等级      
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        // The world level is shown only when a role is loaded.
        if (roleMessageVo != null)
        {
            lbl_world_level.Text = Language.GetTextByLanguageId(1140) + roleMessageVo.worldLevel;
        }
    }

    private void RefreshAllianceState(int camp1, int camp2)
    {
        // The two allied camps are handled alike in either order, so the six branches reduce to
        // three pairs.
        List<int> townIdList1 = WorldData.Ins.GetTownListByCamp((int)CampType.BlueFlag);
        List<int> townIdList2 = WorldData.Ins.GetTownListByCamp((int)CampType.GreenFlag);
        List<int> townIdList3 = WorldData.Ins.GetTownListByCamp((int)CampType.OrangeFlag);
        List<TownVo> _allAllianceTown = WorldData.Ins.GetTownVoList();

        CurConfigConfigVo baseConfig = ConfigManager.Ins.Get<CurConfigConfigVo>(2701);
        if (baseConfig != null)
        {
            int _num = GameUtil.IntParse(baseConfig.parameter);
            // The icon size is set even when no pair matches, for example when both camps are the
            // same.
            sp_state_icon.Size = new Vector2(106, 70);
            // A player in the third camp sees that camp's towns against all towns minus row 2701's
            // number: 20 towns with 81 in all and 30 gives 20/51. Other players see both allies'
            // towns added together against that number: 15 + 10 gives 25/30.
            if (camp1 == 1 && camp2 == 2)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(224);

                sp_state_icon.SetSpriteName("icon_lm_0006_01");
                if (RoleData.Ins.GetCurRole().camp == 3)
                {
                    lbl_number_state.Text = townIdList3.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList1.Count + townIdList2.Count + "/" + _num;
                }
            }
            else if (camp1 == 2 && camp2 == 1)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(224);
                sp_state_icon.SetSpriteName("icon_lm_0006_01");
                if (RoleData.Ins.GetCurRole().camp == 3)
                {
                    lbl_number_state.Text = townIdList3.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList1.Count + townIdList2.Count + "/" + _num;
                }
            }
            else if (camp1 == 1 && camp2 == 3)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(225);

                sp_state_icon.SetSpriteName("icon_lm_0006_02");
                if (RoleData.Ins.GetCurRole().camp == 2)
                {
                    lbl_number_state.Text = townIdList2.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList1.Count + townIdList3.Count + "/" + _num;
                }
            }
            else if (camp1 == 3 && camp2 == 1)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(225);
                sp_state_icon.SetSpriteName("icon_lm_0006_02");
                if (RoleData.Ins.GetCurRole().camp == 2)
                {
                    lbl_number_state.Text = townIdList2.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList1.Count + townIdList3.Count + "/" + _num;
                }
            }
            else if (camp1 == 2 && camp2 == 3)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(226);

                sp_state_icon.SetSpriteName("icon_lm_0006_03");
                if (RoleData.Ins.GetCurRole().camp == 1)
                {
                    lbl_number_state.Text = townIdList1.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList2.Count + townIdList3.Count + "/" + _num;
                }
            }
            else if (camp1 == 3 && camp2 == 2)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(226);
                sp_state_icon.SetSpriteName("icon_lm_0006_03");
                if (RoleData.Ins.GetCurRole().camp == 1)
                {
                    lbl_number_state.Text = townIdList1.Count + "/" + (_allAllianceTown.Count - _num);
                }
                else
                {
                    lbl_number_state.Text = townIdList2.Count + townIdList3.Count + "/" + _num;
                }
            }
        }
    }

    private void RefreshAwakeReward(int officePosition)
    {
        //保证拿配置所在的行
        int keyConfigId = 2705;

        //答题获得的官衔采用单独的获得方式
        if (officePosition == 1)
        {
            keyConfigId = 2705;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else if (officePosition == 2)
        {
            keyConfigId = 2706;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else if (officePosition == 3)
        {
            keyConfigId = 2707;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else
        {
            keyConfigId = 2708;
            RefreshAwakeRewardByID(keyConfigId);
        }
    }

    private void RefreshAwakeRewardByID(int configId)
    {
        CurConfigConfigVo curConfig = null;
        curConfig = ConfigManager.Ins.Get<CurConfigConfigVo>(configId);
        // The parameter holds two rewards as id|text;id|text. For example, 1001|x500;1002|x20
        // gives item 1001 with text x500 and item 1002 with text x20.
        string parameter = curConfig.parameter;
        string[] rewardStr = new string[] { parameter.Split(';')[0], parameter.Split(';')[1] };
        if (rewardStr.Length == 2)
        {
            // Each reward's icon comes from the item table by the id before the bar. If no such
            // item exists, that slot keeps its previous icon and text.
            ItemConfigVo temp = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse((rewardStr[0].Split('|'))[0]));
            if (temp != null)
            {
                sp_bigNation_icon1.SetSpriteName(temp.icon);
                lbl_bigNation_Reward1.Text = (rewardStr[0].Split('|'))[1];
            }


            temp = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse((rewardStr[1].Split('|'))[0]));
            if (temp != null)
            {
                sp_bigNation_icon2.SetSpriteName(temp.icon);
                lbl_bigNation_Reward2.Text = (rewardStr[1].Split('|'))[1];
            }
        }
        else
        {
            LogUtil.Log_chq("大国崛起的奖励物品超过两个,curcofig表id:" + configId);
        }
    }

    #endregion

    #region 视区框算法
    //把伪视区中心框中心点位置控制在地图边界的算法，注意控制的矩形框的中心点，不是当前矩形框的右下角顶点
    public Vector2 ControlViewCenter(Vector2 pos)
    {
        // Each axis is held between minVecCritical and maxVecCritical: the eight branches cover
        // the corner and edge regions outside that box, and a point inside comes back unchanged.
        // With min (280,145) and max (540,315), (600,100) becomes (540,145) while (400,200) stays.
        Vector2 finalPos = new Vector2();
        float tempX = 0;
        float tempY = 0;

        if (pos.x <= minVecCritical.x && pos.y <= minVecCritical.y)
        {
            finalPos = minVecCritical;
        }
        else if (pos.x > minVecCritical.x && pos.x <= maxVecCritical.x && pos.y <= minVecCritical.y)
        {
            tempX = pos.x;
            tempY = minVecCritical.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else if (pos.x > maxVecCritical.x && pos.y <= minVecCritical.y)
        {
            tempX = maxVecCritical.x;
            tempY = minVecCritical.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else if (pos.x >= maxVecCritical.x && pos.y > minVecCritical.y && pos.y <= maxVecCritical.y)
        {
            tempX = maxVecCritical.x;
            tempY = pos.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else if (pos.x >= maxVecCritical.x && pos.y > maxVecCritical.y)
        {
            finalPos = maxVecCritical;
        }
        else if (pos.x >= minVecCritical.x && pos.x < maxVecCritical.x && pos.y >= maxVecCritical.y)
        {
            tempX = pos.x;
            tempY = maxVecCritical.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else if (pos.x < minVecCritical.x && pos.y >= maxVecCritical.y)
        {
            tempX = minVecCritical.x;
            tempY = maxVecCritical.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else if (pos.x <= minVecCritical.x && pos.y > minVecCritical.y && pos.y < maxVecCritical.y)
        {
            tempX = minVecCritical.x;
            tempY = pos.y;
            finalPos = new Vector2(tempX, tempY);
        }
        else
        {
            finalPos = pos;
        }

        return finalPos;
    }
    #endregion

    #region 对战系统开启才显示国战轮廓批量标识
    private void ShowCurConquerOutLine()
    {
        // The outline is hidden while the Conquer system is closed. When it is open, the outline
        // takes its sprite and position from the config of the current oblastid, and stays as it
        // was if that config is missing.
        if (!MediatorManager.Ins.IsSystemOpen<ConquerMediator>(false))
        {
            sp_conquer_outline.SetActive(false);
        }
        else
        {
            ConquerConfigVo curConquerConfigVo = ConfigManager.Ins.Get<ConquerConfigVo>(ConquerData.Ins.curConquerMessageVo.oblastid);
            if (curConquerConfigVo != null)
            {
                sp_conquer_outline.SetActive(true);
                sp_conquer_outline.SetSpriteName(curConquerConfigVo.pic_small);
                sp_conquer_outline.Snap();
                sp_conquer_outline.Position = curConquerConfigVo.pic_pos;
            }
        }
    }
    #endregion

    /// <summary>
    /// Camp numbers as used in messageVo.camp and the role's camp. RefreshAllianceState compares
    /// against the same raw values 1, 2 and 3.
    /// </summary>
    enum CampType
    {
        BlueFlag = 1,
        GreenFlag = 2,
        OrangeFlag = 3,
    }
}
