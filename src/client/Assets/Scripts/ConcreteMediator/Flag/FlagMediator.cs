/*
 * Drives the war-flag window. It binds the prefab's widgets, builds one ComponentFlagView per flag
 * from FlagData, and shows the selected flag on a render texture owned by DisplayManager.
 * FirstOpen subscribes to change delegates on FlagData, ItemData and RoleData before it builds the
 * UI, so later data changes refresh list items, red points, consume counts and the current-flag
 * marker. Selection state lives in FlagData: curSelectFlagVo is the selected flag, and curStateId
 * holds a flag id times 100 plus a state step. The arrow buttons change curStateId, and config
 * rows are read at curStateId * 100. Details, strengthening costs and progress are delegated to a
 * ComponentSelectedFlagDetailsView created in FirstOpen.
 */
using System.Collections.Generic;
using Config;
using System;
using UnityEngine;

/// <summary>
/// 战旗界面
/// </summary>
public class FlagMediator : BaseMediator
{
    CButton btn_close;
    CGameObject go_state_flag;
    CScrollPanel spl_flags;

    /// <summary>
    /// Shows DisplayManager's render texture. UpdateRenderTexture reassigns it whenever that
    /// texture changes.
    /// </summary>
    CTexture tx_flag_image;
    CButton btn_left;
    CButton btn_right;

    CLabel lbl_flag_tip1;
    CLabel lbl_flag_tip2;
    CLabel lbl_curFlag_name;

    /// <summary>
    /// Effect anchors for the state-type flag. RefreshEffectShow shows at most one of the two and
    /// moves it according to curStateId.
    /// </summary>
    CGameObject go_effect_pos1;
    CGameObject go_effect_pos2;

    /// <summary>
    /// One effect anchor for each special flag type. RefreshEffectShow shows only the anchor for
    /// the selected type.
    /// </summary>
    CGameObject go_effect_xw_pos;
    CGameObject go_effect_bh_pos;
    CGameObject go_effect_ql_pos;
    CGameObject go_effect_zq_pos;

    /// <summary>
    /// Marker shown in place of btn_applyFlag when the selected flag and state match the flag the
    /// role has equipped.
    /// </summary>
    CGameObject go_curFlag;
    CGameObject go_effect_withTime;
    CButton btn_applyFlag;
    CLabel label_title;

    private CGameObject selectFlagInfoPanel;

    private ComponentSelectedFlagDetailsView selectFlagDetailsView;

    /// <summary>
    /// Flag id to its list item. InitUI fills it, and it is used to refresh, rename and hand items
    /// to the details view.
    /// </summary>
    Dictionary<int,ComponentFlagView> dicFlagItems = new Dictionary<int, ComponentFlagView>();

    /// <summary>
    /// Item id to its consume-item view. The details view fills it by ref in
    /// UpdateStrengthConsumItemsUI, and this class reads it for cost counts and count refreshes.
    /// </summary>
    Dictionary<int, ComponentItemView> dicConsumeItems = new Dictionary<int, ComponentItemView>();
    
