/*
 * A UI panel that shows the player's strategy trees, one tree per troop tab, with commander nodes,
 * a war flag and a detail view for the selected node. Init binds the prefab's widgets and builds
 * two dictionaries of node views, Strategics and Commander, keyed by type numbers parsed from
 * object names. Open checks the common tab; the tab callback then checks that tree's first node,
 * and the node callback records currentSelectStrategicsType and refreshes the detail view.
 * FirstOpen subscribes to StrategicsData and RoleData change delegates and does a full refresh,
 * after which unlock state is re-checked on each change. StrategicsVo pairs a server message with
 * its config row and derives level, progress, unlock state and text from them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Relies on BaseMediator for panel, LoadWinPrefab and SetFix, and overrides its LoadWin, GetCom,
/// Init, FirstOpen, Open and InitFontSettingKorea hooks.
/// </summary>
public class StrategicsMediator : BaseMediator
{
    const string RE_PATH = "panel/slg/strategics/panel_strategics";//预制体路径

    private CButton btn_help;//帮助按钮
    private CButton btn_close;//关闭按钮

    //兵种按钮
    private CCheckbox cb_common; private CCheckbox cb_cavalry; private CCheckbox cb_infantry; private CCheckbox cb_archer; private CCheckbox cb_ram;
    /// <summary>
    /// Its dragOffset is reset to zero on every tab state change, checked or unchecked.
    /// </summary>
    CScrollPanel spl_strategics_tree;//滚动面板

    #region 通用兵法树枝
    private CGameObject go_common;
    private CSprite sp_common_arrow_1_2, sp_common_arrow_2_3, sp_common_arrow_3_4;
    /// <summary>
    /// Each node object's name ends in its strategics type number, which AddStrategics parses and
    /// uses as the key into strategicsView and StrategicsData.
    /// </summary>
    private CGameObject go_strategics_511, go_strategics_512, go_strategics_521, go_strategics_531, go_strategics_532, go_strategics_541, go_strategics_542;
    #endregion

    #region 骑兵树枝
    private CGameObject go_cavalry;
    private CSprite sp_cavalry_arrow_2_3_1, sp_cavalry_arrow_2_3_2, sp_cavalry_arrow_3_4;
    private CGameObject go_strategics_121, go_strategics_122, go_strategics_131, go_strategics_132, go_strategics_141;
    /// <summary>
    /// The suffix of this name becomes the commander's key in the Commander dictionary, not in the
    /// Strategics one.
    /// </summary>
    private CGameObject go_command_123;
    #endregion

    #region 步兵树枝
    private CGameObject go_infantry;
    private CSprite sp_infantry_arrow_2_3_1, sp_infantry_arrow_2_3_2, sp_infantry_arrow_3_4;
    private CGameObject go_strategics_221, go_strategics_222, go_strategics_231, go_strategics_232, go_strategics_241;
    private CGameObject go_command_223;
    #endregion

    #region 弓箭兵树枝
    private CGameObject go_archer;
    private CSprite sp_archer_arrow_2_3_1, sp_archer_arrow_2_3_2, sp_archer_arrow_3_4;
    private CGameObject go_strategics_321, go_strategics_322, go_strategics_331, go_strategics_332, go_strategics_341;
    private CGameObject go_command_323;
    #endregion

    #region 攻城兵树枝

    private CGameObject go_ram;
    private CSprite sp_ram_arrow_2_3;
    private CGameObject go_strategics_421, go_strategics_431;
    private CGameObject go_command_422;
    #endregion

    private CButton btn_flag;//战旗按钮
    private CSprite sp_flag;//战旗图片
    private CLabel lbl_flag_name;//战旗等级名称

    /// <summary>
    /// Container that InitStrategicDetailView empties and fills with exactly one
    /// ComponentStrategicsDetailsView.
    /// </summary>
    private CGameObject StrategicsInfo;//兵法详情

    /// <summary>
    /// Assigned in Init; both places that update it check it for null first.
    /// </summary>
    public ComponentStrategicsDetailsView strategicsDetailsView = null;

    /// <summary>
    /// Given to all five tab checkboxes through SetGroup, so they share one group.
    /// </summary>
    private List<CCheckbox> tabCheckboxGroup = new List<CCheckbox>();//包含各tab的checkbox组
    /// <summary>
    /// Shared by every strategy node checkbox; StrategicsStateChange maps a checked box back to its
    /// node by searching the Strategics views.
    /// </summary>
    private List<CCheckbox> strategicsCheckboxGroup = new List<CCheckbox>();//包含各兵法checkbox组

    /// <summary>
    /// Starts false for every strategy type in AddStrategics and is only ever set to true, by
    /// CheckUnlock the first time that node is seen unlocked, so the unlock effect plays once per
    /// type for the life of the window.
    /// </summary>
    private Dictionary<int, bool> dicStrategicsType_OldUnlock = new Dictionary<int, bool>();//兵法类型与是否解锁字典

    private CLabel label_common;
    private CLabel label_cavalry;
    private CLabel label_infantry;
    private CLabel label_archer;
    private CLabel label_ram;

    private CLabel label_lowed_common;
    private CLabel label_advanced_common;
    private CLabel label_senior_common;
    private CLabel label_topLevel_common;

    private CLabel label_advanced_cavalry;
    private CLabel label_senior_cavalry;
    private CLabel label_topLevel_cavalry;

    private CLabel label_advanced_infantry;
    private CLabel label_senior_infantry;
    private CLabel label_topLevel_infantry;

    private CLabel label_advanced_archer;
    private CLabel label_senior_archer;
    private CLabel label_topLevel_archer;

    private CLabel label_advanced_ram;
    private CLabel label_senior_ram;

    //当前选中兵种类型（选中兵种对应的3级兵种类型）
    int currentSelectStrategicsType = 0;

    /// <summary>
    /// Holds two maps: Strategics to ComponentStrategicsView and Commander to
    /// ComponentStrategicsCommandView, each keyed by the number parsed from the object name; the
    /// casts elsewhere in this class depend on that split.
    /// </summary>
    private Dictionary<StrategicViewType, Dictionary<int, BaseStrategicView>> strategicsView = new Dictionary<StrategicViewType, Dictionary<int, BaseStrategicView>>();

    public StrategicsMediator()
    {

    }

    //加载窗口
    public override void LoadWin()
    {
        LoadWinPrefab(RE_PATH);
    }

    protected override void GetCom()
    {
        // Every lookup uses a "(Type)name" key and an as cast, so a widget of another type yields
        // null rather than throwing here.
        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;

        cb_common = panel.GetCom("(Checkbox)cb_common") as CCheckbox;
        cb_cavalry = panel.GetCom("(Checkbox)cb_cavalry") as CCheckbox;
        cb_infantry = panel.GetCom("(Checkbox)cb_infantry") as CCheckbox;
        cb_archer = panel.GetCom("(Checkbox)cb_archer") as CCheckbox;
        cb_ram = panel.GetCom("(Checkbox)cb_ram") as CCheckbox;

        spl_strategics_tree = panel.GetCom("(ScrollPanel)spl_strategics_tree") as CScrollPanel;

        #region 通用兵法树枝
        go_common = panel.GetCom("(GameObject)go_common");
        sp_common_arrow_1_2 = panel.GetCom("(Sprite)sp_common_arrow_1_2") as CSprite;
        sp_common_arrow_2_3 = panel.GetCom("(Sprite)sp_common_arrow_2_3") as CSprite;
        sp_common_arrow_3_4 = panel.GetCom("(Sprite)sp_common_arrow_3_4") as CSprite;
        go_strategics_511 = panel.GetCom("(GameObject)go_strategics_511");
        go_strategics_512 = panel.GetCom("(GameObject)go_strategics_512");
        go_strategics_521 = panel.GetCom("(GameObject)go_strategics_521");
        go_strategics_531 = panel.GetCom("(GameObject)go_strategics_531");
        go_strategics_532 = panel.GetCom("(GameObject)go_strategics_532");
        go_strategics_541 = panel.GetCom("(GameObject)go_strategics_541");
        go_strategics_542 = panel.GetCom("(GameObject)go_strategics_542");
        #endregion

        #region 骑兵树枝
        go_cavalry = panel.GetCom("(GameObject)go_cavalry");
        sp_cavalry_arrow_2_3_1 = panel.GetCom("(Sprite)sp_cavalry_arrow_2_3_1") as CSprite;
        sp_cavalry_arrow_2_3_2 = panel.GetCom("(Sprite)sp_cavalry_arrow_2_3_2") as CSprite;
        sp_cavalry_arrow_3_4 = panel.GetCom("(Sprite)sp_cavalry_arrow_3_4") as CSprite;
        go_strategics_121 = panel.GetCom("(GameObject)go_strategics_121");
        go_strategics_122 = panel.GetCom("(GameObject)go_strategics_122");
        go_strategics_131 = panel.GetCom("(GameObject)go_strategics_131");
        go_strategics_132 = panel.GetCom("(GameObject)go_strategics_132");
        go_strategics_141 = panel.GetCom("(GameObject)go_strategics_141");
        go_command_123 = panel.GetCom("(GameObject)go_command_123");
        #endregion

        #region 步兵树枝
        go_infantry = panel.GetCom("(GameObject)go_infantry");
        sp_infantry_arrow_2_3_1 = panel.GetCom("(Sprite)sp_infantry_arrow_2_3_1") as CSprite;
        sp_infantry_arrow_2_3_2 = panel.GetCom("(Sprite)sp_infantry_arrow_2_3_2") as CSprite;
        sp_infantry_arrow_3_4 = panel.GetCom("(Sprite)sp_infantry_arrow_3_4") as CSprite;
        go_strategics_221 = panel.GetCom("(GameObject)go_strategics_221");
        go_strategics_222 = panel.GetCom("(GameObject)go_strategics_222");
        go_strategics_231 = panel.GetCom("(GameObject)go_strategics_231");
        go_strategics_232 = panel.GetCom("(GameObject)go_strategics_232");
        go_strategics_241 = panel.GetCom("(GameObject)go_strategics_241");
        go_command_223 = panel.GetCom("(GameObject)go_command_223");
        #endregion

        #region 弓箭兵树枝
        go_archer = panel.GetCom("(GameObject)go_archer");
        sp_archer_arrow_2_3_1 = panel.GetCom("(Sprite)sp_archer_arrow_2_3_1") as CSprite;
        sp_archer_arrow_2_3_2 = panel.GetCom("(Sprite)sp_archer_arrow_2_3_2") as CSprite;
        sp_archer_arrow_3_4 = panel.GetCom("(Sprite)sp_archer_arrow_3_4") as CSprite;
        go_strategics_321 = panel.GetCom("(GameObject)go_strategics_321");
        go_strategics_322 = panel.GetCom("(GameObject)go_strategics_322");
        go_strategics_331 = panel.GetCom("(GameObject)go_strategics_331");
        go_strategics_332 = panel.GetCom("(GameObject)go_strategics_332");
        go_strategics_341 = panel.GetCom("(GameObject)go_strategics_341");
        go_command_323 = panel.GetCom("(GameObject)go_command_323");
        #endregion

        #region 攻城兵树枝
        go_ram = panel.GetCom("(GameObject)go_ram");
        sp_ram_arrow_2_3 = panel.GetCom("(Sprite)sp_ram_arrow_2_3") as CSprite;
        go_strategics_421 = panel.GetCom("(GameObject)go_strategics_421");
        go_strategics_431 = panel.GetCom("(GameObject)go_strategics_431");
        go_command_422 = panel.GetCom("(GameObject)go_command_422");
        #endregion

        btn_flag = panel.GetCom("(Button)btn_flag") as CButton;
        sp_flag = panel.GetCom("(Sprite)sp_flag") as CSprite;
        lbl_flag_name = panel.GetCom("(Label)lbl_flag_name") as CLabel;

        StrategicsInfo = panel.GetCom("(GameObject)StrategicsInfo");

        label_common = panel.GetCom("(Label)label_common") as CLabel;
        label_cavalry = panel.GetCom("(Label)label_cavalry") as CLabel;
        label_infantry = panel.GetCom("(Label)label_infantry") as CLabel;
        label_archer = panel.GetCom("(Label)label_archer") as CLabel;
        label_ram = panel.GetCom("(Label)label_ram") as CLabel;

        label_lowed_common = panel.GetCom("(Label)label_lowed_common") as CLabel;
        label_advanced_common = panel.GetCom("(Label)label_advanced_common") as CLabel;
        label_senior_common = panel.GetCom("(Label)label_senior_common") as CLabel;
        label_topLevel_common = panel.GetCom("(Label)label_topLevel_common") as CLabel;

        label_advanced_cavalry = panel.GetCom("(Label)label_advanced_cavalry") as CLabel;
        label_senior_cavalry = panel.GetCom("(Label)label_senior_cavalry") as CLabel;
        label_topLevel_cavalry = panel.GetCom("(Label)label_topLevel_cavalry") as CLabel;

        label_advanced_infantry = panel.GetCom("(Label)label_advanced_infantry") as CLabel;
        label_senior_infantry = panel.GetCom("(Label)label_senior_infantry") as CLabel;
        label_topLevel_infantry = panel.GetCom("(Label)label_topLevel_infantry") as CLabel;
        label_topLevel_cavalry = panel.GetCom("(Label)label_topLevel_cavalry") as CLabel;

        label_advanced_archer = panel.GetCom("(Label)label_advanced_archer") as CLabel;
        label_senior_archer = panel.GetCom("(Label)label_senior_archer") as CLabel;
        label_topLevel_archer = panel.GetCom("(Label)label_topLevel_archer") as CLabel;

        label_advanced_ram = panel.GetCom("(Label)label_advanced_ram") as CLabel;
        label_senior_ram = panel.GetCom("(Label)label_senior_ram") as CLabel;
    }

    /// <summary>
    /// Order matters: GetCom fills every field the later steps use, and the tree must exist before
    /// any tab checkbox is wired, because checking a tab indexes strategicsView.
    /// </summary>
    protected override void Init()
    {
        //初始化各组件
        GetCom();
        //写死兵法窗口适配模式
        SetFix(57);

        // A fresh pair per Init; each becomes one value of strategicsView once filled.
        Dictionary<int, BaseStrategicView> _dicStrategicView = new Dictionary<int, BaseStrategicView>();
        Dictionary<int, BaseStrategicView> _dicCommanderView = new Dictionary<int, BaseStrategicView>();
        //a window loaded again (after a re-login's DestoryWin): the old window's views and checkboxes go
        strategicsView.Clear();
        // strategicsView.Add and dicStrategicsType_OldUnlock.Add throw on a key that is already
        // present, so these clears must run before InitStrategics and InitCommander.
        dicStrategicsType_OldUnlock.Clear();
        strategicsCheckboxGroup.Clear();
        tabCheckboxGroup.Clear();

        //兵法树
        InitStrategics(ref _dicStrategicView);
        //将领
        InitCommander(ref _dicCommanderView);

        // Created before the tabs are wired, so the first node selection can push its type into
        // the detail view.
        InitStrategicDetailView();

        //文本
        InitDefaultLabel();

        // Every tab uses the same callback; TabStateChange tells them apart by comparing the
        // checkbox reference.
        cb_common.SetGroup(tabCheckboxGroup);
        cb_common.SetStateChange(TabStateChange);

        cb_cavalry.SetGroup(tabCheckboxGroup);
        cb_cavalry.SetStateChange(TabStateChange);
        cb_infantry.SetGroup(tabCheckboxGroup);
        cb_infantry.SetStateChange(TabStateChange);
        cb_archer.SetGroup(tabCheckboxGroup);
        cb_archer.SetStateChange(TabStateChange);
        cb_ram.SetGroup(tabCheckboxGroup);
        cb_ram.SetStateChange(TabStateChange);

        //按钮添加
        btn_help.SetClickDelegate(HelpBtnClick);
        btn_close.SetClickDelegate(Close);
        btn_flag.SetClickDelegate(FlagBtnClick);
         
        //帮助按钮特效
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0);
    }

    protected override void FirstOpen()
    {
        //当前选中类型重置
        currentSelectStrategicsType = 0;
        // UpdateStrategics runs when strategics data changes and OnRoleLevelUpdate when the role
        // level changes.
        StrategicsData.Ins.updateStrategicsDelegate += UpdateStrategics;
        RoleData.Ins.updateRoleLevelDelegate += OnRoleLevelUpdate;
        //战旗更新
        UpdateFlag();
        //刷新兵法界面
        RefreshStrategicInfo(false);
    }

    public override void Open()
    {
        base.Open();
        //当前按钮选中设置为通用
        cb_common.IsChecked = true;
    }

    public override void InitFontSettingKorea()
    {
        // Only the level-heading labels get the smaller size; the five tab labels keep theirs.
        label_lowed_common.FontSize = 18;
        label_advanced_common.FontSize = 18;
        label_senior_common.FontSize = 18;
        label_topLevel_common.FontSize = 18;

        label_advanced_cavalry.FontSize = 18;
        label_senior_cavalry.FontSize = 18;
        label_topLevel_cavalry.FontSize = 18;

        label_advanced_infantry.FontSize = 18;
        label_senior_infantry.FontSize = 18;
        label_topLevel_infantry.FontSize = 18;

        label_advanced_archer.FontSize = 18;
        label_senior_archer.FontSize = 18;
        label_topLevel_archer.FontSize = 18;

        label_advanced_ram.FontSize = 18;
        label_senior_ram.FontSize = 18;
    }

    void InitDefaultLabel()
    {
        // Level headings reuse one set of text ids across the trees: 1553, 1554 and 1555 for each
        // tree, 1552 only for the common tree, and the ram tree has no top-level heading.
        label_common.Text = Language.GetTextByLanguageId(483);
        label_cavalry.Text = Language.GetTextByLanguageId(149);
        label_infantry.Text = Language.GetTextByLanguageId(150);
        label_archer.Text = Language.GetTextByLanguageId(151);
        label_ram.Text = Language.GetTextByLanguageId(1556);

        label_lowed_common.Text = Language.GetTextByLanguageId(1552);
        label_advanced_common.Text = Language.GetTextByLanguageId(1553);
        label_senior_common.Text = Language.GetTextByLanguageId(1554);
        label_topLevel_common.Text = Language.GetTextByLanguageId(1555);

        label_advanced_cavalry.Text = Language.GetTextByLanguageId(1553);
        label_senior_cavalry.Text = Language.GetTextByLanguageId(1554);
        label_topLevel_cavalry.Text = Language.GetTextByLanguageId(1555);

        label_advanced_infantry.Text = Language.GetTextByLanguageId(1553);
        label_senior_infantry.Text = Language.GetTextByLanguageId(1554);
        label_topLevel_infantry.Text = Language.GetTextByLanguageId(1555);

        label_advanced_archer.Text = Language.GetTextByLanguageId(1553);
        label_senior_archer.Text = Language.GetTextByLanguageId(1554);
        label_topLevel_archer.Text = Language.GetTextByLanguageId(1555);

        label_advanced_ram.Text = Language.GetTextByLanguageId(1553);
        label_senior_ram.Text = Language.GetTextByLanguageId(1554);
    }

    //帮助按钮点击事件
    void HelpBtnClick(CButton source)
    {
        // Opens a popup with the strategics help text and text 399 as its title.
        MediatorManager.Ins.OpenPopUpMediatorOne(
            Singleton<HelpManager>.Ins.strategics,
            null,
            string.Empty,
            Language.GetTextByLanguageId(399),
            22
        );
    }

    //Tab状态改变回调
    private void TabStateChange(CCheckbox checkbox, bool state)
    {
        //点击选中tab
        if (state)
        {
            // All five trees are hidden first so that, after the branch below, exactly one is
            // visible; an unknown checkbox leaves all hidden and only logs.
            go_cavalry.SetActive(false);
            go_infantry.SetActive(false);
            go_archer.SetActive(false);
            go_ram.SetActive(false);
            go_common.SetActive(false);
            //骑兵树
            if (checkbox == cb_cavalry)
            {
                go_cavalry.SetActive(true);
                //兵法选中
                ((ComponentStrategicsView)strategicsView[StrategicViewType.Strategics][121]).cb_strategics.IsChecked = true;
                // Only the cavalry tab reports an assistant step.
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Rider);
            }
            //步兵树
            else if (checkbox == cb_infantry)
            {
                go_infantry.SetActive(true);
                //兵法选中
                ((ComponentStrategicsView)strategicsView[StrategicViewType.Strategics][221]).cb_strategics.IsChecked = true;
            }
            //弓箭兵树
            else if (checkbox == cb_archer)
            {
                go_archer.SetActive(true);
                //兵法选中
                ((ComponentStrategicsView)strategicsView[StrategicViewType.Strategics][321]).cb_strategics.IsChecked = true;
            }
            //攻城兵树
            else if (checkbox == cb_ram)
            {
                go_ram.SetActive(true);
                //兵法选中
                ((ComponentStrategicsView)strategicsView[StrategicViewType.Strategics][421]).cb_strategics.IsChecked = true;
            }
            //通用树
            else if (checkbox == cb_common)
            {
                go_common.SetActive(true);
                //兵法选中
                ((ComponentStrategicsView)strategicsView[StrategicViewType.Strategics][511]).cb_strategics.IsChecked = true;
            }
            else
            {
                LogUtil.Log_sl("TabStateChange Error : " + checkbox.Go.name);
            }
        }
        //重置可拖动方向
        spl_strategics_tree.dragOffset = Vector2.zero;
    }

    //兵法CheckBox状态改变
    private void StrategicsStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            // Linear search over the 24 strategy views; only a checked box is acted on, so the
            // uncheck callback of the previously selected node does nothing.
            foreach (BaseStrategicView item in strategicsView[StrategicViewType.Strategics].Values)
            {
                // This local shadows the strategicsView field; inside the loop the dictionary is
                // only reachable as this.strategicsView.
                ComponentStrategicsView strategicsView = (ComponentStrategicsView)item;
                if (checkbox == strategicsView.cb_strategics)
                {
                    // The type comes from the view's strategicsVo, which RefreshStrategicInfo
                    // assigns.
                    currentSelectStrategicsType = strategicsView.strategicsVo.type;
                    //更新详情
                    if (this.strategicsDetailsView != null)
                    {
                        strategicsDetailsView.currentSelectStrategicsType = currentSelectStrategicsType;
                        this.strategicsDetailsView.UpdateData();
                    }
                    break;
                }
            }
        }
    }

    //指挥按钮回调事件
    private void CommandBtnClick(CButton source)
    {
        // The typed foreach variable casts each value, which holds because the Commander
        // dictionary only receives ComponentStrategicsCommandView items.
        foreach (ComponentStrategicsCommandView item in strategicsView[StrategicViewType.Commander].Values)
        {
            //找到指挥按钮对应的信息
            if (item.btn_command == source)
            {
                // With no vo the click is swallowed, but the loop still stops at the matching
                // button.
                if (item.strategicsVo != null)
                {
                    MediatorManager.Ins.OpenPopUpMediatorOne(
                        item.strategicsVo.configVo.name,
                        null,
                        Language.GetTextByLanguageId(1),
                        Language.GetTextByLanguageId(400),
                        22
                    );
                }
                break;
            }
        }
    }

    //兵法升级按钮事件
    private void LevelUpBtnClick(CButton source)
    {
        //发送升级请求
        StrategicsData.Ins.SendUpgradeStrategics(currentSelectStrategicsType);
    }

    //战旗按钮回调事件
    private void FlagBtnClick(CButton source)
    {
        //文本：等级为0-3时的提示
        int textId = 401;
        // With no current role the level defaults to 0. Levels 0 to 3 map to texts 401 to 404; for
        // example, level 2 shows text 403, and any other level only logs.
        int level = 0;
        if (RoleData.Ins.GetCurRole() != null)
        {
            level = RoleData.Ins.GetCurRole().strategicsFlagLevel;
        }
        if (level >= 0 && level <= 3)
        {
            MediatorManager.Ins.OpenPopUpMediatorOne(Language.GetTextByLanguageId(textId + level));
        }
        else
        {
            LogUtil.LogError_sys("flagLevel Error : level = " + level);
        }
    }

    //初始化详情
    private void InitStrategicDetailView()
    {
        // Clearing first keeps a re-run of Init from stacking a second detail view in the
        // container.
        StrategicsInfo.ClearItem();
        ComponentStrategicsDetailsView view = StrategicsInfo.AddItem<ComponentStrategicsDetailsView>();
        view.btn_lvlup.SetClickSound("ui_bingshu");
        view.btn_lvlup.SetClickDelegate(LevelUpBtnClick);
        strategicsDetailsView = view;
    }

    //初始化将领
    private void InitCommander(ref Dictionary<int, BaseStrategicView> dicStrategicView)
    {
        // Commander keys 123, 223, 323 and 422 go into their own dictionary, and
        // RefreshStrategicInfo still looks each of them up through StrategicsData.GetStrategics.
        AddStrategics(go_command_123, ref dicStrategicView);
        AddStrategics(go_command_223, ref dicStrategicView);
        AddStrategics(go_command_323, ref dicStrategicView);
        AddStrategics(go_command_422, ref dicStrategicView);

        strategicsView.Add(StrategicViewType.Commander, dicStrategicView);
    }

    //初始化兵法
    private void InitStrategics(ref Dictionary<int, BaseStrategicView> dicStrategicView)
    {
        // Whatever else changes here, the Strategics dictionary must keep 121, 221, 321, 421 and
        // 511, because TabStateChange indexes them directly.
        AddStrategics(go_strategics_121, ref dicStrategicView);
        AddStrategics(go_strategics_122, ref dicStrategicView);
        AddStrategics(go_strategics_131, ref dicStrategicView);
        AddStrategics(go_strategics_132, ref dicStrategicView);
        AddStrategics(go_strategics_141, ref dicStrategicView);

        AddStrategics(go_strategics_221, ref dicStrategicView);
        AddStrategics(go_strategics_222, ref dicStrategicView);
        AddStrategics(go_strategics_231, ref dicStrategicView);
        AddStrategics(go_strategics_232, ref dicStrategicView);
        AddStrategics(go_strategics_241, ref dicStrategicView);

        AddStrategics(go_strategics_321, ref dicStrategicView);
        AddStrategics(go_strategics_322, ref dicStrategicView);
        AddStrategics(go_strategics_331, ref dicStrategicView);
        AddStrategics(go_strategics_332, ref dicStrategicView);
        AddStrategics(go_strategics_341, ref dicStrategicView);

        AddStrategics(go_strategics_421, ref dicStrategicView);
        AddStrategics(go_strategics_431, ref dicStrategicView);

        AddStrategics(go_strategics_511, ref dicStrategicView);
        AddStrategics(go_strategics_512, ref dicStrategicView);
        AddStrategics(go_strategics_521, ref dicStrategicView);
        AddStrategics(go_strategics_531, ref dicStrategicView);
        AddStrategics(go_strategics_532, ref dicStrategicView);
        AddStrategics(go_strategics_541, ref dicStrategicView);
        AddStrategics(go_strategics_542, ref dicStrategicView);

        strategicsView.Add(StrategicViewType.Strategics, dicStrategicView);
    }

    //添加兵法
    void AddStrategics(CGameObject go, ref Dictionary<int, BaseStrategicView> dicStrategicView)
    {
        //go的名字格式为 go_xx_000
        string[] str = go.Go.name.Split('_');
        // For example, "go_strategics_121" splits into ["go","strategics","121"] and adds type 121
        // as a strategy node, while "go_command_422" adds 422 as a commander. A name with any
        // other part count or middle part only logs, and that object gets no view.
        if (str.Length == 3)
        {
            if (str[1] == "strategics")
            {
                //兵法type
                int strategicsType = GameUtil.IntParse(str[2]);
                //初始化兵法
                ComponentStrategicsView view = go.AddItem<ComponentStrategicsView>();
                // A repeated suffix makes Add throw, so two objects ending in the same number stop
                // Init at this point.
                dicStrategicView.Add(strategicsType, view);
                // Only strategy types are tracked here, because CheckUnlock reads this map only
                // for strategy views.
                dicStrategicsType_OldUnlock.Add(strategicsType, false);
                //将兵法checkbox加入兵法checkbox组
                view.cb_strategics.SetGroup(strategicsCheckboxGroup);
                view.cb_strategics.SetStateChange(StrategicsStateChange);
            }
            else if (str[1] == "command")
            {
                //将领type
                int commandType = GameUtil.IntParse(str[2]);
                //初始化兵法
                ComponentStrategicsCommandView view = go.AddItem<ComponentStrategicsCommandView>();
                dicStrategicView.Add(commandType, view);
                // Commanders have no checkbox and so never change the current selection; their
                // button only opens the info popup.
                view.btn_command.SetClickDelegate(CommandBtnClick);
            }
            else
            {
                LogUtil.Log_sl("AddStrategics Error : " + go.Go.name);
            }
        }
        else
        {
            LogUtil.Log_sl("AddStrategics Error : " + go.Go.name);
        }
    }

    //刷新列表
    void RefreshStrategicInfo(bool showEffect = true)
    {
        //遍历strategicsView，strategicsView维护两个字典集，一个主要持有数据、显示，一个主要进行显示操作
        foreach (var itemType in strategicsView)
        {
            //遍历戈两个dic
            foreach (var itemView in itemType.Value)
            {
                //BaseStrategicView类包括兵法和将领的显示
                BaseStrategicView view = itemView.Value;
                //通过兵种type得到StrategicsVo实例
                view.strategicsVo = StrategicsData.Ins.GetStrategics(itemView.Key);
                //整体刷新
                view.strategicsVo.UpdateInfo();
                // UpdateInfo re-reads the config row before the view redraws, so the view sees the
                // current id and level.
                view.UpdateData();
            }
        }
        //解锁检查
        CheckUnlock(showEffect);
    }

    //更新战旗信息
    private void UpdateFlag()
    {
        // Shares FlagBtnClick's rule: level 0 with no role and a valid range of 0 to 3.
        int level = 0;
        if (RoleData.Ins.GetCurRole() != null)
        {
            level = RoleData.Ins.GetCurRole().strategicsFlagLevel;
        }
        //图片：级别0-3时显示的图片
        string spriteName = "icon_bf_0001_0{0}";
        //3个名称文本
        int textId = 405;
        if (level >= 0 && level <= 3)
        {
            // For example, level 2 gives sprite "icon_bf_0001_03" and text 407, because the sprite
            // suffix is level+1 and the text id is 405+level.
            sp_flag.SetSpriteName(string.Format(spriteName, level + 1));
            lbl_flag_name.Text = Language.GetTextByLanguageId(textId + level);
        }
        else
        {
            // An out-of-range level falls back to the level-0 sprite and text, and also logs an
            // error.
            sp_flag.SetSpriteName(string.Format(spriteName, 1));
            lbl_flag_name.Text = Language.GetTextByLanguageId(textId);

            LogUtil.LogError_sys("flagLevel Error : level = " + level);
        }
        sp_flag.Snap();
    }

    //玩家等级更新回调
    private void OnRoleLevelUpdate()
    {
        //刷新解锁状态
        CheckUnlock();
    }

    //解锁检查
    private void CheckUnlock(bool showEffect = true)
    {
        //遍历strategicsView，strategicsView维护两个字典集，一个主要持有数据、显示，一个主要进行显示操作
        foreach (var itemType in strategicsView)
        {
            //遍历戈两个dic
            foreach (var itemView in itemType.Value)
            {
                // Strategy nodes turn white when unlocked and grey when locked, with the effect
                // limited by dicStrategicsType_OldUnlock; commander nodes recompute their colour
                // and unlock object each time and keep no memory.
                if (itemType.Key == StrategicViewType.Strategics)
                {
                    ComponentStrategicsView view = (ComponentStrategicsView)itemView.Value;
                    if (view.strategicsVo.GetUnlock())
                    {
                        view.sp_icon.SetSpriteColor(Color.white);
                        if (!dicStrategicsType_OldUnlock[view.strategicsVo.type])
                        {
                            if (showEffect)
                            {
                                Singleton<EffectManager>.Ins.PlayUiEffect("bingfa_liuguang", view.cb_strategics.tf, view.cb_strategics.GetWidget(), 5, true);
                            }
                            // itemView.Value is the same object as view, so this key is the one
                            // checked just above.
                            dicStrategicsType_OldUnlock[itemView.Value.strategicsVo.type] = true;

                        }
                    }
                    else
                    {
                        view.sp_icon.SetSpriteColor(Color.grey);
                    }
                }
                else if (itemType.Key == StrategicViewType.Commander)
                {
                    ComponentStrategicsCommandView view = (ComponentStrategicsCommandView)itemView.Value;
                    if (view.strategicsVo.GetUnlock())
                    {
                        view.sp_command.SetSpriteColor(Color.white);
                        view.go_unlock_effect.SetActive(true);
                    }
                    else
                    {
                        view.sp_command.SetSpriteColor(Color.grey);
                        view.go_unlock_effect.SetActive(false);
                    }
                }
            }
        }
    }

    //兵法信息更新回调
    private void UpdateStrategics(int strategicsType)
    {
        // Flag and unlock state are refreshed for all nodes because a change to one type can meet
        // another node's prerequisite.
        UpdateFlag();
        //解锁状态刷新
        CheckUnlock();
        // The ContainsKey guard skips types without a strategy node, such as commander types.
        if (strategicsView[StrategicViewType.Strategics].ContainsKey(strategicsType))
        {
            ComponentStrategicsView strategicsView = (ComponentStrategicsView)this.strategicsView[StrategicViewType.Strategics][strategicsType];
            strategicsView.UpdateData();
        }
        //刷新弹窗
        if (strategicsType == currentSelectStrategicsType)
        {
            if (this.strategicsDetailsView != null)
            {
                strategicsDetailsView.currentSelectStrategicsType = currentSelectStrategicsType;
                this.strategicsDetailsView.UpdateData();
            }
        }
    }

    public Vector2 CbCavalry
    {
        get
        {
            // Position of the cavalry tab's transform as returned by AssistantMgr.GetGoPos.
            return AssistantMgr.Ins.GetGoPos(this.cb_cavalry.tf);
        }
    }
}


/// <summary>
/// Pairs a strategy type with its server message (which may be null) and its config row; id is the
/// config row's id, not the type.
/// </summary>
public class StrategicsVo
{
    public int type;
    public int id;
    public StrategicsMessageVo messageVo;
    public StrategicsConfigVo configVo;

    public StrategicsVo(int strategicsType, StrategicsMessageVo strategicsMessageVo)
    {
        this.type = strategicsType;
        this.messageVo = strategicsMessageVo;
        Init();
    }

    private void Init()
    {
        // With no message the first row is assumed to be type*100; for example, type 121 gives id
        // 12100. Otherwise the message's strategicsId is used.
        int id = 0;
        if (this.messageVo == null)
        {
            id = type * 100;
        }
        else
        {
            id = this.messageVo.strategicsId;
        }
        StrategicsConfigVo configVo = ConfigManager.Ins.Get<StrategicsConfigVo>(id);
        if (configVo != null)
        {
            this.id = id;
            this.configVo = configVo;
        }
        else
        {
            // On a missing row, id and configVo keep their previous values, so a first-time
            // failure leaves id 0 and configVo null.
            LogUtil.LogError_sys("StrategicsVo Init StrategicsConfigVo 未找到：id = " + id);
        }
    }

    public void UpdateInfo()
    {
        // Called by RefreshStrategicInfo so a changed strategicsId in the message picks up its new
        // config row.
        Init();
    }

    //当前兵法是否解锁
    public bool GetUnlock()
    {
        //当玩家等级大于兵法解锁等级时
        if (RoleData.Ins.GetCurRole().level < configVo.unlockLevel)
        {
            return false;
        }
        //当前兵法的前置兵法条件满足时
        foreach (int item in configVo.preStrategicsIdList)
        {
            // Each prerequisite is a config id whose type is id/100; for example, 12103 refers to
            // type 121 and is met once that type's current id is 12103 or higher. An empty list
            // passes.
            int strategicsType = item / 100;
            StrategicsVo strategicsVo = StrategicsData.Ins.GetStrategics(strategicsType);
            if (strategicsVo.id < item)
            {
                return false;
            }
        }
        return true;
    }

    //兵法级别
    public int GetLevel()
    {
        // Gives 0 when Init found no config row.
        if (configVo != null)
        {
            return configVo.level;
        }
        return 0;
    }

    //是否满级
    public bool IsMaxLevel()
    {
        // A nextid of 0 marks the last row of a chain.
        return configVo.nextid == 0;
    }

    //升级进度（0-1）
    public float GetExpRate()
    {
        // Without a message the rate is 0. At max level it is 1. Otherwise it is progress/cost;
        // for example, 30/120 gives 0.25. A cost of 0 falls through to 0 and avoids dividing by
        // zero.
        if (messageVo != null)
        {
            //满级
            if (IsMaxLevel())
            {
                return 1f;
            }
            //正常
            if (configVo.cost != 0)
            {
                return (float)messageVo.progress / configVo.cost;
            }
        }
        return 0;
    }

    //升级进度（x/xx）
    public string GetExpRateDesc()
    {
        // Mirrors GetExpRate: the max-level text, or "progress/cost" such as "30/120".
        if (messageVo != null)
        {
            //满级
            if (IsMaxLevel())
            {
                return Language.GetTextByLanguageId(312);
            }
            //正常
            if (configVo.cost != 0)
            {
                return messageVo.progress + "/" + configVo.cost;
            }
        }
        // Reached without a message, or with a cost of 0, where it gives "0/0".
        return "0/" + configVo.cost;
    }

    //兵法介绍
    public string GetDesc()
    {
        //已解锁时
        if (GetUnlock())
        {
            // The unlocked form has no separator between text 313 and the level, unlike the
            // fallback further down.
            return Language.GetTextByLanguageId(313) + GetLevel();
        }
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        //解锁等级
        if (configVo.unlockLevel != 0)
        {
            // For example, unlock level 10 with one prerequisite builds text314(10), then a
            // full-width comma, then text315(name).
            str.Append(Language.GetTextByLanguageId(314, configVo.unlockLevel));
        }
        //解锁条件兵法
        foreach (var item in configVo.preStrategicsIdList)
        {
            StrategicsConfigVo str_configVo = ConfigManager.Ins.Get<StrategicsConfigVo>(item);
            if (str.Length != 0)
            {
                str.Append("，");
            }
            str.Append(Language.GetTextByLanguageId(315, str_configVo.name));
        }
        // Only reached when there is no unlock level and no prerequisite, yet GetUnlock failed.
        if (str.Length == 0)
        {
            return Language.GetTextByLanguageId(313) + "：" + GetLevel();
        }
        return Language.GetTextByLanguageId(316) + "：" + str;
    }

    //获取升级消耗（拥有道具/需要道具）
    public string GetCostDesc()
    {
        int haveNum = 0;
        // Owned count of item 1030101 over per_cost; with no such item or no message the owned
        // count stays 0.
        ItemVo item = ItemData.Ins.GetItem(1030101);
        if (item != null && item.messageVo != null)
        {
            haveNum = item.messageVo.itemNum;
        }
        return haveNum + "/" + configVo.per_cost;
    }
}
