/*
 * Drives the equipment forge window. Three function tabs (create, reinforce, star up) and four
 * equipment-type tabs decide which entries fill a scrollable list, and the selected entry's
 * details, costs and action button are drawn below it. In Create mode the list comes from
 * EquipConfigVo configuration and rows are keyed by config id. In the other modes it comes from
 * the player's owned equipment in EquipData and rows are keyed by equipment id; curSelectEquipId
 * follows the same convention. Checking a tab or row runs state-change callbacks that update
 * curFunctionType, curEquipType and curSelectEquipId, rebuild the list with ShowEquipList and
 * redraw with ShowEquipInfo, which hands off to ShowCreateInfo, ShowReinforceInfo or
 * ShowStarUpInfo. Buttons send create, level-up and star-up requests through EquipData, whose
 * updateEquipDelegate calls back into UpdateEquipInfo, and Update runs a timed reinforce sequence
 * while startReinforce is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipMediator : BaseMediator
{
	/// <summary>
	/// Widget references; each is assigned by GetCom from the loaded prefab and is null before Init
	/// runs.
	/// </summary>
	private CButton btn_help;
	private CButton btn_close;
	private CCheckbox cb_create;
	private CSprite sp_redpoint_create;
	private CCheckbox cb_reinforce;
	private CSprite sp_redpoint_reinforce;
	private CCheckbox cb_star_up;
	private CSprite sp_redpoint_star_up;
	private CCheckbox cb_weapon;
	private CLabel lbl_weapon;
	private CCheckbox cb_armor;
	private CLabel lbl_armor;
	private CCheckbox cb_horse;
	private CLabel lbl_horse;
	private CCheckbox cb_accessories;
	private CLabel lbl_accessories;
	private CScrollPanel spl_equip_list;
	private CGameObject go_equip_info;
	private CButton btn_equip_info;
	private CSprite sp_equip_image;
	private CLabel lbl_equip_name;
	private CGrid grid_equip_star;
	private CSprite sp_equip_star_01;
	private CSprite sp_equip_star_02;
	private CSprite sp_equip_star_03;
	private CSprite sp_equip_star_04;
	private CSprite sp_equip_star_05;
	/// <summary>
	/// Seconds the reinforce sequence runs in Update before the level-up request goes out; also
	/// passed as the time argument of the success effect in EquipReinforceSuccess.
	/// </summary>
	private const float REINFORCE_NEED_TIME	= 2.3f;
	private CGameObject go_attribute;
	private CGameObject go_current;
	private CLabel lbl_current_name;
	private CGrid grid_attribute_current;
	private CLabel lbl_current_atk;
	private CLabel lbl_current_def;
	private CLabel lbl_current_hp;
	private CGameObject go_arrow;
	private CGameObject go_next;
	private CLabel lbl_next_name;
	private CGrid grid_attribute_next;
	private CLabel lbl_next_atk;
	private CLabel lbl_next_def;
	private CLabel lbl_next_hp;
	private CGameObject go_create;
	private CButton btn_create_cost;
	private CSprite sp_create_cost_image;
	private CLabel lbl_create_cost;
	private CButton btn_create;
	private CLabel lbl_equip_create;
	private CLabel lbl_create_tips;
	private CGameObject go_reinforce;
	private CGameObject go_reinforce_effect_reinforcing;
	private CGameObject go_reinforce_effect_success;
	private CGameObject go_reinforce_effect_failed;
	private CGameObject go_reinforce_success_rate;
	private CLabel lbl_reinforce_success_rate;
	private CCheckbox cb_hammer_normal;
	private CSprite sp_hammer_normal;
	private CLabel lbl_hammer_normal_num;
	private CGameObject go_hammer_normal_tip;
	private CLabel lbl_hammer_normal_tip;
	private CCheckbox cb_hammer_advanced;
	private CSprite sp_hammer_advanced;
	private CLabel lbl_hammer_advanced_num;
	private CGameObject go_hammer_advanced_tip;
	private CLabel lbl_hammer_advanced_tip;
	private CGameObject go_reinforce_cost;
	private CLabel lbl_reinforce_cost;
	private CButton btn_reinforce;
	private CLabel lbl_reinforce_limit;
	private CGameObject go_star_up;
	private CGrid grid_star_up;
	private CGameObject go_star_up_cost;
	private CLabel lbl_star_up_cost;
	private CButton btn_star_up;
	private CLabel lbl_max_star_level;
	private CLabel lbl_star_up_tips;
	private CGameObject go_empty;
	/// <summary>
	/// The lbl_d_ labels only carry fixed captions, written once by InitDefault.
	/// </summary>
	private CLabel lbl_d_create;
	private CLabel lbl_d_reinforce;
	private CLabel lbl_d_starup;
	private CLabel lbl_d_curarr;
	private CLabel lbl_d_catk;
	private CLabel lbl_d_cdef;
	private CLabel lbl_d_chp;
	private CLabel lbl_d_narr;
	private CLabel lbl_d_natk;
	private CLabel lbl_d_ndef;
	private CLabel lbl_d_nhp;
	private CLabel lbl_d_cost;
	private CLabel lbl_d_breinforce;
	private CLabel lbl_d_emptytips;
	private CLabel lbl_d_successrate;
	private CLabel lbl_d_starupd;

	/// <summary>
	/// The five star sprites in order 01 to 05, filled in Init after GetCom and passed with
	/// grid_equip_star to EquipData.SetStar.
	/// </summary>
	private CSprite[] starArr = new CSprite[5];

	/// <summary>
	/// Checkbox groups: each tab or row checkbox joins one of these lists through SetGroup.
	/// equipCheckboxList is emptied on every list rebuild because its old rows are removed with the
	/// scroll panel items.
	/// </summary>
	private List<CCheckbox> functionCheckboxList = new List<CCheckbox>();
	private List<CCheckbox> equipTypeCheckboxList = new List<CCheckbox>();
	private List<CCheckbox> equipCheckboxList = new List<CCheckbox>();
	private List<CCheckbox> hammerCheckboxList = new List<CCheckbox>();
	/// <summary>
	/// Maps each list row's key to its view. In Create mode the key is an EquipConfigVo id,
	/// otherwise an owned equipment id. ShowEquipList clears and refills it, and OffestScrollview
	/// and EquipTypeStateChange treat its key order as the row order.
	/// </summary>
	private Dictionary<long, ComponentEquipView> dicEquipId_View = new Dictionary<long, ComponentEquipView>();

	/// <summary>
	/// Selected function tab; decides which source ShowEquipList reads, which section ShowEquipInfo
	/// draws and whether ReinforceHammerStateChange reacts at all.
	/// </summary>
	private EFunctionType curFunctionType;

	private EEquipType curEquipType = EEquipType.wuqi;
	/// <summary>
	/// Key of the selected row, with the same two meanings as the dictionary keys: a config id in
	/// Create mode (cast to int for config lookups and SendEquipForge) and an owned equipment id in
	/// Reinforce and StarUp. It starts at 0, and the Show methods return early whenever their
	/// lookup for it yields null.
	/// </summary>
	private long curSelectEquipId;
	/// <summary>
	/// Cost item id of the selected create entry, set by ShowCreateInfo (0 when the config's cost
	/// item has no ItemConfigVo) and opened by EquipCreateCostBtnClick.
	/// </summary>
	private int curEquipCreateCostItemId;
	/// <summary>
	/// Reinforce material chosen by the hammer checkboxes, silver when neither is checked. Its int
	/// value is sent with the level-up request and selects the probability column in
	/// UpdateReinforceSuccessRate.
	/// </summary>
	private EEquipReinforceType curReinforceType = EEquipReinforceType.silver;

	/// <summary>
	/// Timed reinforce state: while startReinforce is true, Update adds frame time to
	/// startReinforceTime until REINFORCE_NEED_TIME is reached; StopReinforce resets both.
	/// </summary>
	private bool startReinforce;
	private float startReinforceTime;

	/// <summary>
	/// Most recent UI effect instance; each new effect overwrites it, and StopEffect destroys
	/// whatever it holds last.
	/// </summary>
	private GameObject effectGameObject;

	public EquipMediator()
	{
	}

	/// <summary>
	/// Loads the window prefab by resource path; GetCom later reads its widgets out of it.
	/// </summary>
	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/equip/panel_equip");
	}

	/// <summary>
	/// Each lookup uses a "(Type)name" key and casts with as, so a widget absent from the prefab or
	/// of another type leaves its field null. GameObject entries are stored as returned, without a
	/// cast.
	/// </summary>
	protected override void GetCom()
	{
		btn_help = panel.GetCom("(Button)btn_help") as CButton;
		btn_close = panel.GetCom("(Button)btn_close") as CButton;

		cb_create = panel.GetCom("(Checkbox)cb_create") as CCheckbox;
		sp_redpoint_create = panel.GetCom("(Sprite)sp_redpoint_create") as CSprite;
		cb_reinforce = panel.GetCom("(Checkbox)cb_reinforce") as CCheckbox;
		sp_redpoint_reinforce = panel.GetCom("(Sprite)sp_redpoint_reinforce") as CSprite;
		cb_star_up = panel.GetCom("(Checkbox)cb_star_up") as CCheckbox;
		sp_redpoint_star_up = panel.GetCom("(Sprite)sp_redpoint_star_up") as CSprite;

		cb_weapon = panel.GetCom("(Checkbox)cb_weapon") as CCheckbox;
		lbl_weapon = panel.GetCom("(Label)lbl_weapon") as CLabel;
		cb_armor = panel.GetCom("(Checkbox)cb_armor") as CCheckbox;
		lbl_armor = panel.GetCom("(Label)lbl_armor") as CLabel;
		cb_horse = panel.GetCom("(Checkbox)cb_horse") as CCheckbox;
		lbl_horse = panel.GetCom("(Label)lbl_horse") as CLabel;
		cb_accessories = panel.GetCom("(Checkbox)cb_accessories") as CCheckbox;
		lbl_accessories = panel.GetCom("(Label)lbl_accessories") as CLabel;

		spl_equip_list = panel.GetCom("(ScrollPanel)spl_equip_list") as CScrollPanel;

		go_equip_info = panel.GetCom("(GameObject)go_equip_info");
		btn_equip_info = panel.GetCom("(Button)btn_equip_info") as CButton;
		sp_equip_image = panel.GetCom("(Sprite)sp_equip_image") as CSprite;
		lbl_equip_name = panel.GetCom("(Label)lbl_equip_name") as CLabel;
		grid_equip_star = panel.GetCom("(Grid)grid_equip_star") as CGrid;
		sp_equip_star_01 = panel.GetCom("(Sprite)sp_equip_star_01") as CSprite;
		sp_equip_star_02 = panel.GetCom("(Sprite)sp_equip_star_02") as CSprite;
		sp_equip_star_03 = panel.GetCom("(Sprite)sp_equip_star_03") as CSprite;
		sp_equip_star_04 = panel.GetCom("(Sprite)sp_equip_star_04") as CSprite;
		sp_equip_star_05 = panel.GetCom("(Sprite)sp_equip_star_05") as CSprite;

		go_attribute = panel.GetCom("(GameObject)go_attribute");
		go_current = panel.GetCom("(GameObject)go_current");
		lbl_current_name = panel.GetCom("(Label)lbl_current_name") as CLabel;
		grid_attribute_current = panel.GetCom("(Grid)grid_attribute_current") as CGrid;
		lbl_current_atk = panel.GetCom("(Label)lbl_current_atk") as CLabel;
		lbl_current_def = panel.GetCom("(Label)lbl_current_def") as CLabel;
		lbl_current_hp = panel.GetCom("(Label)lbl_current_hp") as CLabel;
		go_arrow = panel.GetCom("(GameObject)go_arrow");
		go_next = panel.GetCom("(GameObject)go_next");
		lbl_next_name = panel.GetCom("(Label)lbl_next_name") as CLabel;
		grid_attribute_next = panel.GetCom("(Grid)grid_attribute_next") as CGrid;
		lbl_next_atk = panel.GetCom("(Label)lbl_next_atk") as CLabel;
		lbl_next_def = panel.GetCom("(Label)lbl_next_def") as CLabel;
		lbl_next_hp = panel.GetCom("(Label)lbl_next_hp") as CLabel;

		go_create = panel.GetCom("(GameObject)go_create");
		btn_create_cost = panel.GetCom("(Button)btn_create_cost") as CButton;
		sp_create_cost_image = panel.GetCom("(Sprite)sp_create_cost_image") as CSprite;
		lbl_create_cost = panel.GetCom("(Label)lbl_create_cost") as CLabel;
		btn_create = panel.GetCom("(Button)btn_create") as CButton;
		lbl_equip_create = panel.GetCom("(Label)lbl_equip_create") as CLabel;
		lbl_create_tips = panel.GetCom("(Label)lbl_create_tips") as CLabel;

		go_reinforce = panel.GetCom("(GameObject)go_reinforce");
		go_reinforce_effect_reinforcing = panel.GetCom("(GameObject)go_reinforce_effect_reinforcing");
		go_reinforce_effect_success = panel.GetCom("(GameObject)go_reinforce_effect_success");
		go_reinforce_effect_failed = panel.GetCom("(GameObject)go_reinforce_effect_failed");
		go_reinforce_success_rate = panel.GetCom("(GameObject)go_reinforce_success_rate");
		lbl_reinforce_success_rate = panel.GetCom("(Label)lbl_reinforce_success_rate") as CLabel;
		cb_hammer_normal = panel.GetCom("(Checkbox)cb_hammer_normal") as CCheckbox;
		sp_hammer_normal = panel.GetCom("(Sprite)sp_hammer_normal") as CSprite;
		lbl_hammer_normal_num = panel.GetCom("(Label)lbl_hammer_normal_num") as CLabel;
		go_hammer_normal_tip = panel.GetCom("(GameObject)go_hammer_normal_tip");
		lbl_hammer_normal_tip = panel.GetCom("(Label)lbl_hammer_normal_tip") as CLabel;
		cb_hammer_advanced = panel.GetCom("(Checkbox)cb_hammer_advanced") as CCheckbox;
		sp_hammer_advanced = panel.GetCom("(Sprite)sp_hammer_advanced") as CSprite;
		lbl_hammer_advanced_num = panel.GetCom("(Label)lbl_hammer_advanced_num") as CLabel;
		go_hammer_advanced_tip = panel.GetCom("(GameObject)go_hammer_advanced_tip");
		lbl_hammer_advanced_tip = panel.GetCom("(Label)lbl_hammer_advanced_tip") as CLabel;
		go_reinforce_cost = panel.GetCom("(GameObject)go_reinforce_cost");
		lbl_reinforce_cost = panel.GetCom("(Label)lbl_reinforce_cost") as CLabel;
		btn_reinforce = panel.GetCom("(Button)btn_reinforce") as CButton;
		lbl_reinforce_limit = panel.GetCom("(Label)lbl_reinforce_limit") as CLabel;

		go_star_up = panel.GetCom("(GameObject)go_star_up");
		grid_star_up = panel.GetCom("(Grid)grid_star_up") as CGrid;
		go_star_up_cost = panel.GetCom("(GameObject)go_star_up_cost");
		lbl_star_up_cost = panel.GetCom("(Label)lbl_star_up_cost") as CLabel;
		btn_star_up = panel.GetCom("(Button)btn_star_up") as CButton;
		lbl_max_star_level = panel.GetCom("(Label)lbl_max_star_level") as CLabel;
		lbl_star_up_tips = panel.GetCom("(Label)lbl_star_up_tips") as CLabel;

		go_empty = panel.GetCom("(GameObject)go_empty");

		lbl_d_create = panel.GetCom("(Label)lbl_d_create") as CLabel;
		lbl_d_reinforce = panel.GetCom("(Label)lbl_d_reinforce") as CLabel;
		lbl_d_starup = panel.GetCom("(Label)lbl_d_starup") as CLabel;
		lbl_d_curarr = panel.GetCom("(Label)lbl_d_curarr") as CLabel;
		lbl_d_catk = panel.GetCom("(Label)lbl_d_catk") as CLabel;
		lbl_d_cdef = panel.GetCom("(Label)lbl_d_cdef") as CLabel;
		lbl_d_chp = panel.GetCom("(Label)lbl_d_chp") as CLabel;
		lbl_d_narr = panel.GetCom("(Label)lbl_d_narr") as CLabel;
		lbl_d_natk = panel.GetCom("(Label)lbl_d_natk") as CLabel;
		lbl_d_ndef = panel.GetCom("(Label)lbl_d_ndef") as CLabel;
		lbl_d_nhp = panel.GetCom("(Label)lbl_d_nhp") as CLabel;
		lbl_d_cost = panel.GetCom("(Label)lbl_d_cost") as CLabel;
		lbl_d_breinforce = panel.GetCom("(Label)lbl_d_breinforce") as CLabel;
		lbl_d_emptytips = panel.GetCom("(Label)lbl_d_emptytips") as CLabel;
		lbl_d_successrate = panel.GetCom("(Label)lbl_d_successrate") as CLabel;
		lbl_d_starupd = panel.GetCom("(Label)lbl_d_starupd") as CLabel;
	}

	/// <summary>
	/// Fetches widgets, writes fixed captions, fills starArr and wires every checkbox and button to
	/// its handler.
	/// </summary>
	protected override void Init()
	{
		// Order matters: widgets must exist before InitDefault writes their texts and before
		// starArr and the callbacks below use them.
		GetCom();
		SetFix(58);
		InitDefault();

		starArr[0] = sp_equip_star_01;
		starArr[1] = sp_equip_star_02;
		starArr[2] = sp_equip_star_03;
		starArr[3] = sp_equip_star_04;
		starArr[4] = sp_equip_star_05;

		//a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
		functionCheckboxList.Clear();
		equipTypeCheckboxList.Clear();
		hammerCheckboxList.Clear();
		// Function tabs: each joins functionCheckboxList, reports state changes to
		// FunctionStateChange and clicks to ClickCheckbox, which only notifies the assistant.
		cb_create.SetGroup(functionCheckboxList);
		cb_create.SetStateChange(FunctionStateChange);
		cb_create.SetOnClick(ClickCheckbox);
		cb_reinforce.SetGroup(functionCheckboxList);
		cb_reinforce.SetStateChange(FunctionStateChange);
		cb_reinforce.SetOnClick(ClickCheckbox);
		cb_star_up.SetGroup(functionCheckboxList);
		cb_star_up.SetStateChange(FunctionStateChange);
		cb_star_up.SetOnClick(ClickCheckbox);

		// Equipment-type tabs share their own group and only report state changes; they have no
		// click handler.
		cb_weapon.SetGroup(equipTypeCheckboxList);
		cb_weapon.SetStateChange(EquipTypeStateChange);
		cb_armor.SetGroup(equipTypeCheckboxList);
		cb_armor.SetStateChange(EquipTypeStateChange);
		cb_horse.SetGroup(equipTypeCheckboxList);
		cb_horse.SetStateChange(EquipTypeStateChange);
		cb_accessories.SetGroup(equipTypeCheckboxList);
		cb_accessories.SetStateChange(EquipTypeStateChange);

		// canEmpty is set on both hammer checkboxes; with neither checked
		// ReinforceHammerStateChange falls back to silver. Clicks and state changes go to separate
		// handlers: clicks check the item stock, state changes recompute the reinforce type.
		cb_hammer_normal.canEmpty = true;
		cb_hammer_normal.SetGroup(hammerCheckboxList);
		cb_hammer_normal.SetOnClick(NormalHammerBtnClick);
		cb_hammer_normal.SetStateChange(ReinforceHammerStateChange);
		cb_hammer_advanced.canEmpty = true;
		cb_hammer_advanced.SetGroup(hammerCheckboxList);
		cb_hammer_advanced.SetOnClick(AdvancedHammerBtnClick);
		cb_hammer_advanced.SetStateChange(ReinforceHammerStateChange);

		btn_help.SetClickDelegate(HelpBtnClick);
		// Close is passed directly as the close button's delegate.
		btn_close.SetClickDelegate(Close);
		btn_equip_info.SetClickDelegate(EquipInfoBtnClick);
		btn_create_cost.SetClickDelegate(EquipCreateCostBtnClick);
		btn_create.SetClickDelegate(EquipCreateBtnClick);
		btn_reinforce.SetClickDelegate(EquipReinforceBtnClick);
		btn_star_up.SetClickDelegate(EquipStarUpBtnClick);

		// Plays the help button's UI effect, anchored on the button's transform and widget.
		Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f, false);
	}

	/// <summary>
	/// Writes the fixed captions from language ids; the current and next attribute columns share
	/// ids 671 to 673 for their three stat captions.
	/// </summary>
	private void InitDefault()
	{
		lbl_d_create.Text = Language.GetTextByLanguageId(667);
		lbl_d_reinforce.Text = Language.GetTextByLanguageId(668);
		lbl_d_starup.Text = Language.GetTextByLanguageId(669);
		lbl_weapon.Text = Language.GetTextByLanguageId(584);
		lbl_armor.Text = Language.GetTextByLanguageId(474);
		lbl_horse.Text = Language.GetTextByLanguageId(476);
		lbl_accessories.Text =Language.GetTextByLanguageId(475);
		lbl_d_curarr.Text = Language.GetTextByLanguageId(670);
		lbl_d_catk.Text = Language.GetTextByLanguageId(671);
		lbl_d_cdef.Text = Language.GetTextByLanguageId(672);
		lbl_d_chp.Text = Language.GetTextByLanguageId(673);
		lbl_d_narr.Text = Language.GetTextByLanguageId(674);
		lbl_d_natk.Text = Language.GetTextByLanguageId(671);
		lbl_d_ndef.Text = Language.GetTextByLanguageId(672);
		lbl_d_nhp.Text = Language.GetTextByLanguageId(673);
		lbl_d_cost.Text = Language.GetTextByLanguageId(675);
		lbl_d_breinforce.Text = Language.GetTextByLanguageId(668);
		lbl_d_emptytips.Text = Language.GetTextByLanguageId(676);
		lbl_d_successrate.Text = Language.GetTextByLanguageId(1518);
		lbl_d_starupd.Text = Language.GetTextByLanguageId(669);
	}

	/// <summary>
	/// Resets all selection and reinforce state, subscribes to equipment updates and ends with the
	/// Create tab selected.
	/// </summary>
	protected override void FirstOpen()
	{
		dicEquipId_View.Clear();
		curEquipType = EEquipType.wuqi;
		curFunctionType = EFunctionType.Create;
		curReinforceType = EEquipReinforceType.silver;
		curSelectEquipId = 0;
		curEquipCreateCostItemId = 0;

		startReinforce = false;
		startReinforceTime = 0;
		effectGameObject = null;

		// From here on every EquipData equipment update calls UpdateEquipInfo with the changed id;
		// each FirstOpen call adds one more subscription.
		EquipData.Ins.updateEquipDelegate += UpdateEquipInfo;

		// Both tip labels get the same configured text when config 112 exists; otherwise they keep
		// their prefab text.
		TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(112);
		if (tipsConfigVo != null)
		{
			lbl_create_tips.Text = tipsConfigVo.text;
			lbl_star_up_tips.Text = tipsConfigVo.text;
		}

		// Leaves the Create tab and the weapon type tab checked.
		SetCurEFunctionType(EFunctionType.Create);
	}

	/// <summary>
	/// Clears the new flag on every owned equipment, rebuilds list and detail, then applies any
	/// selection left in EquipInfoMediator.CurSelectEquipVo: CheckTabs switches the tabs for it and
	/// CheckItem selects and scrolls to its row. A null selection makes both helpers do nothing.
	/// </summary>
	public override void Open()
	{
		base.Open();
		List<EquipVo> equipList = EquipData.Ins.GetEquipList();
		for (int i = 0; i < equipList.Count; i++)
		{
			equipList[i].isNew = false;
		}

		ShowEquipList();
		ShowEquipInfo();

		EquipVo curSelectEquipVo = MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().CurSelectEquipVo;
		CheckTabs(curSelectEquipVo);
		CheckItem(curSelectEquipVo);
	}

	/// <summary>
	/// Opens the window and preselects a create entry: ShowForgeTab picks the type tab from
	/// equipType (1 to 4) and CheckCreateItem checks rows whose first army type equals jobType.
	/// Other equipType values leave the type tab as it was.
	/// </summary>
	public void OpenToCreate(int equipType, int jobType)
	{
		Open();
		ShowForgeTab(equipType);
		CheckCreateItem(jobType);
	}

	/// <summary>
	/// Picks the function tab for an equipment handed over from elsewhere: below its rarity's
	/// reinforce limit it goes to Reinforce, at or above it to StarUp. With a limit of 10,
	/// strengthenLevel 7 selects Reinforce and 10 selects StarUp. curFunctionType is also assigned
	/// directly, then the type tab follows the equipment's config type.
	/// </summary>
	private void CheckTabs(EquipVo curSelectEquipVo)
	{
		if (curSelectEquipVo != null)
		{
			if (curSelectEquipVo.messageVo.strengthenLevel < EquipData.Ins.GetRareReinforceLimit(curSelectEquipVo.configVo.eEquipRare))
			{
				cb_reinforce.IsChecked = true;
				curFunctionType = EFunctionType.Reinforce;
			}
			else
			{
				cb_star_up.IsChecked = true;
				curFunctionType = EFunctionType.StarUp;
			}

			ShowForgeTab(curSelectEquipVo.configVo.type);
		}
	}

	/// <summary>
	/// Maps 1 to weapon, 2 to armor, 3 to horse and 4 to accessories; any other value checks no
	/// tab.
	/// </summary>
	private void ShowForgeTab(int equipType)
	{
		switch (equipType)
		{
			case 1:
				cb_weapon.IsChecked = true;
				break;
			case 2:
				cb_armor.IsChecked = true;
				break;
			case 3:
				cb_horse.IsChecked = true;
				break;
			case 4:
				cb_accessories.IsChecked = true;
				break;
		}
	}

	/// <summary>
	/// Does nothing when the list has zero or one rows. Otherwise every row whose config's first
	/// army type equals jobType is checked and scrolled to; with several matches each one
	/// recomputes the drag offset, so the last match decides the final scroll position. Each row's
	/// eArmyTypeList needs at least one entry for the index 0 read.
	/// </summary>
	private void CheckCreateItem(int jobType)
	{
		if (dicEquipId_View.Count <= 1)
		{
			return;
		}

		foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
		{
			if ((int)kvp.Value.curEquipConfigVo.eArmyTypeList[0] == jobType)
			{
				CCheckbox cb = kvp.Value.cb_equip;
				cb.IsChecked = true;
				OffestScrollview(kvp.Value.curEquipConfigVo.id, cb.GetWidget().height);
			}
		}
	}

	/// <summary>
	/// Selects and scrolls to the handed-over equipment's row if the current list holds it, then
	/// clears EquipInfoMediator.CurSelectEquipVo so the next Open does not jump there again. When
	/// the row is absent the handed-over value stays in place.
	/// </summary>
	private void CheckItem(EquipVo curSelectEquipVo)
	{
		if (curSelectEquipVo != null && dicEquipId_View.ContainsKey(curSelectEquipVo.id))
		{
			CCheckbox cb = dicEquipId_View[curSelectEquipVo.id].cb_equip;
			cb.IsChecked = true;
			OffestScrollview(curSelectEquipVo.id, cb.GetWidget().height);

			MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().CurSelectEquipVo = null;
		}
	}

	private void OffestScrollview(long curSelectEquipID, float itemHeight)
	{
		List<long> keys = new List<long>(dicEquipId_View.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			if (keys[i] == curSelectEquipID)
			{
				int line = i + 1;
				if (line > 3)
				{
					spl_equip_list.dragOffset = new Vector2(0, (line - 3) * -itemHeight);
				}
				break;
			}
		}
	}

	/// <summary>
	/// While a reinforce sequence runs, accumulates frame time; once REINFORCE_NEED_TIME is reached
	/// it ends the sequence and sends one level-up request for the selected equipment with the
	/// current reinforce type.
	/// </summary>
	public override void Update(float deltaTime)
	{
		if (startReinforce)
		{
			startReinforceTime += deltaTime;
			if (startReinforceTime >= REINFORCE_NEED_TIME)
			{
				// StopReinforce clears startReinforce before the request goes out, so later frames
				// do not send it again.
				StopReinforce();
				EquipData.Ins.SendEquipLevelUpReq(curSelectEquipId, (int)curReinforceType);
			}
		}
	}

	private void HelpBtnClick(CButton source)
	{
		// Opens a popup with the equip help entry, titled with language text 427.
		MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.equip, null, string.Empty, Language.GetTextByLanguageId(427), 22);
	}

	/// <summary>
	/// Reacts only when a function tab becomes checked: it records the function type and then
	/// checks the weapon type tab, so changing function resets the type tab to weapon.
	/// </summary>
	private void FunctionStateChange(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			if (checkbox == cb_create)
			{
				curFunctionType = EFunctionType.Create;
			}
			else if (checkbox == cb_reinforce)
			{
				curFunctionType = EFunctionType.Reinforce;
			}
			else if (checkbox == cb_star_up)
			{
				curFunctionType = EFunctionType.StarUp;
			}

			cb_weapon.IsChecked = true;
		}
	}

	/// <summary>
	/// Tells the assistant which function tab was clicked; it changes no window state.
	/// </summary>
	private void ClickCheckbox(CCheckbox source)
	{
		if (source == cb_create)
		{
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Fogging);
		}
		else if (source == cb_reinforce)
		{
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Strengthen);
		}
		else if (source == cb_star_up)
		{
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.UpStars);
		}
	}

	/// <summary>
	/// When a type tab becomes checked, records the type, gives its label one color and the other
	/// three labels another, and rebuilds the list. It then checks the first row in key order, or
	/// shows the empty panel and hides the info panel when the type has no rows.
	/// </summary>
	private void EquipTypeStateChange(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			if (checkbox == cb_weapon)
			{
				curEquipType = EEquipType.wuqi;
				lbl_weapon.SetColor(Const.GetColor("FBECC8"));
				lbl_armor.SetColor(Const.GetColor("B2915D"));
				lbl_horse.SetColor(Const.GetColor("B2915D"));
				lbl_accessories.SetColor(Const.GetColor("B2915D"));
			}
			else if (checkbox == cb_armor)
			{
				curEquipType = EEquipType.kuijia;
				lbl_weapon.SetColor(Const.GetColor("B2915D"));
				lbl_armor.SetColor(Const.GetColor("FBECC8"));
				lbl_horse.SetColor(Const.GetColor("B2915D"));
				lbl_accessories.SetColor(Const.GetColor("B2915D"));
			}
			else if (checkbox == cb_horse)
			{
				curEquipType = EEquipType.zuoqi;
				lbl_weapon.SetColor(Const.GetColor("B2915D"));
				lbl_armor.SetColor(Const.GetColor("B2915D"));
				lbl_horse.SetColor(Const.GetColor("FBECC8"));
				lbl_accessories.SetColor(Const.GetColor("B2915D"));
			}
			else if (checkbox == cb_accessories)
			{
				curEquipType = EEquipType.shipin;
				lbl_weapon.SetColor(Const.GetColor("B2915D"));
				lbl_armor.SetColor(Const.GetColor("B2915D"));
				lbl_horse.SetColor(Const.GetColor("B2915D"));
				lbl_accessories.SetColor(Const.GetColor("FBECC8"));
			}

			// ShowEquipList reads curFunctionType and curEquipType, so both must be set before it
			// runs.
			ShowEquipList();

			if (dicEquipId_View.Count > 0)
			{
				go_equip_info.SetActive(true);
				go_empty.SetActive(false);

				// Only the first entry is checked; the loop exits right after it.
				foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
				{
					kvp.Value.cb_equip.IsChecked = true;
					break;
				}
			}
			else
			{
				go_equip_info.SetActive(false);
				go_empty.SetActive(true);
			}
		}
	}

	/// <summary>
	/// When a row becomes checked, finds it by its checkbox, stores its key as curSelectEquipId,
	/// unchecks both hammer checkboxes so a hammer choice made on another row is not kept, and
	/// redraws the detail panel.
	/// </summary>
	private void EquipSelectStateChange(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
			{
				if (kvp.Value.cb_equip == checkbox)
				{
					curSelectEquipId = kvp.Key;
					cb_hammer_normal.IsChecked = false;
					cb_hammer_advanced.IsChecked = false;
					ShowEquipInfo();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Ignored outside the Reinforce tab. The normal hammer wins if both are checked, and neither
	/// means silver. Each hammer's tip text switches between language ids 428 (checked) and 429
	/// (unchecked), and the displayed success rate is recomputed for the new type.
	/// </summary>
	private void ReinforceHammerStateChange(CCheckbox checkbox, bool state)
	{
		if (curFunctionType != EFunctionType.Reinforce)
		{
			return;
		}

		if (cb_hammer_normal.IsChecked)
		{
			curReinforceType = EEquipReinforceType.hammer_normal;
		}
		else if (cb_hammer_advanced.IsChecked)
		{
			curReinforceType = EEquipReinforceType.hammer_advanced;
		}
		else
		{
			curReinforceType = EEquipReinforceType.silver;
		}

		if (cb_hammer_normal.IsChecked)
		{
			lbl_hammer_normal_tip.Text = Language.GetTextByLanguageId(428);
		}
		else
		{
			lbl_hammer_normal_tip.Text = Language.GetTextByLanguageId(429);
		}

		if (cb_hammer_advanced.IsChecked)
		{
			lbl_hammer_advanced_tip.Text = Language.GetTextByLanguageId(428);
		}
		else
		{
			lbl_hammer_advanced_tip.Text = Language.GetTextByLanguageId(429);
		}

		UpdateReinforceSuccessRate();
	}

	/// <summary>
	/// Reads the held count of item 1040101, counting a missing item as zero; with none held it
	/// opens that item's info window. Clicks with stock available do nothing here.
	/// </summary>
	private void NormalHammerBtnClick(CCheckbox source)
	{
		int num = 0;
		ItemVo itemVo = ItemData.Ins.GetItem(1040101);
		if (itemVo != null)
		{
			num = itemVo.messageVo.itemNum;
		}
		if (num <= 0)
		{
			MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(1040101);
		}
	}

	/// <summary>
	/// Same as NormalHammerBtnClick, for item 1040102.
	/// </summary>
	private void AdvancedHammerBtnClick(CCheckbox source)
	{
		int num = 0;
		ItemVo itemVo = ItemData.Ins.GetItem(1040102);
		if (itemVo != null)
		{
			num = itemVo.messageVo.itemNum;
		}
		if (num <= 0)
		{
			MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(1040102);
		}
	}

	/// <summary>
	/// Chooses the info lookup by tab, because curSelectEquipId is a config id in Create and an
	/// owned equipment id otherwise: Create passes the EquipConfigVo, Reinforce and StarUp pass the
	/// EquipVo.
	/// </summary>
	private void EquipInfoBtnClick(CButton source)
	{
		switch (curFunctionType)
		{
			case EFunctionType.Create:
				EquipConfigVo equipConfigVo = ConfigManager.Ins.Get<EquipConfigVo>((int)curSelectEquipId);
				MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(equipConfigVo);
				break;
			case EFunctionType.Reinforce:
			case EFunctionType.StarUp:
				EquipVo equipVo = EquipData.Ins.GetEquip(curSelectEquipId);
				MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(equipVo);
				break;
		}
	}

	/// <summary>
	/// Opens info for the cost item last drawn by ShowCreateInfo; with no cost item it passes 0.
	/// </summary>
	private void EquipCreateCostBtnClick(CButton source)
	{
		MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(curEquipCreateCostItemId);
	}

	/// <summary>
	/// Sends the forge request with the selected config id cast to int.
	/// </summary>
	private void EquipCreateBtnClick(CButton source)
	{
		EquipData.Ins.SendEquipForge((int)curSelectEquipId);
	}

	/// <summary>
	/// Sends the level-up request at once for the selected equipment, passing curReinforceType as
	/// an int.
	/// </summary>
	private void EquipReinforceBtnClick(CButton source)
	{
		if (curReinforceType == EEquipReinforceType.hammer_advanced)
		{
			EquipData.Ins.SendEquipLevelUpReq(curSelectEquipId, (int)curReinforceType);
		}
		else
		{
			EquipData.Ins.SendEquipLevelUpReq(curSelectEquipId, (int)curReinforceType);
		}
	}

	/// <summary>
	/// Sends the star-up request for the selected owned equipment.
	/// </summary>
	private void EquipStarUpBtnClick(CButton source)
	{
		EquipData.Ins.SendEquipStarUp(curSelectEquipId);
	}

	/// <summary>
	/// Opens the window first if it is closed, then checks the requested function tab and the
	/// weapon type tab; a state not matched below only opens the window.
	/// </summary>
	public void SetCurEFunctionType(EFunctionType state)
	{
		if (!IsOpen)
		{
			Open();
		}

		if (state == EFunctionType.Create)
		{
			cb_create.IsChecked = true;
			cb_weapon.IsChecked = true;
		}
		else if (state == EFunctionType.Reinforce)
		{
			cb_reinforce.IsChecked = true;
			cb_weapon.IsChecked = true;
		}
		else if (state == EFunctionType.StarUp)
		{
			cb_star_up.IsChecked = true;
			cb_weapon.IsChecked = true;
		}
	}

	/// <summary>
	/// Removes all rows, empties the row checkbox group and the id map, then adds one row per
	/// matching entry. Create lists configs of the current type with a nonzero costItemId, keyed by
	/// config id; other tabs list owned equipment of the current type, keyed by equipment id.
	/// Dictionary.Add throws on a repeated key, so ids must be unique within one list. Red points
	/// are refreshed last because RefreshRedPoint walks dicEquipId_View.
	/// </summary>
	private void ShowEquipList()
	{
		spl_equip_list.ClearItem();
		equipCheckboxList.Clear();
		dicEquipId_View.Clear();
		if (curFunctionType == EFunctionType.Create)
		{
			List<EquipConfigVo> equipConfigList = ConfigManager.Ins.GetList<EquipConfigVo>();
			for (int i = 0; i < equipConfigList.Count; i++)
			{
				EquipConfigVo equipConfigVo = equipConfigList[i];
				if (equipConfigVo.eEquipType == curEquipType && equipConfigVo.costItemId != 0)
				{
					ComponentEquipView cp_equipView = spl_equip_list.AddItem<ComponentEquipView>();
					cp_equipView.cb_equip.SetGroup(equipCheckboxList);
					cp_equipView.cb_equip.SetStateChange(EquipSelectStateChange);
					cp_equipView.UpdateEquipInfo(equipConfigVo);
					dicEquipId_View.Add(equipConfigVo.id, cp_equipView);
				}
			}
		}
		else
		{
			List<EquipVo> equipList = EquipData.Ins.GetEquipList();
			for (int i = 0; i < equipList.Count; i++)
			{
				EquipVo equipVo = equipList[i];
				if (equipVo.configVo.eEquipType == curEquipType)
				{
					ComponentEquipView cp_equipView = spl_equip_list.AddItem<ComponentEquipView>();
					cp_equipView.cb_equip.SetGroup(equipCheckboxList);
					cp_equipView.cb_equip.SetStateChange(EquipSelectStateChange);
					cp_equipView.UpdateEquipInfo(equipVo);
					dicEquipId_View.Add(equipVo.id, cp_equipView);
				}
			}
		}

		spl_equip_list.Reposition(true);
		RefreshRedPoint();
	}

	/// <summary>
	/// Handler for EquipData.updateEquipDelegate: redraws the changed row if it is in the current
	/// list, then always redraws the detail panel and red points so costs and markers reflect the
	/// new data.
	/// </summary>
	private void UpdateEquipInfo(long id)
	{
		if (dicEquipId_View.ContainsKey(id))
		{
			EquipVo equipVo = EquipData.Ins.GetEquip(id);
			dicEquipId_View[id].UpdateEquipInfo(equipVo);
		}
		ShowEquipInfo();
		RefreshRedPoint();
	}

	/// <summary>
	/// Stops any running effect and hides all four section roots, then the method for the current
	/// tab shows its own. When that method returns early for a missing selection, every section
	/// stays hidden.
	/// </summary>
	private void ShowEquipInfo()
	{
		StopEffect();

		go_create.SetActive(false);
		go_attribute.SetActive(false);
		go_reinforce.SetActive(false);
		go_star_up.SetActive(false);

		if (curFunctionType == EFunctionType.Create)
		{
			ShowCreateInfo();
		}
		else if (curFunctionType == EFunctionType.Reinforce)
		{
			ShowReinforceInfo();
		}
		else if (curFunctionType == EFunctionType.StarUp)
		{
			ShowStarUpInfo();
		}
	}

	/// <summary>
	/// Draws the create panel for the selected config id; returns without showing it when the
	/// config lookup returns null.
	/// </summary>
	private void ShowCreateInfo()
	{
		EquipConfigVo equipConfigVo = ConfigManager.Ins.Get<EquipConfigVo>((int)curSelectEquipId);
		if (equipConfigVo == null)
		{
			return;
		}

		go_create.SetActive(true);
		sp_equip_image.SetSpriteName(equipConfigVo.icon);
		lbl_equip_name.Text = equipConfigVo.name;
		lbl_equip_name.SetColor(Const.GetRareColor(equipConfigVo.eEquipRare));
		// The frame sprite name ends in the rarity's int value, so rarity 3 gives
		// "border_ty_0001_03".
		btn_equip_info.SetSpriteName("border_ty_0001_0" + (int)equipConfigVo.eEquipRare);

		EquipData.Ins.SetStar(starArr, grid_equip_star, equipConfigVo.star_level);

		ItemConfigVo costItemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(equipConfigVo.costItemId);
		if (costItemConfigVo != null)
		{
			curEquipCreateCostItemId = costItemConfigVo.id;
			sp_create_cost_image.SetSpriteName(costItemConfigVo.icon);
			int num = 0;
			ItemVo itemVo = ItemData.Ins.GetItem(equipConfigVo.costItemId);
			if (itemVo != null)
			{
				num = itemVo.messageVo.itemNum;
			}
			// Enough stock shows held/needed in one color, enables the button and hides the tip;
			// otherwise the held count gets another color, the button is disabled and the tip
			// shown. Example: 3 held and 5 needed give "[F10000]3[-][BEBBA7]/5".
			if (num >= equipConfigVo.costItemNum)
			{
				lbl_create_cost.Text = "[BEBBA7]" + num + "/" + equipConfigVo.costItemNum;
				btn_create.SetEnable(true);
				lbl_create_tips.SetActive(false);
			}
			else
			{
				lbl_create_cost.Text = "[F10000]" + num + "[-][BEBBA7]/" + equipConfigVo.costItemNum;
				btn_create.SetEnable(false);
				lbl_create_tips.SetActive(true);
			}
		}
		else
		{
			// Without a known cost item the cost icon and count are hidden, the cost id is 0 and
			// forging is disabled.
			curEquipCreateCostItemId = 0;
			sp_create_cost_image.SetActive(false);
			lbl_create_cost.SetActive(false);
			btn_create.SetEnable(false);
			lbl_create_tips.SetActive(false);
		}
	}

	/// <summary>
	/// Draws the reinforce panel for the selected owned equipment, returning with everything hidden
	/// if the equipment or its levelConfigVo is missing. At or above the rarity's reinforce limit
	/// it shows the limit text and hides the hammers, cost and button; otherwise it fills hammer
	/// counts, success rate and silver cost.
	/// </summary>
	private void ShowReinforceInfo()
	{
		EquipVo equipVo = EquipData.Ins.GetEquip(curSelectEquipId);
		if (equipVo == null)
		{
			return;
		}
		if (equipVo.levelConfigVo == null)
		{
			return;
		}

		go_attribute.SetActive(true);
		go_reinforce.SetActive(true);

		sp_equip_image.SetSpriteName(equipVo.configVo.icon);
		// Strengthen level 0 shows the plain name; level 3 appends " +3".
		if (equipVo.messageVo.strengthenLevel == 0)
		{
			lbl_equip_name.Text = equipVo.configVo.name;
		}
		else
		{
			lbl_equip_name.Text = equipVo.configVo.name + " +" + equipVo.messageVo.strengthenLevel;
		}
		lbl_equip_name.SetColor(Const.GetRareColor(equipVo.levelConfigVo.eEquipRare));
		btn_equip_info.SetSpriteName("border_ty_0001_0" + (int)equipVo.levelConfigVo.eEquipRare);

		EquipData.Ins.SetStar(starArr, grid_equip_star, equipVo.levelConfigVo.star_level);

		// Current stats multiply base atk, def and hp by the level value plus the current
		// reinforce value when there is one, then truncate to int. Example: atk 50, level value
		// 1.2 and reinforce value 0.3 give 50 x 1.5 = 75.
		float value = equipVo.levelConfigVo.value;
		lbl_current_name.Text = string.Empty;
		if (equipVo.reinforceConfigVo != null)
		{
			value = equipVo.levelConfigVo.value + equipVo.reinforceConfigVo.value;
		}
		float lbl_current_atk = equipVo.configVo.atk * value;
		float lbl_current_def = equipVo.configVo.def * value;
		float lbl_current_hp = equipVo.configVo.hp * value;
		this.lbl_current_atk.Text = ((int)lbl_current_atk).ToString();
		this.lbl_current_def.Text = ((int)lbl_current_def).ToString();
		this.lbl_current_hp.Text = ((int)lbl_current_hp).ToString();

		// The next preview uses the reinforce config for strengthenLevel + 1 with the current
		// level value; without such a config the next column and arrow are hidden.
		EquipReinforceConfigVo nextEquipReinforceConfigVo = ConfigManager.Ins.Get<EquipReinforceConfigVo>(equipVo.messageVo.strengthenLevel + 1);
		if (nextEquipReinforceConfigVo != null)
		{
			go_next.SetActive(true);
			go_arrow.SetActive(true);
			float value2 = equipVo.levelConfigVo.value + nextEquipReinforceConfigVo.value;
			lbl_next_name.Text = string.Empty;
			float lbl_next_atk = equipVo.configVo.atk * value2;
			float lbl_next_def = equipVo.configVo.def * value2;
			float lbl_next_hp = equipVo.configVo.hp * value2;

			this.lbl_next_atk.Text = ((int)lbl_next_atk).ToString();
			this.lbl_next_def.Text = ((int)lbl_next_def).ToString();
			this.lbl_next_hp.Text = ((int)lbl_next_hp).ToString();
		}
		else
		{
			go_next.SetActive(false);
			go_arrow.SetActive(false);
		}

		if (equipVo.messageVo.strengthenLevel >= EquipData.Ins.GetRareReinforceLimit(equipVo.configVo.eEquipRare))
		{
			lbl_reinforce_limit.Text = EquipData.Ins.GetRareReinforceLimitDesc(equipVo.configVo.eEquipRare);
			lbl_reinforce_limit.SetActive(true);
			go_reinforce_success_rate.SetActive(false);
			cb_hammer_normal.SetActive(false);
			cb_hammer_advanced.SetActive(false);
			go_reinforce_cost.SetActive(false);
			btn_reinforce.SetActive(false);
		}
		else
		{
			lbl_reinforce_limit.SetActive(false);
			go_reinforce_success_rate.SetActive(true);
			cb_hammer_normal.SetActive(true);
			cb_hammer_advanced.SetActive(true);
			go_reinforce_cost.SetActive(true);
			btn_reinforce.SetActive(true);

			// Hammer stock: a missing item counts as 0. With none held the icon is grayed, its tip
			// hidden and the checkbox disabled, so that hammer cannot be chosen.
			int num = 0;
			ItemVo itemVo = ItemData.Ins.GetItem(1040101);
			if (itemVo != null)
			{
				num = itemVo.messageVo.itemNum;
			}
			lbl_hammer_normal_num.Text = num.ToString();
			if (num > 0)
			{
				sp_hammer_normal.SetSpriteColor(Color.white);
				go_hammer_normal_tip.SetActive(true);
				cb_hammer_normal.Enabled = true;
			}
			else
			{
				sp_hammer_normal.SetSpriteColor(Color.gray);
				go_hammer_normal_tip.SetActive(false);
				cb_hammer_normal.Enabled = false;
			}

			num = 0;
			itemVo = ItemData.Ins.GetItem(1040102);
			if (itemVo != null)
			{
				num = itemVo.messageVo.itemNum;
			}
			lbl_hammer_advanced_num.Text = num.ToString();
			if (num > 0)
			{
				sp_hammer_advanced.SetSpriteColor(Color.white);
				go_hammer_advanced_tip.SetActive(true);
				cb_hammer_advanced.Enabled = true;
			}
			else
			{
				sp_hammer_advanced.SetSpriteColor(Color.gray);
				go_hammer_advanced_tip.SetActive(false);
				cb_hammer_advanced.Enabled = false;
			}

			UpdateReinforceSuccessRate();

			// Silver cost comes from the current reinforce config, doubled for weapons, then
			// reduced by building 15's enhanced_reduction and truncated. Example: cost 1000 on a
			// weapon gives 2000, and a reduction of 0.2 gives 1600. With no reinforce config the
			// cost row is hidden and the button disabled.
			if (equipVo.reinforceConfigVo != null)
			{
				go_reinforce_cost.SetActive(true);
				int curSilver = 0;
				RoleMessageVo curRole = RoleData.Ins.GetCurRole();
				if (curRole != null)
				{
					curSilver = curRole.coin;
				}
				float costSilver = equipVo.reinforceConfigVo.cost;
				if (equipVo.configVo.eEquipType == EEquipType.wuqi)
				{
					costSilver = equipVo.reinforceConfigVo.cost * 2;
				}

				float costReduce = 0;
				BuildingVo bv = BuildingData.Ins.GetBuilding(15);
				if (bv != null && bv.currentSubConfigVo != null)
				{
					BuildingForgingConfigVo buildingForgingConfigVo = bv.currentSubConfigVo as BuildingForgingConfigVo;
					if (buildingForgingConfigVo != null)
					{
						costReduce = buildingForgingConfigVo.enhanced_reduction;
					}
				}

				costSilver = costSilver * (1 - costReduce);
				costSilver = (int)costSilver;

				// The button is enabled only when the role's coin covers the cost; with no current
				// role the coin counts as 0.
				if (curSilver >= costSilver)
				{
					lbl_reinforce_cost.Text = "[DCDCD2]" + costSilver;
					btn_reinforce.SetEnable(true);
				}
				else
				{
					lbl_reinforce_cost.Text = "[F10000]" + costSilver;
					btn_reinforce.SetEnable(false);
				}
			}
			else
			{
				go_reinforce_cost.SetActive(false);
				btn_reinforce.SetEnable(false);
			}
		}
	}

	/// <summary>
	/// Looks up the reinforce config at the current strengthenLevel and takes the probability
	/// column for curReinforceType, or 100 when no config exists. The building bonus scales it, the
	/// technology rate is added times 100, and the result is capped at 100. Example: 60 with
	/// building 0.1 and technology 0.05 gives 60 x 1.1 = 66, then 71, shown as "71%".
	/// </summary>
	private void UpdateReinforceSuccessRate()
	{
		EquipVo equipVo = EquipData.Ins.GetEquip(curSelectEquipId);
		if (equipVo == null)
		{
			return;
		}

		float rate = 100;
		EquipReinforceConfigVo nextEquipReinforceConfigVo = ConfigManager.Ins.Get<EquipReinforceConfigVo>(equipVo.messageVo.strengthenLevel);
		if (nextEquipReinforceConfigVo != null)
		{
			switch (curReinforceType)
			{
				case EEquipReinforceType.silver:
					rate = nextEquipReinforceConfigVo.probability;
					break;
				case EEquipReinforceType.hammer_normal:
					rate = nextEquipReinforceConfigVo.probability1;
					break;
				case EEquipReinforceType.hammer_advanced:
					rate = nextEquipReinforceConfigVo.probability2;
					break;
				default:
					break;
			}
		}

		rate = rate * (1 + BuildingData.Ins.GetEquipReinforcementProbability());
		rate = rate + BuildingTechnologyData.Ins.EquipReinforceAddRate * 100;
		if (rate > 100)
		{
			rate = 100;
		}
		// "G7" keeps up to seven significant digits, so a fractional rate such as 66.5 shows as
		// "66.5%" without fixed decimals.
		lbl_reinforce_success_rate.Text = rate.ToString("G7") + "%";
	}

	/// <summary>
	/// Draws the star-up panel: current stats as in ShowReinforceInfo, a next preview from the
	/// level config at level + 1 combined with the current reinforce value, and a cost grid from
	/// the current level config. Without a next level it hides the preview, cost and button and
	/// shows the max-star label.
	/// </summary>
	private void ShowStarUpInfo()
	{
		EquipVo equipVo = EquipData.Ins.GetEquip(curSelectEquipId);
		if (equipVo == null)
		{
			return;
		}
		if (equipVo.levelConfigVo == null)
		{
			return;
		}

		go_attribute.SetActive(true);
		go_star_up.SetActive(true);

		sp_equip_image.SetSpriteName(equipVo.configVo.icon);
		if (equipVo.messageVo.strengthenLevel == 0)
		{
			lbl_equip_name.Text = equipVo.configVo.name;
		}
		else
		{
			lbl_equip_name.Text = equipVo.configVo.name + " +" + equipVo.messageVo.strengthenLevel;
		}
		lbl_equip_name.SetColor(Const.GetRareColor(equipVo.levelConfigVo.eEquipRare));
		btn_equip_info.SetSpriteName("border_ty_0001_0" + (int)equipVo.levelConfigVo.eEquipRare);

		EquipData.Ins.SetStar(starArr, grid_equip_star, equipVo.levelConfigVo.star_level);

		float value = equipVo.levelConfigVo.value;
		lbl_current_name.Text = string.Empty;
		if (equipVo.reinforceConfigVo != null)
		{
			value = equipVo.levelConfigVo.value + equipVo.reinforceConfigVo.value;
		}
		float lbl_current_atk = equipVo.configVo.atk * value;
		float lbl_current_def = equipVo.configVo.def * value;
		float lbl_current_hp = equipVo.configVo.hp * value;
		this.lbl_current_atk.Text = ((int)lbl_current_atk).ToString();
		this.lbl_current_def.Text = ((int)lbl_current_def).ToString();
		this.lbl_current_hp.Text = ((int)lbl_current_hp).ToString();

		EquipLevelConfigVo nextEquipLevelConfigVo = ConfigManager.Ins.Get<EquipLevelConfigVo>(equipVo.messageVo.level + 1);
		if (nextEquipLevelConfigVo != null)
		{
			go_next.SetActive(true);
			go_arrow.SetActive(true);
			grid_star_up.SetActive(true);
			go_star_up_cost.SetActive(true);
			btn_star_up.SetActive(true);
			lbl_max_star_level.SetActive(false);
			float value2 = nextEquipLevelConfigVo.value;
			lbl_next_name.Text = string.Empty;
			if (equipVo.reinforceConfigVo != null)
			{
				value2 = nextEquipLevelConfigVo.value + equipVo.reinforceConfigVo.value;
			}
			float lbl_next_atk = equipVo.configVo.atk * value2;
			float lbl_next_def = equipVo.configVo.def * value2;
			float lbl_next_hp = equipVo.configVo.hp * value2;
			this.lbl_next_atk.Text = ((int)lbl_next_atk).ToString();
			this.lbl_next_def.Text = ((int)lbl_next_def).ToString();
			this.lbl_next_hp.Text = ((int)lbl_next_hp).ToString();
		}
		else
		{
			go_next.SetActive(false);
			go_arrow.SetActive(false);
			grid_star_up.SetActive(false);
			go_star_up_cost.SetActive(false);
			btn_star_up.SetActive(false);
			lbl_max_star_level.SetActive(true);
		}

		// bFlag enables the button and stays true only if every known cost item and the silver are
		// covered; needTips shows the tip only for item shortfalls, not for silver.
		bool bFlag = true;
		bool needTips = false;

		grid_star_up.ClearItem();
		if (equipVo.levelConfigVo != null)
		{
			foreach (KeyValuePair<int, int> kvp in equipVo.levelConfigVo.dicCostItemId_Num)
			{
				// One cost row per item entry; an item id without config leaves a blank row with
				// itemId 0 that does not block the button.
				ComponentEquipCostItemView equipCostItemView = grid_star_up.AddItem<ComponentEquipCostItemView>();
				ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(kvp.Key);
				if (itemConfigVo != null)
				{
					equipCostItemView.itemId = itemConfigVo.id;
					equipCostItemView.sp_item.SetActive(true);
					equipCostItemView.sp_item.SetSpriteName(itemConfigVo.icon);
					int num = 0;
					ItemVo itemVo = ItemData.Ins.GetItem(itemConfigVo.id);
					if (itemVo != null)
					{
						num = itemVo.messageVo.itemNum;
					}
					// Weapons need twice the configured count: 4 configured becomes 8, and holding
					// 5 marks the row short.
					int needNum = kvp.Value;
					if (equipVo.configVo.eEquipType == EEquipType.wuqi)
					{
						needNum = kvp.Value*2;
					}

					if (num >= needNum)
					{
						equipCostItemView.lbl_item.Text = "[DCDCD2]" + num + "/" + needNum;
					}
					else
					{
						equipCostItemView.lbl_item.Text = "[F10000]" + num + "[-][DCDCD2]/" + needNum;
						bFlag = false;
						needTips = true;
					}
				}
				else
				{
					equipCostItemView.itemId = 0;
					equipCostItemView.sp_item.SetActive(false);
					equipCostItemView.lbl_item.Text = string.Empty;
				}
			}
			int curSilver = 0;
			RoleMessageVo curRole = RoleData.Ins.GetCurRole();
			if (curRole != null)
			{
				curSilver = curRole.coin;
			}
			// Silver uses cost2, doubled for weapons, with no building reduction applied.
			int costSilver = equipVo.levelConfigVo.cost2;
			if (equipVo.configVo.eEquipType == EEquipType.wuqi)
			{
				costSilver = equipVo.levelConfigVo.cost2 * 2;
			}
			if (curSilver >= costSilver)
			{
				lbl_star_up_cost.Text = "[DCDCD2]" + costSilver;
			}
			else
			{
				lbl_star_up_cost.Text = "[F10000]" + costSilver;
				bFlag = false;
			}
		}
		else
		{
			bFlag = false;
		}
		grid_star_up.Reposition();

		btn_star_up.SetEnable(bFlag);
		lbl_star_up_tips.SetActive(needTips);
	}

	/// <summary>
	/// Begins the timed sequence read by Update: shows a tip, sets startReinforce, shows the
	/// reinforcing effect root, disables the button, stores the new effect and opens the mask
	/// window, whose click ends the sequence through StopReinforce.
	/// </summary>
	private void StartReinforce()
	{
		MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(430));
		startReinforce = true;
		go_reinforce_effect_reinforcing.SetActive(true);
		btn_reinforce.SetEnable(false);
		if (curReinforceType == EEquipReinforceType.hammer_normal)
		{
			effectGameObject = Singleton<EffectManager>.Ins.AddUiEffect("qianghuaguocheng", go_reinforce_effect_reinforcing.tf, lbl_next_atk.GetWidget(), true, 0f, false);
		}
		else
		{
			effectGameObject = Singleton<EffectManager>.Ins.AddUiEffect("qianghuaguocheng", go_reinforce_effect_reinforcing.tf, lbl_next_atk.GetWidget(), true, 0f, false);
		}
		MediatorManager.Ins.GetBaseMediator<MaskMediator>().Open();
		MediatorManager.Ins.GetBaseMediator<MaskMediator>().SetBtnClickDelegate(StopReinforce);
	}

	/// <summary>
	/// Guarded by startReinforce, so the mask click and the timer cannot both run it; the optional
	/// CButton parameter lets it serve as the mask click delegate and be called from Update. It
	/// closes the mask, hides the effect root, resets the timer, destroys the effect and redraws
	/// the panel, which sets the reinforce button again from the cost check.
	/// </summary>
	private void StopReinforce(CButton source = null)
	{
		if (startReinforce)
		{
			startReinforce = false;
			MediatorManager.Ins.GetBaseMediator<MaskMediator>().Close(null);
			go_reinforce_effect_reinforcing.SetActive(false);
			startReinforceTime = 0;
			StopEffect();
			ShowEquipInfo();
		}
	}

	/// <summary>
	/// Destroys the last effect if one is held; the field keeps its reference, and Unity's
	/// overloaded null comparison treats a destroyed object as null afterwards.
	/// </summary>
	private void StopEffect()
	{
		if (effectGameObject != null)
		{
			Object.Destroy(effectGameObject);
		}
	}

	/// <summary>
	/// Shows the success tip with the equipment's name when the new equipment is found, and plays
	/// the forge effect on the equipment image either way.
	/// </summary>
	public void EquipCreateSuccess(EquipMessageVo equipMessageVo)
	{
		EquipVo equipVo = EquipData.Ins.GetEquip(equipMessageVo.id);
		if (equipVo != null)
		{
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(431, equipVo.configVo.name));
		}
		effectGameObject = Singleton<EffectManager>.Ins.PlayUiEffect("duanzaozhuangbei", sp_equip_image.tf, sp_equip_image.GetWidget(), 1.8f, true);
	}

	/// <summary>
	/// Plays the success effect on the success root, passing REINFORCE_NEED_TIME, or the failure
	/// effect on the failed root; either one replaces effectGameObject, so the next ShowEquipInfo
	/// destroys it.
	/// </summary>
	public void EquipReinforceSuccess(EquipMessageVo equipMessageVo, bool success)
	{
		if (success)
		{
			effectGameObject = Singleton<EffectManager>.Ins.PlayUiEffect("qianghuachenggong", go_reinforce_effect_success.tf, lbl_next_atk.GetWidget(), REINFORCE_NEED_TIME, true);
		}
		else
		{
			effectGameObject = Singleton<EffectManager>.Ins.PlayUiEffect("qianghuashibai", go_reinforce_effect_failed.tf, sp_equip_image.GetWidget(), 2.1f, true);
		}
	}

	/// <summary>
	/// Shows the star-up tip and plays the star-up effect on the equipment image, replacing
	/// effectGameObject.
	/// </summary>
	public void EquipStarUpSuccess(EquipMessageVo equipMessageVo)
	{
		MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(432));
		effectGameObject = Singleton<EffectManager>.Ins.PlayUiEffect("zhuangbeishengxing", sp_equip_image.tf, sp_equip_image.GetWidget(), 2f, true);
	}

	/// <summary>
	/// Sets the three tab red points from EquipData's checks, then the row red points for the
	/// current tab. Create finds, per equipment type, the army types of team generals whose slot
	/// for that type is empty, and flags each row whose config lists one of them; Reinforce and
	/// StarUp ask each owned equipment directly.
	/// </summary>
	public void RefreshRedPoint()
	{
		if (EquipData.Ins.HasCreateRedPoint())
		{
			sp_redpoint_create.SetActive(true);
		}
		else
		{
			sp_redpoint_create.SetActive(false);
		}

		if (EquipData.Ins.HasReinforceRedPoint())
		{
			sp_redpoint_reinforce.SetActive(true);
		}
		else
		{
			sp_redpoint_reinforce.SetActive(false);
		}

		if (EquipData.Ins.HasStarUpRedPoint())
		{
			sp_redpoint_star_up.SetActive(true);
		}
		else
		{
			sp_redpoint_star_up.SetActive(false);
		}

		if (curFunctionType == EFunctionType.Create)
		{
			Dictionary<EEquipType, List<EArmyType>> dicType = new Dictionary<EEquipType, List<EArmyType>>();

			foreach (EEquipType equipType in System.Enum.GetValues(typeof(EEquipType)))
            {
				List<EArmyType> lackTypes = new List<EArmyType>();

				foreach (int generalId in GeneralData.Ins.GetTeam())
				{
					GeneralVo generalVo = GeneralData.Ins.GetGeneral(generalId);
					if (generalVo != null)
					{
						EArmyType armyType = generalVo.configVo.eArmyType;
						// The slot index is the type's enum value minus 1, so a type with value 2
						// reads equipArr[1]; an id of 0 or below counts as an empty slot.
						int equipPos = (int)equipType - 1;
						long equipId = generalVo.messageVo.equipArr[equipPos];
						if (equipId <= 0)
						{
							// Each army type is recorded once per equipment type.
							if (!lackTypes.Contains(armyType))
							{
								lackTypes.Add(armyType);
							}
						}
					}
				}

				// Types with no empty slot get no entry, so their rows are never flagged.
				if (lackTypes.Count > 0)
                {
					dicType.Add(equipType, lackTypes);
                }
			}



			foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
			{
				// In Create mode the keys are config ids, so the lookup casts the key to int.
				EquipConfigVo itemConfigVo = ConfigManager.Ins.Get<EquipConfigVo>((int)kvp.Key);

				bool isRedPoint = false;
				if (dicType.ContainsKey(itemConfigVo.eEquipType))
                {
					List<EArmyType> lackTypes = dicType[itemConfigVo.eEquipType];
					for (int i = 0; i < lackTypes.Count; i++)
                    {
						if (itemConfigVo.eArmyTypeList.Contains(lackTypes[i]))
                        {
							isRedPoint = true;
							break;
                        }
                    }
                }

				if (isRedPoint)
				{
					kvp.Value.sp_redpoint.SetActive(true);
				}
				else
				{
					kvp.Value.sp_redpoint.SetActive(false);
				}
			}
		}
		else if (curFunctionType == EFunctionType.Reinforce)
		{
			foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
			{
				// A key with no owned equipment gets no red point.
				EquipVo equipVo = EquipData.Ins.GetEquip(kvp.Key);
				if (equipVo != null && equipVo.HasReinforceRedPoint())
				{
					kvp.Value.sp_redpoint.SetActive(true);
				}
				else
				{
					kvp.Value.sp_redpoint.SetActive(false);
				}
			}
		}
		else if (curFunctionType == EFunctionType.StarUp)
		{
			foreach (KeyValuePair<long, ComponentEquipView> kvp in dicEquipId_View)
			{
				EquipVo equipVo = EquipData.Ins.GetEquip(kvp.Key);
				if (equipVo != null && equipVo.HasStarUpRedPoint())
				{
					kvp.Value.sp_redpoint.SetActive(true);
				}
				else
				{
					kvp.Value.sp_redpoint.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Positions of the three function tabs for the assistant, each computed from that tab's
	/// transform.
	/// </summary>
	public Vector2 CbCreatePos
	{
		get { return AssistantMgr.Ins.GetGoPos(cb_create.tf); }
	}
	public Vector2 CbReinForce
	{
		get { return AssistantMgr.Ins.GetGoPos(cb_reinforce.tf); }
	}
	public Vector2 CbStarUpPos
	{
		get { return AssistantMgr.Ins.GetGoPos(cb_star_up.tf); }
	}
	/// <summary>
	/// Maps the assistant's page numbers to tabs: 3 is create, 2 reinforce and 1 star up; any other
	/// page returns false.
	/// </summary>
	public bool IsChecked(int page)
	{
		if (page == 3)
		{
			return cb_create.IsChecked;
		}
		else if (page == 2)
		{
			return cb_reinforce.IsChecked;
		}
		else if (page == 1)
		{
			return cb_star_up.IsChecked;
		}
		return false;
	}
}