    public FlagMediator() : base()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/flag/panel_flag");
    }

    protected override void GetCom()
    {
        // Widgets are found by type-prefixed names in the prefab, so a renamed prefab node leaves
        // the matching field null.
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        go_state_flag = panel.GetCom("(GameObject)go_state_flag");
        spl_flags = panel.GetCom("(ScrollPanel)spl_flags") as CScrollPanel;
        
        tx_flag_image = panel.GetCom("(Texture)tx_flag_image") as CTexture;
        // The texture is pointed at the current render texture straight away, so the flag stage
        // shows before any change event arrives.
        tx_flag_image.uiTexture.mainTexture = DisplayManager.Ins.renderTexture;
        btn_left = panel.GetCom("(Button)btn_left") as CButton;
        btn_right = panel.GetCom("(Button)btn_right") as CButton;
        
        lbl_flag_tip1 = panel.GetCom("(Label)lbl_flag_tip1") as CLabel;
        lbl_flag_tip2 = panel.GetCom("(Label)lbl_flag_tip2") as CLabel;
        lbl_curFlag_name = panel.GetCom("(Label)lbl_curFlag_name") as CLabel;
        go_effect_pos1 = panel.GetCom("(GameObject)go_effect_pos1");
        go_effect_pos2 = panel.GetCom("(GameObject)go_effect_pos2");

        go_effect_xw_pos = panel.GetCom("(GameObject)go_effect_xw_pos");
        go_effect_bh_pos = panel.GetCom("(GameObject)go_effect_bh_pos");
        go_effect_ql_pos = panel.GetCom("(GameObject)go_effect_ql_pos");
        go_effect_zq_pos = panel.GetCom("(GameObject)go_effect_zq_pos");
        
        btn_applyFlag = panel.GetCom("(Button)btn_applyFlag") as CButton;
        go_curFlag = panel.GetCom("(GameObject)go_curFlag");
        go_effect_withTime = panel.GetCom("(GameObject)go_effect_withTime");

        label_title = panel.GetCom("(Label)Label_title") as CLabel;

        selectFlagInfoPanel = panel.GetCom("(GameObject)selectFlagInfoPanel");
    }

    protected override void Init()
    {
        // GetCom has to run first, because every later line here uses the widgets it binds.
        GetCom();
        SetFix(65);
        
        label_title.Text = Language.GetTextByLanguageId(1513);
        btn_close.SetClickDelegate(Close);
        btn_left.SetClickDelegate(BtnClickLeftOrRight);
        btn_right.SetClickDelegate(BtnClickLeftOrRight);
        btn_applyFlag.SetClickDelegate(BtnClickApply);
        
        // Keeps the texture widget in step whenever DisplayManager swaps its render texture.
        DisplayManager.Ins.renderTextureChangeDelegate += UpdateRenderTexture;
        
        //当前物品特效
        EffectManager.Ins.PlayUiEffect("ui_dijijunqi", go_effect_pos1.tf, btn_close.GetWidget());
        // All six effects are created once here under their anchors, each with btn_close's widget
        // as the third argument. After this, RefreshEffectShow only toggles which anchor is
        // visible.
        EffectManager.Ins.PlayUiEffect("ui_gaojijunqi", go_effect_pos2.tf, btn_close.GetWidget());
        
        EffectManager.Ins.PlayUiEffect("ui_xuanwuqi", go_effect_xw_pos.tf, btn_close.GetWidget());
        EffectManager.Ins.PlayUiEffect("ui_baihuqi", go_effect_bh_pos.tf, btn_close.GetWidget());
        EffectManager.Ins.PlayUiEffect("ui_qinglongqi", go_effect_ql_pos.tf, btn_close.GetWidget());
        EffectManager.Ins.PlayUiEffect("ui_zhuqueqi", go_effect_zq_pos.tf, btn_close.GetWidget());
    }

    protected override void FirstOpen()
    {
        // Handlers are added before InitData runs. CreateSelectFlagView must come before InitUI,
        // because InitUI's consume-item and arrow updates go through selectFlagDetailsView.
        FlagData.Ins.updateFlagDelegate += UpdateFlag;
        FlagData.Ins.UpdateTabRedPointDelegate += UpdateTabRedPointShow;
        ItemData.Ins.updateItemDelegate += UpdateConsumeItemShow;
        RoleData.Ins.updateRoleResourceDelegate += UpdateConsumeItemShow;
        FlagData.Ins.UpdatEChangeArmyFlagDelegate += RefreshChangeCurFlagShow;
        FlagData.Ins.InitData();
        CreateSelectFlagView();
        
        InitUI();
        RefreshChangeCurFlagShow();
    }

    public override void Update(float deltaTime)
    {
        // Nothing runs until Init has finished and the window is open.
        if (!isInit)
        {
            return;
        }
        if (!IsOpen)
        {
            return;
        }
        
        // Each frame requests the CreatePlayer display from DisplayManager and advances the
        // details view's progress with the fixed value 3.
        DisplayManager.Ins.Show2(EDisplayPanelType.CreatePlayer);
        
        if (selectFlagDetailsView != null)
        {
            selectFlagDetailsView.UpdateProgressValue(3);
        }
    }

    public override void Open()
    {
        base.Open();
        // Every open re-renders the previously selected flag. With no selection, whatever was
        // shown before stays as it is.
        if (FlagData.Ins.curSelectFlagVo != null)
        {
            ShowSelectFlagUI(FlagData.Ins.curSelectFlagVo.flagId);    
        }
    }

    public override void InitFontSettingKorea()
    {
        // Korean text lets lbl_flag_tip2 grow in height at a fixed width, instead of overflowing
        // in another way.
        UILabel lb = lbl_flag_tip2.Go.GetComponent<UILabel>();
        lb.overflowMethod = UILabel.Overflow.ResizeHeight;
        lb.width = 530;//修改宽度和大小
        lb.MakePixelPerfect();//最后适配
    }

    /// <summary>
    /// 创建战旗等级详情的界面
    /// </summary>
    private void CreateSelectFlagView()
    {
        // Clears the host first, so repeated calls still leave exactly one details view.
        selectFlagInfoPanel.ClearItem();
        
        ComponentSelectedFlagDetailsView flagDetailsView = selectFlagInfoPanel.AddItem<ComponentSelectedFlagDetailsView>();
        // Both strength buttons share one handler. BtnClickStrength tells them apart by comparing
        // the sender with btn_strength.
        flagDetailsView.btn_strength.SetClickDelegate(BtnClickStrength);
        flagDetailsView.btn_addUpLevel.SetClickDelegate(BtnClickStrength);
        flagDetailsView.btn_get.SetClickDelegate(BtnClickGet);
        // Puts the scroll list's UIPanel one depth above this window's panel, so its items draw on
        // top.
        flagDetailsView.spl_strength_items.Go.GetComponent<UIPanel>().depth = panel.go.GetComponent<UIPanel>().depth + 1;
        selectFlagDetailsView = flagDetailsView;
    }

    /// <summary>
    /// 点击战旗状态左右切换按钮
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickLeftOrRight(CButton resource)
    {
        // Steps the state part of curStateId by one: for example, 70104 becomes 70103 on left or
        // 70105 on right. ControlRightLeftStateBtnShow, called below, then decides from the new
        // value which arrows stay visible.
        if (resource == btn_left)
        {
            FlagData.Ins.curStateId --;
        }
        else if (resource == btn_right)
        {
            FlagData.Ins.curStateId ++;
        }
        // The config row id is curStateId * 100, so 70104 gives 7010400. With no such row, the
        // stage and texture tint stay unchanged, but the arrows, texts and current-flag marker
        // still refresh.
        FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(FlagData.Ins.curStateId * 100);
        if (flagConfigVo != null)
        {
            DisplayManager.Ins.CreateFlag(flagConfigVo.GetFlagResName("_self"),flagConfigVo.eff);//切换当前显示的战旗舞台
            SetUITextureState();//设置当前选择显示的状态
        }
        ControlRightLeftStateBtnShow();
        RefreshTipShow();
        RefreshChangeCurFlagShow();
    }
    
    /// <summary>
    /// 点击强化按钮，强化战旗
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickStrength(CButton resource)
    {
        FlagVo selectFlagVo = FlagData.Ins.curSelectFlagVo;
        if (selectFlagVo != null)
        {
            // Only btn_strength goes through the consume check. btn_addUpLevel, or a click while
            // the details view is missing, sends the upgrade request directly.
            if (selectFlagDetailsView != null && selectFlagDetailsView.btn_strength == resource)
            {
                int num = 0;
                // Takes the required count for item 1000002 from its consume view. If that item
                // has no view, the count stays 0.
                foreach (var id in dicConsumeItems.Keys)
                {
                    if (id == 1000002)
                    {
                        num = dicConsumeItems[id].consumeNumber;
                        break;
                    }
                }
                // The check gets two callbacks: the first sends the upgrade for the selected
                // flag's config id, and the second closes this window. Any null selection was
                // already filtered out above.
                MediatorManager.Ins.CheckConsumeItemIsEnough(()=>
                {
                    FlagData.Ins.SendUpgradeArmyFlagReq(selectFlagVo.flagConfigId);
                }, 1000002, num,()=>
                {
                    //可以通过抢购的逻辑->关闭他，然后打开战旗活动的界面选择战旗
                    Close(null);
                }, false, string.Empty, string.Empty, CloseSacOpenMediatorType.StrengthArmyFlag, null);
            }
            else
            {
                FlagData.Ins.SendUpgradeArmyFlagReq(selectFlagVo.flagConfigId);    
            }
        }
    }
    
    /// <summary>
    /// 去领取
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickGet(CButton resource)
    {
        // Acts only while an ArmyFlag inside activity exists and a flag is selected. This window
        // closes first, and then the activity window opens at the selected flag id cast to
        // FlagType.
        InsideActVo actDetailsMessageVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
        if (actDetailsMessageVo != null && FlagData.Ins.curSelectFlagVo != null)
        {
            Close(null);
            MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().OpenUIByFlagType((FlagType)FlagData.Ins.curSelectFlagVo.flagId);    
        }
    }

    /// <summary>
    /// 设置当前祭祀等级
    /// </summary>
    /// <param name="resource"></param>
    private void BtnClickApply(CButton resource)
    {
        int flagConfigId = 0;//如果等于0 表示选择的这个战旗祭祀等级没有开启
        // For the state-type flag, the target comes from curStateId: its flag part picks the
        // FlagVo, and curStateId * 100 is the config id. Other flags use the selected flag and its
        // own flagConfigId.
        bool isStateType = FlagData.Ins.curStateId / 100 == (int) FlagType.StateType;
        FlagVo selectFlagVo = isStateType
            ? FlagData.Ins.GetFlagVo(FlagData.Ins.curStateId / 100)
            : FlagData.Ins.curSelectFlagVo;
        // Only an open flag gives a non-zero config id. A known but closed flag shows text 98
        // instead, and a missing flag does nothing.
        if (selectFlagVo != null && selectFlagVo.messageVo != null && selectFlagVo.messageVo.isOpen)
        {
            flagConfigId = isStateType ? FlagData.Ins.curStateId * 100 : selectFlagVo.flagConfigId;
        }

        if (selectFlagVo != null)
        {
            if (flagConfigId != 0)
            {
                FlagData.Ins.SendChangeArmyFlagReq(flagConfigId);    
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(98));
            }
        }

    }
    /// <summary>
    /// 初始化面板
    /// </summary>
    private void InitUI()
    {
        // Both item hosts and the map are cleared together, so the map never points at destroyed
        // views.
        go_state_flag.ClearItem();
        spl_flags.ClearItem();
        dicFlagItems.Clear();

        // The first flag gets its own slot, apart from the scroll list of special flags.
        FlagVo stateFlagVo = FlagData.Ins.GetFirstFlagVo();
        if (stateFlagVo != null)
        {
            ComponentFlagView componentState = go_state_flag.AddItem<ComponentFlagView>();
            componentState.UpdateUI(stateFlagVo.flagId);
            dicFlagItems.Add(stateFlagVo.flagId, componentState);    
        }

        List<FlagVo> flagList = FlagData.Ins.GetSpecialFlagVoList();
        for (int i = 0; i < flagList.Count; i++)
        {
            ComponentFlagView component = spl_flags.AddItem<ComponentFlagView>();
            component.UpdateUI(flagList[i].flagId);
            dicFlagItems.Add(flagList[i].flagId, component);
            // Items are named by their 1-based position in FlagData's list. SetSortItem renames
            // them the same way after each update, before Reposition.
            component.go.name = (i + 1).ToString();
        }
        spl_flags.Reposition(true);
        UpdateStrengthConsumItemsUI();
        ControlRightLeftStateBtnShow();
    }

    /// <summary>
    /// 控制切换状态的箭头按钮是否显示
    /// </summary>
    private void ControlRightLeftStateBtnShow()
    {
        FlagVo selectFlagVo = FlagData.Ins.curSelectFlagVo;
        //只有是战旗方式是祭祀方式 显示切换按钮 更多的状态 ，其它的战旗方式 无状态 
        if (selectFlagVo != null && selectFlagVo.configVo != null && selectFlagVo.configVo.Advanced == 1)
        {
            int maxStateValue = 1;//最大_1最大
            // The last digit of the flag id picks the entry, so flag 702 reads the second one. A
            // digit of 0 or beyond the list keeps the maximum at 1.
            int flagState = selectFlagVo.flagId % 10;//当前战旗类型和框架里面的战旗类型一致1,2,3,4
            CurConfigConfigVo advancedSkillCostConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(8205);

            if (advancedSkillCostConfigVo != null)
            {
                string[] costInfo = advancedSkillCostConfigVo.parameter.Split(';');
                if (flagState <= costInfo.Length && flagState > 0)
                {
                    maxStateValue = GameUtil.IntParse(costInfo[flagState-1]);    
                }
                // Left shows above state 1 and right below the maximum. With a maximum of 8,
                // curStateId 70105 shows both arrows, while 70108 shows only the left one. Without
                // row 8205, the arrows keep the visibility they had before.
                btn_left.SetActive(FlagData.Ins.curStateId % 100 > 1);
                btn_right.SetActive(FlagData.Ins.curStateId % 100 < maxStateValue);    
            }

            if (selectFlagDetailsView != null)
            {
                selectFlagDetailsView.ControlBtnStrengthShow();
            }
            
        }
        else
        {
            // Flags without advanced states never show arrows.
            btn_left.SetActive(false);
            btn_right.SetActive(false);
        }
    }

    /// <summary>
    /// 更新战旗回调
    /// </summary>
    /// <param name="flagId"></param>
    private void UpdateFlag(int flagId)
    {
        if (flagId == 701)
        {
            // An update to flag 701 also refreshes the strengthening costs, even when no list item
            // exists for it.
            UpdateStrengthConsumItemsUI();
        }
        if (dicFlagItems.ContainsKey(flagId))
        {
            // The item is refreshed first. The details view is redrawn only when the updated flag
            // is the selected one, and the item's red point is refreshed last.
            dicFlagItems[flagId].RefreshActiveStateUI(false);
            dicFlagItems[flagId].UpdateUI(flagId);
            var curSelectFlagVo = FlagData.Ins.curSelectFlagVo;
            if (curSelectFlagVo != null && flagId == curSelectFlagVo.flagId)
            {
                ShowSelectFlagUI(flagId);
            }
            UpdateTabRedPointShow(flagId);
        }

        // Runs on every update, whether or not the id has an item.
        SetSortItem();
    }

    /// <summary>
    /// 只更新选择的战旗面板
    /// </summary>
    /// <param name="selectFlagId"></param>
    public void UpdateSelectFlagUI(int selectFlagId)
    {
        if (FlagData.Ins.curSelectFlagVo != null)
        {
            int curFlagId = FlagData.Ins.curSelectFlagVo.flagId;
            // Skips the redraw when the requested flag is already selected, and does nothing when
            // no flag is selected.
            if (curFlagId != selectFlagId)
            {
                ShowSelectFlagUI(selectFlagId);
            }
        }
    }

    /// <summary>
    /// 显示或者隐藏UITexture 材质
    /// </summary>
    public void SetUITextureState()
    {
        // Starts from white on every call, so an earlier grey tint never lingers.
        tx_flag_image.tf.GetComponent<UITexture>().color = Color.white;
        FlagVo selectFlagVo = FlagData.Ins.curSelectFlagVo;
        if (selectFlagVo != null && selectFlagVo.messageVo != null)
        {
            if (FlagData.Ins.curStateId / 100 == (int) FlagType.StateType)
            {
                // For the state-type flag, states beyond the level the flag has reached are
                // greyed. For example, curStateId 70106 against a flagConfigId of 7010400 (70104
                // after dividing by 100) turns grey.
                if (FlagData.Ins.curStateId > selectFlagVo.flagConfigId / 100)
                {
                    tx_flag_image.tf.GetComponent<UITexture>().color = Color.gray;
                }
            }
            else if (!selectFlagVo.messageVo.isOpen)
            {
                // Flags other than the state type turn grey while they are not open.
                tx_flag_image.tf.GetComponent<UITexture>().color = Color.grey;
            }

        }
    }
    /// <summary>
    /// 显示选择战旗对应的信息
    /// </summary>
    /// <param name="selectFlagId"></param>
    public void ShowSelectFlagUI(int selectFlagId)
    {
        if (FlagData.Ins.curSelectFlagVo != null)
        {
            // Keeps the old selected id before UpdateCurData switches the selection, so the
            // details view can update both the old and the new item.
            int curFlagId = FlagData.Ins.curSelectFlagVo.flagId;
            FlagVo selectFlagVo = FlagData.Ins.GetFlagVo(selectFlagId);
            FlagData.Ins.UpdateCurData(selectFlagVo);//更新左右箭头按钮显示跳转的战旗状态
            ControlRightLeftStateBtnShow();
            RefreshChangeCurFlagShow();

            // The stage, details and tips refresh only when both ids have list items and the new
            // flag has config. The selection change, arrows and marker above happen either way.
            if (selectFlagVo != null && selectFlagVo.configVo != null && dicFlagItems.ContainsKey(curFlagId) &&
                dicFlagItems.ContainsKey(selectFlagId))
            {
                GameObject target = DisplayManager.Ins.CreateFlag(selectFlagVo.configVo.GetFlagResName("_self"),selectFlagVo.configVo.eff);
                SetUITextureState();

                if (selectFlagDetailsView != null)
                {
                    selectFlagDetailsView.ShowSelectFlagUI(selectFlagId, curFlagId, selectFlagVo, ref dicFlagItems);
                }

                RefreshTipShow();
            }
        }
    }

    private void RefreshEffectShow(FlagType type, string stateEffectName)
    {
        //展示文字底部特效，先隐藏所有战旗特效
        go_effect_pos1.SetActive(false);
        go_effect_pos2.SetActive(false);
        
        go_effect_xw_pos.SetActive(false);
        go_effect_bh_pos.SetActive(false);
        go_effect_ql_pos.SetActive(false);
        go_effect_zq_pos.SetActive(false);
        if (type == FlagType.StateType )
        {
            if (!string.IsNullOrEmpty(stateEffectName))
            {
                // For the state type, the name "ui_gaojijunqi" uses pos2 and any other non-empty
                // name uses pos1. Only the listed curStateId values move the anchor; other values
                // keep its last position.
                if (stateEffectName == "ui_gaojijunqi")
                {
                    go_effect_pos2.SetActive(true);
                    
                    if (FlagData.Ins.curStateId == 70106)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(-30,-4,0);
                    }
                    else if (FlagData.Ins.curStateId == 70107)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(-30,6,0);
                    }
                    else if (FlagData.Ins.curStateId == 70108)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(-30,14,0);
                    }
                }
                else
                {
                    //第一个状态是需要屏蔽旗帜坐标问题的
                    go_effect_pos1.SetActive(true);
                    if (FlagData.Ins.curStateId == 70103)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(-24,-3,0);
                    }else if (FlagData.Ins.curStateId == 70104)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(-20,12,0);
                    }else if (FlagData.Ins.curStateId == 70105)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(-20,23,0);
                    }
                    
                }
     
            }
        }
        else if (type == FlagType.TortoiseType)
        {
            // Each special flag type shows its own anchor at the same fixed offset.
            go_effect_xw_pos.SetActive(true);
            go_effect_xw_pos.tf.localPosition = new Vector3(4, 25, 0);
        }
        else if (type == FlagType.BirdType)
        {
            go_effect_zq_pos.SetActive(true);
            go_effect_zq_pos.tf.localPosition = new Vector3(4, 25, 0);
        }
        else if (type == FlagType.TigerType)
        {
            go_effect_bh_pos.SetActive(true);
            go_effect_bh_pos.tf.localPosition = new Vector3(4,25,0);
        }
        else if (type == FlagType.DragonType)
        {
            go_effect_ql_pos.SetActive(true);
            go_effect_ql_pos.tf.localPosition = new Vector3(4,25,0);
        }
    }

    /// <summary>
    /// 刷新文字信息
    /// </summary>
    private void RefreshTipShow()
    {
        FlagVo selectFlagVo = FlagData.Ins.curSelectFlagVo;
        if (selectFlagVo != null && selectFlagVo.configVo != null)
        {
            // Texts, the effect and the name colour come from the config row at curStateId * 100,
            // so they follow the arrow state rather than the selected flag's own level. With no
            // row, they stay as they were.
            FlagConfigVo curStateFlagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(FlagData.Ins.curStateId * 100);
            if (curStateFlagConfigVo != null)
            {
                //刷新战旗的特效类型
                RefreshEffectShow((FlagType)selectFlagVo.flagId, curStateFlagConfigVo.eff);
        
                lbl_curFlag_name.Text = curStateFlagConfigVo.name;//设置当前战旗的名称显示
                // The name colour follows the row's quality, cast to ERare.
                lbl_curFlag_name.SetColor(Const.GetRareColor((ERare)curStateFlagConfigVo.quality));
                lbl_flag_tip2.Text = curStateFlagConfigVo.desc2;//战旗额外描述
            }

            if (selectFlagDetailsView != null)
            {
                // The details view is called even when the row is missing, and then receives null.
                // It writes lbl_flag_tip1 through ref.
                selectFlagDetailsView.RefreshTipShow(selectFlagVo,curStateFlagConfigVo, ref lbl_flag_tip1);
            }
        }
    }

    public void UpdateRenderTexture()
    {
        tx_flag_image.uiTexture.mainTexture = DisplayManager.Ins.renderTexture;
    }

    /// <summary>
    /// 通过数据刷新界面的Item
    /// </summary>
    private void SetSortItem()
    {
        // Renames existing items 1, 2, ... by their position in FlagData's current list. Flags
        // with no item are skipped but still use up a number.
        List<FlagVo> flagList = FlagData.Ins.GetSpecialFlagVoList();
        for (int i = 0; i < flagList.Count; i++)
        {
            if (dicFlagItems.ContainsKey(flagList[i].flagId))
            {
                dicFlagItems[flagList[i].flagId].go.name = (i + 1).ToString();
            }
        }
        spl_flags.Reposition(true);
    }

    /// <summary>
    /// 更新tabs红点
    /// </summary>
    /// <param name="flagId"></param>
    private void UpdateTabRedPointShow(int flagId)
    {
        if (dicFlagItems.ContainsKey(flagId))
        {
            // Only flags that have a list item get a red-point refresh.
            dicFlagItems[flagId].UpdateTabRedPointShow(flagId,dicFlagItems[flagId]);
        }
    }

    /// <summary>
    /// 强化战旗消耗筹码
    /// </summary>
    private void UpdateStrengthConsumItemsUI()
    {
        if (selectFlagDetailsView != null)
        {
            selectFlagDetailsView.UpdateStrengthConsumItemsUI(ref dicConsumeItems);    
        }
    }

    /// <summary>
    /// 刷新Item的消耗数量
    /// </summary>
    /// <param name="itemId"></param>
    public void UpdateConsumeItemShow(int itemId)
    {
        // Refreshes the shown count only if the view for itemId still shows that same item.
        foreach (var id in dicConsumeItems.Keys)
        {
            if (id == itemId)
            {
                ShowItemMessageVo showItemMessageVo = dicConsumeItems[id].GetCurItemMessageVo();
                if (showItemMessageVo != null && showItemMessageVo.itemId == itemId)
                {
                    selectFlagDetailsView.RefreshConsumItemNum(dicConsumeItems[id], itemId, dicConsumeItems[id].consumeNumber);
                }
            }
        }
        
        // Re-evaluates the state-type flag's red point every time, whatever item changed.
        UpdateTabRedPointShow((int)FlagType.StateType);
    }
    
    /// <summary>
    /// 刷新是否是选中的战旗刷新
    /// </summary>
    private void RefreshChangeCurFlagShow()
    {
        // Nothing changes when there is no current role or no selected flag.
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            int flagId = roleMessageVo.armyFlagId;
            FlagVo selectFlagVo = FlagData.Ins.curSelectFlagVo;
            if (selectFlagVo != null)
            {
                // The role's armyFlagId divided by 10000 gives its flag id; for example, 7010400
                // gives 701. If it differs from the selection, the apply button shows and the
                // marker hides.
                if (selectFlagVo.flagId != flagId / 10000)
                {
                    go_curFlag.SetActive(false);
                    btn_applyFlag.SetActive(true);
                }
                else
                {
                    //判断祭祀等级
                    if (selectFlagVo.flagId == (int) FlagType.StateType)
                    {
                        // For the state-type flag the states must also match. The selection's
                        // state is curStateId % 100, so 70104 gives 4, and it is compared with
                        // FlagData's state for the role's config id.
                        int roleFlagState = FlagData.Ins.GetStateByFlagConfigId(flagId);//角色身上的战旗等级
                        int curFlagState = FlagData.Ins.curStateId % 100;
                        if (curFlagState != roleFlagState)
                        {
                            go_curFlag.SetActive(false);
                            btn_applyFlag.SetActive(true);
                        }
                        else
                        {
                            go_curFlag.SetActive(true);
                            btn_applyFlag.SetActive(false);
                        }
                    }
                    else
                    {
                        go_curFlag.SetActive(true);
                        btn_applyFlag.SetActive(false);    
                    }
                }
            }
        }
    }

    /// <summary>
    ///显示特效渐入渐出
    /// </summary>
    /// <param name="effectName"></param>
    public void ShowEffect(string effectName)
    {
        // Plays effectName under go_effect_withTime, with btn_close's widget and the extra
        // arguments 2f and true.
        EffectManager.Ins.PlayUiEffect(effectName, go_effect_withTime.tf, btn_close.GetWidget(), 2f, true);
    }
}
