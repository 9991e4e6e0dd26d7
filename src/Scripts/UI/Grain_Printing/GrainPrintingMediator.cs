/*
 * Drives the grain print panel, which has a set tab showing four wheel discs with five slots each
 * and a level-up tab listing owned grain prints with their upgrade cost. All lasting state lives
 * in GrainPrintingData.Ins: the mediator reads its dictionaries, sends requests through it, and
 * redraws when the delegates subscribed in FirstOpen call back with a wheel disc type, a grain
 * print id, unlocked slots or a level-up result. Checkbox callbacks carry control: a tab checkbox
 * leads to ProcessUI, which checks the first wheel disc or grain print item, and that item's
 * callback records curSelectWheelDiscType or curSelectGrainPrintId and redraws its side. Those two
 * ids and costDelta are the state every handler shares, and Close resets them. GetCom must bind
 * the widgets, and slotList must hold the five slot anchors, before Init builds the item lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Screen controller built on BaseMediator. Its widget fields are filled by name lookups, and its
/// handlers are tied together by the selection fields declared after the widgets.
/// </summary>
public class GrainPrintingMediator : BaseMediator
{
    /// <summary>
    /// Each widget reference below is assigned in GetCom from a "(Type)name" key of the loaded
    /// panel and stays null until GetCom has run.
    /// </summary>
    CButton btn_close;
    CCheckbox cb_set;
    CLabel label_set;
    CSprite sp_redpoint_cb_set;
    CCheckbox cb_level_up;
    CLabel label_level_up;
    CSprite sp_redpoint_cb_level_up;
    CGameObject LunPanTree;
    CScrollPanel scrollView_lunpan_tree;
    CGameObject GrainPrintingTree;
    CScrollPanel scrollView_grainPrint_tree;
    CScrollPanel scrollView_slot;
    CGameObject levelUp_function;
    CGameObject go_wenyin_info;
    CButton btn_wenyin_info;
    CSprite sp_wenyin_image;
    CGameObject go_attribute;
    CGameObject go_current;
    CLabel lbl_current_name;
    CScrollPanel scrollView_current;
    CGameObject go_arrow;
    CGameObject go_next;
    CLabel lbl_next_name;
    CScrollPanel scrollView_next;
    CButton btn_add;
    CButton btn_reduce;
    CLabel lbl_consume_count;
    CGameObject go_reinforce;
    CGameObject go_levelup_effect_success;
    CButton btn_level_up;
    CLabel lbl_d_level_up;
    CGrid consume_grid;
    CLabel lbl_levelup_desc;
    CScrollPanel scrollView_levelUp_cost;
    CGameObject go_empty;
    CLabel lbl_d_emptytips;
    CGameObject btn_obj;
    CLabel lbl_uplevel_wenyin_lv;
    CGameObject lunpan_gameObject;
    CLabel level;
    CLabel lbl_weiyin_level;
    CSprite middle_weinyin_Sprite;
    /// <summary>
    /// Anchors for the five wheel disc slots. Init adds them to slotList in this order, so
    /// slotList[i] is the parent of the slot item whose id is i + 1.
    /// </summary>
    CGameObject Slot1;
    CGameObject Slot2;
    CGameObject Slot3;
    CGameObject Slot4;
    CGameObject Slot5;
    CScrollPanel scrollView_attribute;
    CLabel lbl_attribute_title;
    CGrid grid_btn;
    CButton btn_install_onekey;
    CLabel lbl_install_onekey;
    CButton btn_set_onekey;
    CLabel lbl_set_onekey;
    CGameObject go_info_empty;
    CLabel label_empty_tip;
    CLabel label_empty_tip_none;
	
	/// <summary>
	/// Its sprite name switches between two variants in RefreshWheelDisc, depending on whether any
	/// slot is still locked, and its widget is the reference the three wheel effects are played
	/// against in Init.
	/// </summary>
	private CSprite lunpanBg;
	/// <summary>
	/// These three effect holders are switched on cumulatively by
	/// ShowWheelDiscEffectByWheelDiscLevel: low alone, then low plus intermediate, then all three.
	/// </summary>
	private CGameObject lunpan_effect_low;
	private CGameObject lunpan_effect_intermediate;
	private CGameObject lunpan_effect_advanced;

    /// <summary>
    /// Group list handed to both tab checkboxes through SetGroup. Init clears it first, so a second
    /// Init does not leave the previous window's checkboxes in it.
    /// </summary>
    private readonly List<CCheckbox> tabCheckBoxGroup = new List<CCheckbox>();
    /// <summary>
    /// Group list for the four wheel disc item checkboxes, cleared in CreateWheelDiscItem before
    /// they register.
    /// </summary>
    private readonly List<CCheckbox> lunPanCheckBoxGroup = new List<CCheckbox>();
    /// <summary>
    /// Group list for the grain print item checkboxes. ShowGrainPrintList clears it together with
    /// grainPrintItemDic whenever the list is rebuilt.
    /// </summary>
    private readonly List<CCheckbox> graintabCheckBoxGroup = new List<CCheckbox>();
    /// <summary>
    /// Wheel disc items keyed by wheel disc type 1 to 4, filled once per Init by
    /// CreateWheelDiscItem.
    /// </summary>
    private readonly Dictionary<int, ComponentSetItem> wheelDiscItemDic = new Dictionary<int, ComponentSetItem>();
    /// <summary>
    /// The five slot items with ids 1 to 5. Index i matches slotList[i] and grainPrintsId[i] of the
    /// selected wheel disc.
    /// </summary>
    private readonly List<ComponentSlotItem> slotItemList = new List<ComponentSlotItem>();
    /// <summary>
    /// Grain print items keyed by the print's vo id. ShowGrainPrintList rebuilds it with only the
    /// prints whose count is above zero, and UpdateGrainPrintInfo adds or removes single entries
    /// afterwards.
    /// </summary>
    private Dictionary<int, ComponentGrainPrintingItem> grainPrintItemDic = new Dictionary<int, ComponentGrainPrintingItem>();
    /// <summary>
    /// Cost views built by ShowLevelUp, keyed by the grain print config id and by 1000002, the id
    /// this file pairs with coinExpend and the role's coin. The add/reduce and level-up success
    /// handlers update them through these keys.
    /// </summary>
    private Dictionary<int, ComponentItemView> consumeItemDic = new Dictionary<int, ComponentItemView>();
    private readonly List<CGameObject> slotList = new List<CGameObject>();
    /// <summary>
    /// Id 1 to 5 of the last slot clicked with an id in range. Close sets it back to 0.
    /// </summary>
    private int clickSlot;
    private TabType selectTabType;
    private CCheckbox selectCheckBox;
    /// <summary>
    /// Multiplier for one upgrade request. ClickBtnAddOrReduce keeps it between 1 and count /
    /// expend, and ShowLevelUp and Close reset it to 1.
    /// </summary>
    private int costDelta = 1;
    /// <summary>
    /// Wheel disc type picked on the set tab. It is 0 before the first pick and -1 after Close.
    /// Handlers look it up with ContainsKey, so a value that is not a key turns them into no-ops.
    /// </summary>
    private int curSelectWheelDiscType;
    /// <summary>
    /// Grain print id picked on the level-up tab. ProcessUI treats 0, the value before any pick, as
    /// nothing selected, and Close sets it to -1.
    /// </summary>
    private int curSelectGrainPrintId;
    

    public override void LoadWin()
    {
        // The names GetCom looks up must exist in this prefab.
        LoadWinPrefab("panel/slg/grain_printing/panel_grain_printing");
    }

    /// <summary>
    /// Each lookup is cast with "as", so a widget whose type does not match its key yields null
    /// instead of throwing.
    /// </summary>
    protected override void GetCom()
    {
            btn_close = panel.GetCom("(Button)btn_close") as CButton;
            cb_set = panel.GetCom("(Checkbox)cb_set") as CCheckbox;
            label_set = panel.GetCom("(Label)label_set") as CLabel;
            sp_redpoint_cb_set = panel.GetCom("(Sprite)sp_redpoint_cb_set") as CSprite;
            cb_level_up = panel.GetCom("(Checkbox)cb_level_up") as CCheckbox;
            label_level_up = panel.GetCom("(Label)label_level_up") as CLabel;
            sp_redpoint_cb_level_up = panel.GetCom("(Sprite)sp_redpoint_cb_level_up") as CSprite;
            LunPanTree = panel.GetCom("(GameObject)LunPanTree");
            scrollView_lunpan_tree = panel.GetCom("(ScrollPanel)scrollView_lunpan_tree") as CScrollPanel;
            GrainPrintingTree = panel.GetCom("(GameObject)GrainPrintingTree");
            scrollView_grainPrint_tree = panel.GetCom("(ScrollPanel)scrollView_grainPrint_tree") as CScrollPanel;
            levelUp_function = panel.GetCom("(GameObject)levelUp_function");
            go_wenyin_info = panel.GetCom("(GameObject)go_wenyin_info");
            btn_wenyin_info = panel.GetCom("(Button)btn_wenyin_info") as CButton;
            sp_wenyin_image = panel.GetCom("(Sprite)sp_wenyin_image") as CSprite;
            go_attribute = panel.GetCom("(GameObject)go_attribute");
            go_current = panel.GetCom("(GameObject)go_current");
            lbl_current_name = panel.GetCom("(Label)lbl_current_name") as CLabel;
            scrollView_current = panel.GetCom("(ScrollPanel)scrollView_current") as CScrollPanel;
            go_arrow = panel.GetCom("(GameObject)go_arrow");
            go_next = panel.GetCom("(GameObject)go_next");
            lbl_next_name = panel.GetCom("(Label)lbl_next_name") as CLabel;
            scrollView_next = panel.GetCom("(ScrollPanel)scrollView_next") as CScrollPanel;
            btn_add = panel.GetCom("(Button)btn_add") as CButton;
            btn_reduce = panel.GetCom("(Button)btn_reduce") as CButton;
            lbl_consume_count = panel.GetCom("(Label)lbl_consume_count") as CLabel;
            go_reinforce = panel.GetCom("(GameObject)go_reinforce");
            go_levelup_effect_success = panel.GetCom("(GameObject)go_levelup_effect_success");
            btn_level_up = panel.GetCom("(Button)btn_level_up") as CButton;
            lbl_d_level_up = panel.GetCom("(Label)lbl_d_level_up") as CLabel;
            consume_grid = panel.GetCom("(Grid)consume_grid") as CGrid;
            lbl_levelup_desc = panel.GetCom("(Label)lbl_levelup_desc") as CLabel;
            go_empty = panel.GetCom("(GameObject)go_empty");
            lbl_d_emptytips = panel.GetCom("(Label)lbl_d_emptytips") as CLabel;
            lunpan_gameObject = panel.GetCom("(GameObject)lunpan_gameObject");
            level = panel.GetCom("(Label)level") as CLabel;
            lbl_weiyin_level = panel.GetCom("(Label)lbl_weiyin_level") as CLabel;

            middle_weinyin_Sprite = panel.GetCom("(Sprite)middle_weinyin_Sprite") as CSprite;
            Slot1 = panel.GetCom("(GameObject)Slot1");
            Slot2 = panel.GetCom("(GameObject)Slot2");
            Slot3 = panel.GetCom("(GameObject)Slot3");
            Slot4 = panel.GetCom("(GameObject)Slot4");
            Slot5 = panel.GetCom("(GameObject)Slot5");
            scrollView_attribute = panel.GetCom("(ScrollPanel)scrollView_attribute") as CScrollPanel;
            lbl_attribute_title = panel.GetCom("(Label)lbl_attribute_title") as CLabel;
            grid_btn = panel.GetCom("(Grid)grid_btn") as CGrid;
            btn_install_onekey = panel.GetCom("(Button)btn_install_onekey") as CButton;
            lbl_install_onekey = panel.GetCom("(Label)lbl_install_onekey") as CLabel;
            btn_set_onekey = panel.GetCom("(Button)btn_set_onekey") as CButton;
            lbl_set_onekey = panel.GetCom("(Label)lbl_set_onekey") as CLabel;
            scrollView_levelUp_cost = panel.GetCom("(ScrollPanel)scrollView_levelUp_cost") as CScrollPanel;
            scrollView_slot = panel.GetCom("(ScrollPanel)scrollView_slot") as CScrollPanel;
            btn_obj = panel.GetCom("(GameObject)btn_obj");
            go_info_empty = panel.GetCom("(GameObject)go_info_empty");
            label_empty_tip = panel.GetCom("(Label)label_empty_tip") as CLabel;
            label_empty_tip_none = panel.GetCom("(Label)label_empty_tip_none") as CLabel;
			
			lunpanBg = panel.GetCom("(Sprite)lunpanBg") as CSprite;
			lunpan_effect_low = panel.GetCom("(GameObject)lunpan_effect_low");
			lunpan_effect_intermediate = panel.GetCom("(GameObject)lunpan_effect_intermediate");
			lunpan_effect_advanced = panel.GetCom("(GameObject)lunpan_effect_advanced");
			
            lbl_uplevel_wenyin_lv = panel.GetCom("(Label)lbl_uplevel_wenyin_lv") as CLabel;
	}
    protected override void Init()
    {
        // Clearing before the five adds below keeps slotList at exactly five entries when Init
        // runs again. Otherwise SetSlotItemtfParent would pair new slot items with the anchors
        // from the earlier run.
        slotList.Clear();
        tabCheckBoxGroup.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        // Must come before every step below, since they all dereference widgets that GetCom binds.
        GetCom();
        SetFix(72);
        InitDefaultLabel();
        // The order matters: CreateSlotItem gives ids 1 to 5 in sequence, and SetSlotItemtfParent
        // parents item i under slotList[i].
        slotList.Add(Slot1);
        slotList.Add(Slot2);
        slotList.Add(Slot3);
        slotList.Add(Slot4);
        slotList.Add(Slot5);
		
		// All three wheel effects are started here under their holders. From then on,
		// ShowWheelDiscEffectByWheelDiscLevel only changes which holders are active.
		Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_lunpan01", lunpan_effect_low.tf, lunpanBg.GetWidget());
		Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_lunpan02", lunpan_effect_intermediate.tf, lunpanBg.GetWidget());
		Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_lunpan03", lunpan_effect_advanced.tf, lunpanBg.GetWidget());
		
        btn_close.SetClickDelegate(Close);
        // Both tabs share TabStateChange, which tells them apart by comparing the checkbox
        // reference with cb_set and cb_level_up.
        cb_level_up.SetGroup(this.tabCheckBoxGroup);
        cb_level_up.SetStateChange(TabStateChange);
        cb_set.SetGroup(this.tabCheckBoxGroup);
        cb_set.SetStateChange(TabStateChange);
        // Add and reduce share one handler, which branches on the source button.
        btn_add.SetClickDelegate(ClickBtnAddOrReduce);
        btn_reduce.SetClickDelegate(ClickBtnAddOrReduce);
        btn_level_up.SetClickDelegate(ClickBtnLevelUp);
        btn_install_onekey.SetClickDelegate(UnInstallOneKey);
        btn_set_onekey.SetClickDelegate(SetOneKey);

        // Runs after the slotList adds because CreateSlotItem reparents into those anchors. The
        // wheel disc items must exist before ProcessUI can check the first of them.
        CreateWheelDiscItem();
        CreateSlotItem();
    }

    protected override void FirstOpen()
    {
        // Each data callback maps to one redraw: a wheel disc type, a grain print id, an unlock
        // result with slot ids, or a level-up result flag.
        GrainPrintingData.Ins.updateWheelDiscDelegate += UpdatWheelDiscInfo;
        GrainPrintingData.Ins.UpdateGrainPrintingsDelegate += UpdateGrainPrintInfo;
        GrainPrintingData.Ins.UnLockSlotSuccessDelegate += UnLockSlotSuccess;
        GrainPrintingData.Ins.LevelUpGrainPrintDelegate += LevelUpGrainPrintSuccess;
    }

    public override void Open()
    {
        base.Open();
        // Entering the set tab goes through the checkbox: TabStateChange runs ProcessUI, which
        // checks the first wheel disc item and so selects a wheel disc.
        cb_set.IsChecked = true;
    }
    #region UI逻辑

    public override void UpdateWin()
    {
        base.UpdateWin();
    }

    /// <summary>
    /// Resets the shared selection so the next Open starts from the set tab with no wheel disc or
    /// grain print picked.
    /// </summary>
    public override void Close(CButton source = null)
    {
        this.clickSlot = 0;
        this.costDelta = 1;
        this.selectTabType = TabType.Set;
        this.curSelectWheelDiscType = -1;
        // -1 is not among the wheel disc types 1 to 4 that this file creates items for, so the
        // ContainsKey guards skip their work until something is picked again.
        this.curSelectGrainPrintId = -1;
        // Without this, TabStateChange would see cb_set as already selected on the next Open and
        // return before ProcessUI.
        this.selectCheckBox = null;
        base.Close(source);
    }

    /// <summary>
    /// Fills every empty slot of the selected wheel disc in one request. A slot value of 0 means
    /// unlocked but empty, as ClickSlot's branches show.
    /// </summary>
    private void SetOneKey(CButton source)
    {

        bool needSend = false;
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null && wheelDiscVo.messageVo != null && wheelDiscVo.configVo != null)
            {
                // Sends only when at least one slot holds 0. For example {5, 0, -1, -1, -1} sends,
                // because slot 2 is empty, while {5, 7, -1, -1, -1} shows tip 327 instead.
                for (int i = 0; i < wheelDiscVo.messageVo.grainPrintsId.Length; i++)
                {
                    if (wheelDiscVo.messageVo.grainPrintsId[i] == 0)
                    {
                        needSend = true;
                        break;
                    }
                }
            }
        }
        if (needSend)
        {
            GrainPrintingData.Ins.SendSetGrainPrint(3, curSelectWheelDiscType);
        }
        else
        {
            TipsConfigVo configVo = ConfigManager.Ins.Get<TipsConfigVo>(327);
            if (configVo != null && configVo.text != null)
            {
                MediatorManager.Ins.OpenTipsMediator(configVo.text);
            }
        }
    }

    /// <summary>
    /// Mirror of SetOneKey: it asks the data layer to clear all slots of the selected wheel disc,
    /// but only when something is installed.
    /// </summary>
    public void UnInstallOneKey(CButton source)
    {
        bool needSend = false;
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null && wheelDiscVo.messageVo != null && wheelDiscVo.configVo != null)
            {
                // A positive entry is an installed grain print id. For example {0, 0, -1, -1, -1}
                // has none, so tip 328 is shown and nothing is sent.
                for (int i = 0; i < wheelDiscVo.messageVo.grainPrintsId.Length; i++)
                {
                    if (wheelDiscVo.messageVo.grainPrintsId[i] > 0)
                    {
                        needSend = true;
                        break;
                    }
                }
            }
        }
        if (needSend)
        {
            GrainPrintingData.Ins.SendUnInstallGrainPrint(2, curSelectWheelDiscType);
        }
        else
        {
            TipsConfigVo configVo = ConfigManager.Ins.Get<TipsConfigVo>(328);
            if (configVo != null && configVo.text != null)
            {
                MediatorManager.Ins.OpenTipsMediator(configVo.text);
            }
        }
    }

    /// <summary>
    /// The level-up tab label and the level-up button label share language id 502.
    /// </summary>
    private void InitDefaultLabel()
    {
        label_set.Text = Language.GetTextByLanguageId(1588);
        label_level_up.Text = Language.GetTextByLanguageId(502);
        lbl_d_level_up.Text = Language.GetTextByLanguageId(502);
        lbl_install_onekey.Text = Language.GetTextByLanguageId(1587);
        lbl_set_onekey.Text = Language.GetTextByLanguageId(1586);
        lbl_d_emptytips.Text = Language.GetTextByLanguageId(1589);
        label_empty_tip.Text = Language.GetTextByLanguageId(1590);
        label_empty_tip_none.Text = Language.GetTextByLanguageId(154);
    }

    /// <summary>
    /// 更新轮盘（纹印轮盘、铠甲轮盘、战马轮盘、宝具轮盘）
    /// </summary>
    private void UpdatWheelDiscInfo(int wdId)
    {
        this.RefreshWheelDisc(wdId);
        RefreshRedPoint();
        ShowAttributeInfo();
        RefreshWheelDiscRankName();
    }

    /// <summary>
    /// Colors the title with the rank name matched to the summed level of all prints on the
    /// selected wheel disc, and falls back to the plain type name when GetWheelDiscName returns no
    /// entry.
    /// </summary>
    private void RefreshWheelDiscRankName()
    {
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null)
            {
                int totalLevel = wheelDiscVo.GetGrainPrintTotalLevel();
                var cfg = wheelDiscVo.GetWheelDiscName(curSelectWheelDiscType, totalLevel);
                if (cfg != null)
                {
                    lbl_attribute_title.Text = Const.GetColorString(cfg.name, "fdc500");
                }
                else
                {
                    lbl_attribute_title.Text = GrainPrintingData.Ins.GetWheelDiscTypeName(curSelectWheelDiscType);
                }
            }
        }
    }

    /// <summary>
    /// 更新纹印
    /// </summary>
    private void UpdateGrainPrintInfo(int gpId)
    {
        if (GrainPrintingData.Ins.dicGrainPrintType_Vo.ContainsKey(gpId))
        {
            GrainPrintingVo grainPrintingVo = GrainPrintingData.Ins.dicGrainPrintType_Vo[gpId];
            if (grainPrintingVo != null && grainPrintingVo.messageVo != null)
            {
                if (grainPrintItemDic.ContainsKey(gpId))
                {
                    if (grainPrintingVo.messageVo.grainPrintingCount > 0)
                    {
                        grainPrintItemDic[gpId].UpdateData();
                        grainPrintItemDic[gpId].SetActive(true);
                    }
                    else
                    {
                        // A count of 0 means the print is no longer owned, so its item leaves both
                        // the dictionary and the scroll view.
                        foreach (var item in grainPrintItemDic)
                        {
                            if (item.Value.grainPrintingVo == grainPrintingVo)
                            {
                                grainPrintItemDic.Remove(gpId);
                                this.scrollView_grainPrint_tree.RemoveItem(item.Value);
                                // Required after Remove, because continuing to enumerate a
                                // Dictionary after changing it throws.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    AddNewGrainPrint(grainPrintingVo);
                }
            }
            // Everything is hidden first, so only prints confirmed with a positive count in the
            // loop further down become visible again.
            foreach (var item in grainPrintItemDic)
            {
                item.Value.SetActive(false);
            }
            List<GrainPrintingVo> grainPrints = GrainPrintingData.Ins.GetGrainPrintList();
            for (int i = 0; i < grainPrints.Count; i++)
            {
                if (grainPrints[i].messageVo != null && grainPrints[i].messageVo.grainPrintingCount > 0)
                {
                    if (grainPrintItemDic.ContainsKey(grainPrints[i].id) && grainPrintItemDic[grainPrints[i].id] != null)
                    {
                        grainPrintItemDic[grainPrints[i].id].grainPrintingVo = grainPrints[i];
                        grainPrintItemDic[grainPrints[i].id].UpdateData();
                        // Two columns, 125 apart: list index 3 gives x = 125 and y = (3 / 2) *
                        // -125 = -125. The index counts every entry of GetGrainPrintList, so an
                        // entry with count 0 leaves its cell unused.
                        grainPrintItemDic[grainPrints[i].id].go.transform.localPosition = new Vector3(i % 2 == 0 ? 0 : 125, (i / 2) * -125);
                    }
                    else
                    {
                        // A print that gained a count without having an item gets one created here
                        // and placed on the same grid.
                        ComponentGrainPrintingItem itemView = AddNewGrainPrint(grainPrints[i]);
                        itemView.go.transform.localPosition = new Vector3(i % 2 == 0 ? 0 : 125, (i / 2) * -125);
                    }
                }
            }
            foreach (var item in GrainPrintingData.Ins.dicGrainPrintType_Vo)
            {
                if (grainPrintItemDic.ContainsKey(item.Value.messageVo.grainPrintingId) && item.Value.messageVo.grainPrintingCount > 0)
                {
                    grainPrintItemDic[item.Value.messageVo.grainPrintingId].UpdateData();
                    if (item.Value.id == curSelectGrainPrintId)
                    {
                        // Keeps the current print checked after the rebuild.
                        grainPrintItemDic[item.Value.messageVo.grainPrintingId].cb_wenyin.IsChecked = true;
                    }
                    grainPrintItemDic[item.Value.messageVo.grainPrintingId].SetActive(true);
                }
            }
            // Prefers the current selection while it is still owned. Otherwise it checks the
            // changed print's item, which moves the selection to it through
            // GrainPrintCbStateChange.
            if (GrainPrintingData.Ins.dicGrainPrintType_Vo.ContainsKey(curSelectGrainPrintId)
                && GrainPrintingData.Ins.dicGrainPrintType_Vo[curSelectGrainPrintId].messageVo.grainPrintingCount > 0)
            {
                grainPrintItemDic[curSelectGrainPrintId].cb_wenyin.IsChecked = true;
            }
            else if (grainPrintItemDic.ContainsKey(gpId) && curSelectGrainPrintId != gpId)
            {
                grainPrintItemDic[gpId].cb_wenyin.IsChecked = true;
            }
            RefreshRedPoint();
        }
    }

    /// <summary>
    /// 新添加纹印
    /// </summary>
    private ComponentGrainPrintingItem AddNewGrainPrint(GrainPrintingVo grainPrintingVo)
    {
        ComponentGrainPrintingItem componentGrainPrintingItem = this.scrollView_grainPrint_tree.AddItem<ComponentGrainPrintingItem>();
        componentGrainPrintingItem.cb_wenyin.SetGroup(this.graintabCheckBoxGroup);
        componentGrainPrintingItem.cb_wenyin.SetStateChange(GrainPrintCbStateChange);
        componentGrainPrintingItem.grainPrintingVo = grainPrintingVo;
        componentGrainPrintingItem.UpdateData();
        grainPrintItemDic.Add(grainPrintingVo.id, componentGrainPrintingItem);
        grainPrintItemDic[grainPrintingVo.id].SetActive(true);
        return componentGrainPrintingItem;
    }

    /// <summary>
    /// Reacts only to a checkbox becoming checked, and ignores a click on the tab that is already
    /// selected, because ProcessUI would rebuild the grain print list and reset the picked item.
    /// </summary>
    private void TabStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            if (this.selectCheckBox == checkbox)
            {
                return;
            }

            if (checkbox == this.cb_set)
            {
                this.selectTabType = TabType.Set;
            }
            else if (checkbox == this.cb_level_up)
            {
                this.selectTabType = TabType.LevelUp;
            }
            this.selectCheckBox = checkbox;
            ProcessUI();
        }
    }

    /// <summary>
    /// Level-up: rebuild the list and check its first item, which selects a print through
    /// GrainPrintCbStateChange. Set: check the first wheel disc item. Each foreach with break only
    /// reaches the first enumerated entry.
    /// </summary>
    private void ProcessUI()
    {
        if (this.selectTabType == TabType.LevelUp)
        {
            this.ShowGrainPrintList();
            foreach (var item in grainPrintItemDic)
            {
                item.Value.cb_wenyin.IsChecked = true;
                break;
            }
            // Shows the empty-info panel when the data holds no prints at all or when no print has
            // been picked. GetGrainPrintList().Count also counts prints whose count is 0.
            if (GrainPrintingData.Ins.GetGrainPrintList().Count < 1 || this.curSelectGrainPrintId == 0)
            {
                go_wenyin_info.SetActive(false);
                go_empty.SetActive(false);
                go_info_empty.SetActive(true);
            }
        }
        else
        {
            foreach (var item in wheelDiscItemDic)
            {
                item.Value.cb_set.IsChecked = true;
                break;
            }
            go_info_empty.SetActive(false);
        }
        this.GrainPrintingTree.SetActive(this.selectTabType == TabType.LevelUp);
        this.LunPanTree.SetActive(this.selectTabType == TabType.Set);
        // These two follow the checkbox states, while the tree toggles above follow selectTabType.
        this.levelUp_function.SetActive(cb_level_up.IsChecked);
        this.lunpan_gameObject.SetActive(cb_set.IsChecked);
        RefreshRedPoint();
    }

    /// <summary>
    /// 升级面板，显示纹印列表;
    /// </summary>
    private void ShowGrainPrintList()
    {
        this.scrollView_grainPrint_tree.ClearItem();
        graintabCheckBoxGroup.Clear();
        grainPrintItemDic.Clear();
        List<GrainPrintingVo> grainPrints = GrainPrintingData.Ins.GetGrainPrintList();
        for (int i = 0; i < grainPrints.Count; i++)
        {
            if (grainPrints[i] != null && grainPrints[i].messageVo != null && grainPrints[i].messageVo.grainPrintingCount > 0)
            {
                var grainPrint = grainPrints[i];
                ComponentGrainPrintingItem componentGrainPrintingItem = this.scrollView_grainPrint_tree.AddItem<ComponentGrainPrintingItem>();
                componentGrainPrintingItem.cb_wenyin.SetGroup(this.graintabCheckBoxGroup);
                componentGrainPrintingItem.cb_wenyin.SetStateChange(GrainPrintCbStateChange);
                componentGrainPrintingItem.grainPrintingVo = grainPrint;
                componentGrainPrintingItem.UpdateData();
                grainPrintItemDic.Add(grainPrint.id, componentGrainPrintingItem);
            }
        }
        this.scrollView_grainPrint_tree.Reposition();
        RefreshRedPoint();
    }

    /// <summary>
    /// Argument 1 drives the set tab badge and argument 0 the level-up tab badge.
    /// </summary>
    private void RefreshRedPoint()
    {
        sp_redpoint_cb_set.SetActive(GrainPrintingData.Ins.HasRedPoint(1));
        sp_redpoint_cb_level_up.SetActive(GrainPrintingData.Ins.HasRedPoint(0));
    }

    /// <summary>
    /// Before the selection moves, the previous item's count label is written back from the data.
    /// The item is then found by checkbox reference, and its key becomes curSelectGrainPrintId. A
    /// checkbox not in grainPrintItemDic changes nothing.
    /// </summary>
    private void GrainPrintCbStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            if (grainPrintItemDic.ContainsKey(this.curSelectGrainPrintId) && grainPrintItemDic[this.curSelectGrainPrintId] != null &&
           GrainPrintingData.Ins.dicGrainPrintType_Vo.ContainsKey(this.curSelectGrainPrintId))
            {
                GrainPrintingVo preGps = GrainPrintingData.Ins.dicGrainPrintType_Vo[this.curSelectGrainPrintId];
                if (preGps != null && preGps.messageVo != null)
                {
                    grainPrintItemDic[this.curSelectGrainPrintId].lbl_wenyin_num.Text = preGps.messageVo.grainPrintingCount.ToString();
                }
            }
            foreach (var item in grainPrintItemDic)
            {
                if (checkbox == item.Value.cb_wenyin)
                {
                    this.curSelectGrainPrintId = item.Key;
                    ShowLevelUp();
                    break;
                }
            }
        }
    }

	/// <summary>
	/// Creates five slot items with ids 1 to 5. Their lock sprite, installed-print sprite and
	/// background all route to ClickSlot, which finds the slot by matching the source.
	/// </summary>
	private void CreateSlotItem()
    {
        this.slotItemList.Clear();
        for (int i = 1; i <= 5; i++)
        {
            ComponentSlotItem item = this.scrollView_slot.AddItem<ComponentSlotItem>();
            item.id = i;
            item.lock_sprite.SetClickDelegate(this.ClickSlot);
            item.set_grainprint_sprite.SetClickDelegate(this.ClickSlot);
            item.sprite_item_bg.SetClickDelegate(this.ClickSlot);
            slotItemList.Add(item);
        }
        this.scrollView_slot.Reposition();
        SetSlotItemtfParent();
    }

    /// <summary>
    /// 将UISlot设置到相应位置上
    /// </summary>
    void SetSlotItemtfParent()
    {
        // Moves each slot item under its anchor and resets scale, rotation and position, so it
        // sits exactly on the anchor whatever layout Reposition gave it. slotList needs at least
        // as many entries as slotItemList.
        for (int i = 0; i < this.slotItemList.Count; i++)
        {
            slotItemList[i].go.transform.parent = slotList[i].Go.transform;
            slotItemList[i].go.transform.localScale = Vector3.one;
            slotItemList[i].go.transform.localEulerAngles = Vector3.zero;
            slotItemList[i].go.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 解锁孔位 需要装备的最低品质;从下往上开始遍历（先遍历孔位槽限制的装备品质, 次遍历装备栏的限制孔位数）
    /// </summary>
    /// <param name="slotid">孔位ID</param>
    /// <param name="list">key:装备品质 ,value:装备槽数量</param>
    /// <returns></returns>
    private int GetUnlockSlotNeedEquipQuality(int slotid, List<KeyValuePair<int, int>> list)
    {
        int i = 0;
        // The loop only moves forward through the "below slotid" branch and leaves through a
        // return or the break, so it always ends.
        while (i < list.Count)
        {
            if (list[i].Value == slotid) //解锁当前孔位需要满足的装备品质
            {
                return list[0].Key;
            }
            if (list[i].Value < slotid) //装备品质满足条件, 装备槽数量未满足
            {
                if (++i < list.Count)
                {
                    if (list[i].Value > slotid)
                    {
                        return list[i].Key;
                    }
                }
            }
            else
            {
                break;
            }
            if (i < list.Count && list[i].Value == slotid)
            {
                return list[i].Key;
            }
        }
        // Fallbacks after the walk. With the list above and slotid 6, every count stays below 6,
        // so the last entry applies and quality 3 is returned. It returns 0 only if neither end
        // matches.
        if (list[0].Value >= slotid)
        {
            return list[0].Key;
        }
        if (list[list.Count - 1].Value <= slotid)
        {
            return list[list.Count - 1].Key;
        }
        return 0;
    }

    /// <summary>
    /// 检测孔位是否可以解锁, 不可解锁则弹出提示文
    /// </summary>
    /// <returns></returns>
    private bool CheckEquipQualityAndLevelLimit(int slotId, int wheelDiscType)
    {
        // Config 8304 is a ';'-separated list of counts. Position i becomes quality key i + 1 in
        // the list built below.
        string strLimitEquipQuality = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8304);
        string[] strSplitEquipQuality = strLimitEquipQuality.Split(';');
        if (slotId < 1 && slotId - 1 >= strSplitEquipQuality.Length)
        {
            LogUtil.LogError_sys("孔位id异常 id = " + slotId);
            return false;
        }
        List<KeyValuePair<int, int>> listGrainPrintNeedEquipQuality = new List<KeyValuePair<int, int>>();
        for (int i = 0; i < strSplitEquipQuality.Length; i++)
        {
            KeyValuePair<int, int> valuePair = new KeyValuePair<int, int>(i + 1, GameUtil.IntParse(strSplitEquipQuality[i]));
            listGrainPrintNeedEquipQuality.Add(valuePair);
        }
        int equipQuality = GetUnlockSlotNeedEquipQuality(slotId, listGrainPrintNeedEquipQuality);

		// Config 8303 holds one required role level per slot, in slot order.
		string strLimitLevel = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8303);
        string[] strLimitLevelSplits = strLimitLevel.Split(';');
        // slotId must index that list. With five entries, ids 1 to 5 pass.
        if (slotId < 1 || slotId - 1 >= strLimitLevelSplits.Length)
        {
            LogUtil.LogError_sys("孔位id异常 id = " + slotId);
            return false;
        }
        // For example, with "1;10;20;30;40" and slotId 3, needLevel is 20, so a role at level 15
        // gets tip 329 in the second branch.
        int needLevel = System.Convert.ToInt32(strLimitLevelSplits[slotId - 1]);
        // The wheel disc comes from curSelectWheelDiscType; the wheelDiscType parameter only feeds
        // the equipment type text in the tip.
        WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.GetWheelDisc(curSelectWheelDiscType);
        if (wheelDiscVo != null && wheelDiscVo.messageVo != null)
        {
            // Both branches apply only to locked slots, where grainPrintsId[slotId - 1] is
            // negative. An unlocked slot falls through to true.
            if (wheelDiscVo.messageVo.limit < slotId && wheelDiscVo.messageVo.grainPrintsId.Length >= slotId
                             && wheelDiscVo.messageVo.grainPrintsId[slotId - 1] < 0)
            {
                TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(330);
                if (tipVo.text != null)
                {
                    string wheelDiscLimit = Language.GetEEquipTypeDesc((EEquipType)wheelDiscType);

                    string equipQualityStr = Const.GetColorName((ERare)equipQuality);
                    MediatorManager.Ins.OpenTipsMediator(tipVo.text.Replace("%s1", equipQualityStr).Replace("%s2", wheelDiscLimit));
                }
                return false;
            }
            else if (wheelDiscVo.messageVo.limit >= slotId && wheelDiscVo.messageVo.grainPrintsId.Length >= slotId
                     && wheelDiscVo.messageVo.grainPrintsId[slotId - 1] < 0)
            {
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null && roleMessageVo.level < needLevel)
                {
                    TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(329);
                    if (tipVo.text != null)
                    {
                        MediatorManager.Ins.OpenTipsMediator(tipVo.text.Replace("%s", needLevel.ToString()));
                    }
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Acts on the slot value of the selected wheel disc: -1 runs the unlock check, 0 opens the set
    /// window, and anything else is treated as an installed print id and opens the replace window
    /// if that id is in the data.
    /// </summary>
    private void ClickSlot(CButton source)
    {
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null && wheelDiscVo.configVo != null && wheelDiscVo.messageVo != null)
            {
                ComponentSlotItem itemView = null;
                for (int i = 0; i < slotItemList.Count; i++)
                {
                    if (source == slotItemList[i].set_grainprint_sprite || source == slotItemList[i].lock_sprite
                        || source == slotItemList[i].sprite_item_bg)
                    {
                        itemView = slotItemList[i];
                        break;
                    }
                }
                // The id must be at most the length of grainPrintsId, so that id - 1 is a valid
                // index in the lookups below.
                if (itemView != null && itemView.id >= 0 && itemView.id <= wheelDiscVo.messageVo.grainPrintsId.Length)
                {
                    this.clickSlot = itemView.id;
                    if (wheelDiscVo.messageVo.grainPrintsId[itemView.id - 1] == -1) //未解锁
                    {
                        CheckEquipQualityAndLevelLimit(itemView.id, curSelectWheelDiscType);
                    }
                    else if (wheelDiscVo.messageVo.grainPrintsId[itemView.id - 1] == 0) //解锁未设置
                    {
                        // optionType is set on ReplaceGrainPrintMediator before the open call, so
                        // that call runs with this mode already stored: 1 here for setting, 2
                        // below for replacing.
                        MediatorManager.Ins.GetBaseMediator<ReplaceGrainPrintMediator>().optionType = 1;
                        MediatorManager.Ins.GetBaseMediator<ReplaceGrainPrintMediator>().OpenSetGrainPrintWin(curSelectWheelDiscType, itemView.id);
                    }
                    else //更换
                    {
                        if (GrainPrintingData.Ins.dicGrainPrintType_Vo.ContainsKey(wheelDiscVo.messageVo.grainPrintsId[itemView.id - 1]))
                        {
                            GrainPrintingVo gpVo = GrainPrintingData.Ins.dicGrainPrintType_Vo[wheelDiscVo.messageVo.grainPrintsId[itemView.id - 1]];
                            if (gpVo != null)
                            {
                                MediatorManager.Ins.GetBaseMediator<ReplaceGrainPrintMediator>().optionType = 2;
                                MediatorManager.Ins.GetBaseMediator<ReplaceGrainPrintMediator>().OpenReplaceWin(gpVo, curSelectWheelDiscType, itemView.id);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates one item for each wheel disc type 1 to 4, all in lunPanCheckBoxGroup and all
    /// reporting to WheelDiscItemStateChange.
    /// </summary>
    private void CreateWheelDiscItem()
	{
        wheelDiscItemDic.Clear();
        lunPanCheckBoxGroup.Clear();
        for (int i = 1; i <= 4; i++)
        {
            var componentSetItem = this.scrollView_lunpan_tree.AddItem<ComponentSetItem>();
            componentSetItem.cb_set.SetGroup(this.lunPanCheckBoxGroup);
            componentSetItem.cb_set.SetStateChange(WheelDiscItemStateChange);
            componentSetItem.wheelDiscType = i;
            componentSetItem.UpdateData();
            wheelDiscItemDic.Add(i, componentSetItem);
        }
        this.scrollView_lunpan_tree.Reposition();
    }

    /// <summary>
    /// The picked type is stored both here and in GrainPrintingData.Ins.curSelectWheelDiscType,
    /// then slots and attributes are redrawn. The title refresh runs even when no item matched the
    /// checkbox.
    /// </summary>
    private void WheelDiscItemStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            foreach (var item in wheelDiscItemDic)
            {
                if (checkbox == item.Value.cb_set)
                {
                    this.curSelectWheelDiscType = item.Value.wheelDiscType;
                    GrainPrintingData.Ins.curSelectWheelDiscType = curSelectWheelDiscType;
                    RefreshWheelDisc(this.curSelectWheelDiscType);
                    ShowAttributeInfo();
                    break;
                }
            }
            RefreshWheelDiscRankName();
        }
    }

    /// <summary>
    /// Slot items get the id passed in, and all four wheel disc items refresh. The level label,
    /// background and effects follow curSelectWheelDiscType.
    /// </summary>
    private void RefreshWheelDisc(int selectWheelDiscId)
    {
        foreach (var item in this.slotItemList)
        {
            item.RefreshSlotUI(selectWheelDiscId);
        }
        foreach (var item in this.wheelDiscItemDic)
        {
            item.Value.UpdateData();
        }
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null && wheelDiscVo.messageVo != null)
            {
                lbl_weiyin_level.Text = wheelDiscVo.GetGrainPrintTotalLevel().ToString();

                bool allSlotUnlocked = true;
                // A disc counts as fully unlocked when no slot is -1 or lower. For example {3, 0,
                // 0, 0, 0} qualifies and picks the "_02" background and middle sprite.
                foreach (var item in wheelDiscVo.messageVo.grainPrintsId)
                {
                    if (item <= -1)
                    {
                        allSlotUnlocked = false;
                        break;
                    }
                }
                if (allSlotUnlocked)
                {
                    lunpanBg.SetSpriteName("ui_wy_0002_02");
                }
                else
                {
                    lunpanBg.SetSpriteName("ui_wy_0002_01");
                }
                middle_weinyin_Sprite.SetSpriteName(GetMiddleSpriteNameByType(selectWheelDiscId, allSlotUnlocked));
				
				//计算配置中的纹印等级阈值, 然后播放轮盘特效
				ShowWheelDiscEffectByWheelDiscLevel(wheelDiscVo);
            }
        }
    }
	
	/// <summary>
	/// 根据轮盘的纹印等级, 展示对应的轮盘特效
	/// </summary>
	/// <param name="wdVo"></param>
	private void ShowWheelDiscEffectByWheelDiscLevel(WheelDiscVo wdVo)
	{
		lunpan_effect_low.SetActive(false);
		lunpan_effect_intermediate.SetActive(false);
		lunpan_effect_advanced.SetActive(false);
		
		string curStr = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8305);
		string[] strs = curStr.Split(';');
		if (strs.Length != 3){
			LogUtil.LogError_sys("curconfig配置数据异常 id = 8305");
			return;
		}
        // Stricter than the unlocked test in RefreshWheelDisc: every slot must hold a print (id
        // above 0), so an unlocked but empty slot leaves all effects off.
        bool allSlotUnlocked = true;
        foreach (var item in wdVo.messageVo.grainPrintsId)
        {
            if (item <= 0)
            {
                allSlotUnlocked = false;
                break;
            }
        }
		if (wdVo != null && allSlotUnlocked)
		{
			int level1 = wdVo.ConvertWheelDiscLevelToGrainPrintLevel(this.curSelectWheelDiscType, GameUtil.IntParse(strs[0]));
			int level2 = wdVo.ConvertWheelDiscLevelToGrainPrintLevel(this.curSelectWheelDiscType, GameUtil.IntParse(strs[1]));
			int level3 = wdVo.ConvertWheelDiscLevelToGrainPrintLevel(this.curSelectWheelDiscType, GameUtil.IntParse(strs[2]));
			
			int wdGrainPrintLevel = wdVo.GetGrainPrintTotalLevel();
			// A conversion result of -1 stops here with all effects still hidden.
			if (level1 == -1 || level2 == -1 || level3 == -1)
            {
                LogUtil.LogError_sys("轮盘数据异常");
                return;
            }
			// The effects stack. If the thresholds convert to 10, 20 and 30, a total of 25 turns
			// on low and intermediate, and a total below 10 leaves all three hidden.
			if (wdGrainPrintLevel >= level1 && wdGrainPrintLevel < level2)
			{
				this.lunpan_effect_low.SetActive(true);
			}
			else if (wdGrainPrintLevel >= level2 && wdGrainPrintLevel < level3)
			{
				this.lunpan_effect_low.SetActive(true);
			 	this.lunpan_effect_intermediate.SetActive(true);
			}
			else if (wdGrainPrintLevel >= level3)
			{
				this.lunpan_effect_low.SetActive(true);
			 	this.lunpan_effect_intermediate.SetActive(true);
			 	this.lunpan_effect_advanced.SetActive(true);
			}
		}
	}

    /// <summary>
    /// Each wheel disc type has a pair of sprites, and "_02" is used once no slot is locked. A type
    /// outside the four cases yields string.Empty.
    /// </summary>
    private string GetMiddleSpriteNameByType(int type, bool allSlotUnlocked)
    {
        string spriteName = string.Empty;
        switch ((WheelDiscType)type)
        {
            case WheelDiscType.DivineTroops:
                spriteName = allSlotUnlocked ? "ui_wy_0011_02" : "ui_wy_0011_01";
                break;
            case WheelDiscType.BaoJia:
                spriteName = allSlotUnlocked ? "ui_wy_0012_02" : "ui_wy_0012_01";
                break;
            case WheelDiscType.DivineHorse:
                spriteName = allSlotUnlocked ? "ui_wy_0013_02" : "ui_wy_0013_01";
                break;
            case WheelDiscType.TreasureOrnament:
                spriteName = allSlotUnlocked ? "ui_wy_0014_02" : "ui_wy_0014_01";
                break;
            default:
                break;
        }
        return spriteName;
    }

    /// <summary>
    /// 展示当前的各种强度加成
    /// </summary>
    private void ShowAttributeInfo()
    {
        if (GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(curSelectWheelDiscType))
        {
            WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curSelectWheelDiscType];
            if (wheelDiscVo != null)
            {
                int totalLevel = wheelDiscVo.GetGrainPrintTotalLevel();
                List<AttributeInfo> infos = wheelDiscVo.GetUnLockAttributeList(totalLevel);
                scrollView_attribute.ClearItem();
                for (int i = 0; i < infos.Count; i++)
                {
                    ComponentAttributeItem item = scrollView_attribute.AddItem<ComponentAttributeItem>();
                    item.RefreshUI(infos[i]);
                }
                scrollView_attribute.Reposition();
            }
        }
    }

    /// <summary>
    /// 展示纹印属性
    /// </summary>
    private void ShowAttributeDescs(GrainPrintingConfigVo config, CScrollPanel scrollView)
    {
        if (config != null)
        {
            scrollView.ClearItem();
            foreach (var item in config.propertyAddDic)
            {
                //展示Desc
                string desc = GrainPrintingData.Ins.GetDesc(item.Key, item.Value);
                ComponentAttributeDescsView view = scrollView.AddItem<ComponentAttributeDescsView>();
                view.RefreshUI(desc, scrollView == scrollView_next ? "16bc0a" : "bebeb7");
                view.SetActive(true);
            }
            scrollView.Reposition();
        }
    }

    /// <summary>
    /// Fills the level-up side for curSelectGrainPrintId: current attributes, next-level attributes
    /// unless at max level, and the cost list. A print whose count has dropped to 0 shows the
    /// empty-info panel instead.
    /// </summary>
    public void ShowLevelUp()
    {
        if (GrainPrintingData.Ins.dicGrainPrintType_Vo.ContainsKey(curSelectGrainPrintId))
        {
            GrainPrintingVo grainPrintingVo = GrainPrintingData.Ins.dicGrainPrintType_Vo[curSelectGrainPrintId];
            GrainPrintingConfigVo grainPrintingConfig = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curSelectGrainPrintId);
            if (grainPrintingVo != null && grainPrintingVo.configVo != null && grainPrintingVo.messageVo != null
                                        && grainPrintingConfig != null && grainPrintingVo.messageVo.grainPrintingCount > 0)
            {
                go_info_empty.SetActive(false);
                this.go_wenyin_info.SetActive(true);
                lbl_next_name.SetActive(false);
                lbl_current_name.Text = grainPrintingVo.configVo.name;
                this.ShowAttributeDescs(grainPrintingConfig, scrollView_current);
                bool maxLevel = grainPrintingVo.IsMaxLevel();
                if (!maxLevel)
                {
                    // The next level is looked up as id + 1, so the config ids of one print's
                    // levels must be consecutive; for example, id 2005 reads its next level from
                    // 2006.
                    GrainPrintingConfigVo nextGrainPrint = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curSelectGrainPrintId + 1);
                    if (nextGrainPrint != null)
                    {
                        lbl_next_name.Text = nextGrainPrint.name;
                        this.ShowAttributeDescs(nextGrainPrint, scrollView_next);
                        sp_wenyin_image.SetSpriteName(nextGrainPrint.wenyinicon);
                        btn_wenyin_info.SetSpriteName("border_ty_0001_0" + nextGrainPrint.wenyinquality);
                        lbl_uplevel_wenyin_lv.Text = nextGrainPrint.wenyinlevel.ToString();
                    }
                }
                else
                {
                    // At max level the icon, frame and level show the current config, since there
                    // is no next one.
                    sp_wenyin_image.SetSpriteName(grainPrintingVo.configVo.wenyinicon);
                    btn_wenyin_info.SetSpriteName("border_ty_0001_0" + grainPrintingVo.configVo.wenyinquality);
                    lbl_uplevel_wenyin_lv.Text = grainPrintingVo.configVo.wenyinlevel.ToString();
                }
                lbl_next_name.SetActive(!maxLevel);
                scrollView_next.SetActive(!maxLevel);
                go_reinforce.SetActive(!maxLevel);
                go_empty.SetActive(maxLevel);
                btn_obj.SetActive(!maxLevel);
                // Each newly shown print starts from a multiplier of 1, so the coin cost below is
                // coinExpend for a single step.
                costDelta = 1;
                lbl_consume_count.Text = costDelta.ToString();
                scrollView_levelUp_cost.ClearItem();
                consumeItemDic.Clear();

                //消耗的纹印
                ComponentItemView grainPrintCost = scrollView_levelUp_cost.AddItem<ComponentItemView>();
                // Shows the owned count with expend as the last argument, so the view receives
                // both what the player has and what one upgrade takes.
                grainPrintCost.ShowItem(grainPrintingConfig.id, grainPrintingVo.messageVo.grainPrintingCount, 0.8f, string.Empty,grainPrintingConfig.expend);
                consumeItemDic.Add(grainPrintingConfig.id,grainPrintCost);
                //消耗银两
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null)
                {
                    ComponentItemView moneyView = scrollView_levelUp_cost.AddItem<ComponentItemView>();
                    // The coin cost shown is for a single step. ClickBtnAddOrReduce redraws it
                    // when the multiplier changes.
                    moneyView.ShowItem(1000002, grainPrintingConfig.coinExpend, 0.8f, string.Empty);
                    consumeItemDic.Add(1000002,moneyView);
                }
                scrollView_levelUp_cost.Reposition();
            }
            else
            {
                go_wenyin_info.SetActive(false);
                go_empty.SetActive(false);
                go_info_empty.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Blocks when the owned count is below one step's expend. The coin need is coinExpend *
    /// costDelta, for example 500 * 3 = 1500. CheckConsumeItemIsEnough gets the send callback and a
    /// second callback that closes this window.
    /// </summary>
    private void ClickBtnLevelUp(CButton source)
    {
        GrainPrintingVo grainPrintingVo = GrainPrintingData.Ins.dicGrainPrintType_Vo[curSelectGrainPrintId];
        if (grainPrintingVo != null && grainPrintingVo.configVo != null)
        {
            GrainPrintingConfigVo grainPrintingConfig = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curSelectGrainPrintId);
            if (grainPrintingConfig == null) return;
            if (grainPrintingConfig.expend > grainPrintingVo.messageVo.grainPrintingCount)
            {
                MediatorManager.Ins.OpenTipsMediator("升级所需纹印数量不足");
                return;
            }
            int needCoin = grainPrintingConfig.coinExpend * this.costDelta;
            MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
            {
                // A multiplier of 0 is sent as 1, so a request never asks for zero steps.
                GrainPrintingData.Ins.SendUpGradeGrainPrint(curSelectGrainPrintId, costDelta == 0 ? 1 : costDelta);
            }, 1000002, needCoin, () =>
            {
                this.Close();
            });
        }
    }

    /// <summary>
    /// On success, plays the sound and the effect on the upgrade icon, then colors the coin cost
    /// red when the role's coin is below coinExpend * costDelta. Only the coin entry is touched,
    /// and the loop stops once it is found.
    /// </summary>
    private void LevelUpGrainPrintSuccess(bool success)
    {
        if (success)
        {
            SoundManager.Ins.sePlayer.PlaySE("ui_baoshishengji");
			Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_shengjichenggong", this.sp_wenyin_image.tf, sp_wenyin_image.GetWidget(), 1.5f);
            foreach (var item in consumeItemDic)
            {
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null && item.Value.GetCurItemMessageVo() != null
                    && item.Value.GetCurItemMessageVo().itemId == 1000002)
                {
                    GrainPrintingConfigVo costConfig = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curSelectGrainPrintId);
                    if (costConfig != null && roleMessageVo != null && costConfig.coinExpend * costDelta > roleMessageVo.coin)
                    {
                        item.Value.lbl_item_num.Text = Const.GetColorString(Language.GetBigValueString(costConfig.coinExpend * costDelta), "dd3030");
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Changes the upgrade multiplier and redraws both cost views. If the owned count is below one
    /// expend, it returns without changing anything.
    /// </summary>
    private void ClickBtnAddOrReduce(CButton source)
    {
        GrainPrintingVo grainPrintingVo = GrainPrintingData.Ins.dicGrainPrintType_Vo[curSelectGrainPrintId];
        if (grainPrintingVo != null && grainPrintingVo.configVo != null && grainPrintingVo.messageVo != null)
        {
            if (grainPrintingVo.messageVo.grainPrintingCount < grainPrintingVo.configVo.expend)
            {
                return;
            }
            // Integer division gives the most steps the owned count covers: count 7 and expend 2
            // give 3. Add stops at that value, and reduce stops at 1.
            int maxReputation = grainPrintingVo.messageVo.grainPrintingCount / grainPrintingVo.configVo.expend;
            if (source == this.btn_add)
            {
                if (this.costDelta >= maxReputation)
                {
                    this.costDelta = maxReputation;
                }
                else
                {
                    this.costDelta++;
                }
            }
            else if (source == this.btn_reduce)
            {
                if (this.costDelta >= 2)
                {
                    this.costDelta--;
                }
                else
                {
                    this.costDelta = 1;
                }
            }
            lbl_consume_count.Text = costDelta.ToString();

            GrainPrintingConfigVo costConfig = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curSelectGrainPrintId);
            foreach (var item in consumeItemDic)
            {
                if (item.Key == 1000002)
                {
                    // The coin view is redrawn for the new multiplier and turned red when the
                    // total exceeds the role's coin, for example 500 * 3 = 1500 against 1200 coin.
                    item.Value.ShowItem(item.Key, this.costDelta == 1 ? costConfig.coinExpend : (costConfig.coinExpend * this.costDelta), 0.8f, string.Empty);
                    RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                    if (roleMessageVo != null && costConfig.coinExpend * costDelta > roleMessageVo.coin)
                    {
                        item.Value.lbl_item_num.Text = Const.GetColorString(Language.GetBigValueString(costConfig.coinExpend * costDelta), "dd3030");
                    }
                }
                else if (item.Key == this.curSelectGrainPrintId)
                {
                    // The grain print view keeps the owned count and is given expend * costDelta
                    // as the amount this request will use.
                    item.Value.ShowItem(costConfig.id, grainPrintingVo.messageVo.grainPrintingCount, 0.8f, string.Empty, this.costDelta == 1 ? costConfig.expend : costConfig.expend * costDelta);
                }
            }
        }
    }

    /// <summary>
    /// Pushes every grain print's message back through UpdateGrainPrint. Then, for each slot id of
    /// 1 or more, it plays the unlock effect on that slot's anchor and shows tip 333 with the wheel
    /// disc name and slot number. The sound plays once, however many slots were unlocked.
    /// </summary>
    public void UnLockSlotSuccess(int wheelDiscType, int[] slotId)
    {
        foreach (var item in GrainPrintingData.Ins.GetGrainPrintList())
        {
            GrainPrintingData.Ins.UpdateGrainPrint(item.messageVo);
        }
		
		for (int i = 0; i < slotId.Length; i++)
		{
			if (slotId[i] >= 1){
				// Slot ids start at 1, so id - 1 selects the anchor in slotList. Ids below 1 are
				// skipped by the check above.
				Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_jiefeng", this.slotList[slotId[i] - 1].tf, this.slotList[slotId[i] - 1].GetWidget(), 1f);
				string wheelDiscTypeName = GrainPrintingData.Ins.GetWheelDiscTypeName(wheelDiscType);
                TipsConfigVo tipsCfg = ConfigManager.Ins.Get<TipsConfigVo>(333);
                if (tipsCfg.text != null)
                {
                    MediatorManager.Ins.OpenTipsMediator(tipsCfg.text.Replace("%s1", wheelDiscTypeName).Replace("%s2", slotId[i].ToString()));
                }
			}
		}
        SoundManager.Ins.sePlayer.PlaySE("ui_baoshishengji");
    }
    #endregion
}
