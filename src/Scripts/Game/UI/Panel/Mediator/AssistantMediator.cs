/*
 * Drives an assistant panel with three main tabs: guide, function and privilege. The panel is
 * filled from config lists and from PrivilegeAssistantData. Init looks up the widgets through
 * GetCom and builds guide items from AssistantConfigVo rows: ids below 100 become left categories,
 * and ids 100–999 become right entries matched to a category by id/100. Init also creates three
 * privilege tabs and collects the affair and building checkboxes, whose transform names hold
 * numeric type ids. FirstOpen subscribes to the data object's reward add, reward delete and
 * tab-open delegates and copies the stored state into the controls, and the close button sends the
 * unchecked ids back before closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssistantMediator : BaseMediator
{
	//指南
	private CButton btn_close;
	private CLabel lbl_title;
	private CCheckbox cb_guide;
	private CLabel lbl_guide;
	private CCheckbox cb_function;
	private CLabel lbl_function;
	private CCheckbox cb_privilege;
	private CSprite sp_privilege_redPoint;
	private CLabel lbl_privilege;
	private CScrollPanel spl_guide_left;
	private CScrollPanel spl_guide_right;
	private CScrollPanel spl_fun_right;
	private CGameObject go_guide_assistant;
	private CGameObject go_fun_assistant;
	private CGameObject go_privilege;

	//特权
	private CScrollPanel spl_privilege_left;
	/// <summary>
	/// The three privilege content roots. CheckboxStateChangePrivilegeLeftItem shows at most one of
	/// them, according to the selected privilege id.
	/// </summary>
	private CGameObject go_atkReward;
	private CScrollPanel spl_privilege_atkReward;
	private CGameObject go_affair;
	private CGameObject go_build_add_level;
	private CScrollPanel spl_build_add_level;

	/// <summary>
	/// Affair checkboxes. GetCom renames their transforms to numeric type ids, which are read back
	/// with int.Parse when syncing and when sending settings.
	/// </summary>
	private CCheckbox cb_field;
	private CCheckbox cb_iron;
	private CCheckbox cb_milTask;
	private CCheckbox cb_callWorker;

	/// <summary>
	/// Building checkboxes, renamed in GetCom to ids "1" to "12" and matched against
	/// PrivilegeAssistantData.dicOpenBuildingType.
	/// </summary>
	private CCheckbox cb_granary;
	private CCheckbox cb_exchequer;
	private CCheckbox cb_farm;
	private CCheckbox cb_market;
	private CCheckbox cb_inn;
	private CCheckbox cb_department;
	private CCheckbox cb_banquet;
	private CCheckbox cb_forging;
	private CCheckbox cb_firm;
	private CCheckbox cb_stele;
	private CCheckbox cb_army;
	private CCheckbox cb_military;



	/// <summary>
	/// Shown in place of the privilege content when the selected privilege tab is not open in
	/// dicOpenPrivilegeTab.
	/// </summary>
	private CGameObject go_NoOen;
	private CButton btn_goto;

	private CLabel lbl_goto_tip;
	private CLabel lbl_atkReward_tip;
	private CLabel lbl_affair_tip;
	private CLabel lbl_auto_build_tip;
	private CButton btn_all_get;
	private CLabel lbl_go_tip;
	private CLabel lbl_all_get;
	private CLabel lbl_affair_title;
	private CLabel lbl_field;
	private CLabel lbl_iron;
	private CLabel lbl_milTask;
	private CLabel lbl_callWorker;
	private CLabel lbl_resource_building;
	private CLabel lbl_granary;
	private CLabel lbl_exchequer;
	private CLabel lbl_farm;
	private CLabel lbl_market;
	private CLabel lbl_fun_building;
	private CLabel lbl_inn;
	private CLabel lbl_department;
	private CLabel lbl_banquet;
	private CLabel lbl_forging;
	private CLabel lbl_firm;
	private CLabel lbl_stele;
	private CLabel lbl_army;
	private CLabel lbl_military;
	private CLabel lbl_goto_active;


	public override void LoadWin()
	{
		// Every GetCom lookup below resolves against the prefab loaded from this path, so widget
		// names there must match the keys used in GetCom.
		LoadWinPrefab("panel/slg/assistant/panel_assistant");
	}

	/// <summary>
	/// Resolves each widget by a "(Type)name" key and casts it to its wrapper type. A key that is
	/// missing or of the wrong type fails at the cast or at first use.
	/// </summary>
	protected override void GetCom()
	{
		this.btn_close = (CButton)panel.GetCom("(Button)btn_close");
		this.lbl_title = (CLabel)panel.GetCom("(Label)lbl_title");
		this.cb_guide = (CCheckbox)panel.GetCom("(Checkbox)cb_guide");
		this.lbl_guide = (CLabel)panel.GetCom("(Label)lbl_guide");
		this.cb_function = (CCheckbox)panel.GetCom("(Checkbox)cb_function");
		this.lbl_function = (CLabel)panel.GetCom("(Label)lbl_function");
		this.cb_privilege = (CCheckbox)panel.GetCom("(Checkbox)cb_privilege");
		this.sp_privilege_redPoint = (CSprite)panel.GetCom("(Sprite)sp_privilege_redPoint");
		this.lbl_privilege = (CLabel)panel.GetCom("(Label)lbl_privilege");
		this.spl_guide_left = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_guide_left");
		this.spl_guide_right = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_guide_right");
		this.spl_fun_right = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_fun_right");
		this.go_guide_assistant = panel.GetCom("(GameObject)go_guide_assistant");
		this.go_fun_assistant = panel.GetCom("(GameObject)go_fun_assistant");
		this.go_privilege = panel.GetCom("(GameObject)go_privilege");

		this.spl_privilege_left = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_privilege_left");
		this.go_atkReward = panel.GetCom("(GameObject)go_atkReward");
		this.spl_privilege_atkReward = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_privilege_atkReward");
		this.go_affair = panel.GetCom("(GameObject)go_affair");
		this.go_build_add_level = panel.GetCom("(GameObject)go_build_add_level");
		this.spl_build_add_level = (CScrollPanel)panel.GetCom("(ScrollPanel)spl_build_add_level");

		this.cb_field = (CCheckbox)panel.GetCom("(Checkbox)cb_field");
		// The transform names set here are the ids that int.Parse reads later, so they must stay
		// numeric strings. cb_iron and cb_granary both get "3", but each belongs to a separate
		// group list that is read on its own.
		this.cb_field.tf.name = 2.ToString();
		this.cb_iron = (CCheckbox)panel.GetCom("(Checkbox)cb_iron");
		this.cb_iron.tf.name = 3.ToString();
		this.cb_milTask = (CCheckbox)panel.GetCom("(Checkbox)cb_milTask");
		this.cb_milTask.tf.name = 1.ToString();
		this.cb_callWorker = (CCheckbox)panel.GetCom("(Checkbox)cb_callWorker");
		this.cb_callWorker.tf.name = 9.ToString();
		this.cb_granary = (CCheckbox)panel.GetCom("(Checkbox)cb_granary");
		// Building ids are written as literals "1" to "12"; the mapping to buildings is fixed only
		// by these assignments.
		this.cb_granary.tf.name = "3";
		this.cb_exchequer = (CCheckbox)panel.GetCom("(Checkbox)cb_exchequer");
		this.cb_exchequer.tf.name = "4";
		this.cb_farm = (CCheckbox)panel.GetCom("(Checkbox)cb_farm");
		this.cb_farm.tf.name = "2";
		this.cb_market = (CCheckbox)panel.GetCom("(Checkbox)cb_market");
		this.cb_market.tf.name = "1";
		this.cb_inn = (CCheckbox)panel.GetCom("(Checkbox)cb_inn");
		this.cb_inn.tf.name = "5";
		this.cb_department = (CCheckbox)panel.GetCom("(Checkbox)cb_department");
		this.cb_department.tf.name = "6";
		this.cb_banquet = (CCheckbox)panel.GetCom("(Checkbox)cb_banquet");
		this.cb_banquet.tf.name = "7";
		this.cb_forging = (CCheckbox)panel.GetCom("(Checkbox)cb_forging");
		this.cb_forging.tf.name = "8";
		this.cb_firm = (CCheckbox)panel.GetCom("(Checkbox)cb_firm");
		this.cb_firm.tf.name = "9";
		this.cb_stele = (CCheckbox)panel.GetCom("(Checkbox)cb_stele");
		this.cb_stele.tf.name = "10";
		this.cb_army = (CCheckbox)panel.GetCom("(Checkbox)cb_army");
		this.cb_army.tf.name = "11";
		this.cb_military = (CCheckbox)panel.GetCom("(Checkbox)cb_military");
		this.cb_military.tf.name = "12";



		this.go_NoOen = panel.GetCom("(GameObject)go_NoOen");
		this.btn_goto = (CButton)panel.GetCom("(Button)btn_goto");

		this.lbl_atkReward_tip = (CLabel)panel.GetCom("(Label)lbl_atkReward_tip");
		this.lbl_goto_tip = (CLabel)panel.GetCom("(Label)lbl_goto_tip");
		this.lbl_affair_tip = (CLabel)panel.GetCom("(Label)lbl_affair_tip");
		this.lbl_auto_build_tip = (CLabel)panel.GetCom("(Label)lbl_auto_build_tip");
		this.btn_all_get = (CButton)panel.GetCom("(Button)btn_all_get");
		this.lbl_go_tip = (CLabel)panel.GetCom("(Label)lbl_go_tip");
		this.lbl_all_get = (CLabel)panel.GetCom("(Label)lbl_all_get");
		this.lbl_affair_title = (CLabel)panel.GetCom("(Label)lbl_affair_title");
		this.lbl_field = (CLabel)panel.GetCom("(Label)lbl_field");
		this.lbl_iron = (CLabel)panel.GetCom("(Label)lbl_iron");
		this.lbl_milTask = (CLabel)panel.GetCom("(Label)lbl_milTask");
		this.lbl_callWorker = (CLabel)panel.GetCom("(Label)lbl_callWorker");
		this.lbl_resource_building = (CLabel)panel.GetCom("(Label)lbl_resource_building");
		this.lbl_granary = (CLabel)panel.GetCom("(Label)lbl_granary");
		this.lbl_exchequer = (CLabel)panel.GetCom("(Label)lbl_exchequer");
		this.lbl_farm = (CLabel)panel.GetCom("(Label)lbl_farm");
		this.lbl_market = (CLabel)panel.GetCom("(Label)lbl_market");
		this.lbl_fun_building = (CLabel)panel.GetCom("(Label)lbl_fun_building");
		this.lbl_inn = (CLabel)panel.GetCom("(Label)lbl_inn");
		this.lbl_department = (CLabel)panel.GetCom("(Label)lbl_department");
		this.lbl_banquet = (CLabel)panel.GetCom("(Label)lbl_banquet");
		this.lbl_forging = (CLabel)panel.GetCom("(Label)lbl_forging");
		this.lbl_firm = (CLabel)panel.GetCom("(Label)lbl_firm");
		this.lbl_stele = (CLabel)panel.GetCom("(Label)lbl_stele");
		this.lbl_army = (CLabel)panel.GetCom("(Label)lbl_army");
		this.lbl_military = (CLabel)panel.GetCom("(Label)lbl_military");
		this.lbl_goto_active = (CLabel)panel.GetCom("(Label)lbl_goto_active");

	}

	protected override void Init()
	{
		// Widgets must be resolved before anything below uses them.
		this.GetCom();
		SetFix(61);
		//a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
		leftItems.Clear();
		rightItems.Clear();
		privilegeLeftItems.Clear();
		funItems.Clear();
		checkboxGroup.Clear();
		guideboxGroup.Clear();
		privilegeboxGroup.Clear();
		buildingboxGroup.Clear();
		affairboxGroup.Clear();

		// Kept in a public field; the loops below create items in list order, so the order of
		// config rows sets the order of items in the scroll panels.
		assistantConfigInfo = ConfigManager.Ins.GetList<AssistantConfigVo>();

		for (int i = 0; i < assistantConfigInfo.Count; i++)
		{
			AssistantConfigVo configVo = assistantConfigInfo[i];
			// Id bands decide placement. For example, id 5 becomes a left category, id 503 a right
			// entry shown under category 5 (503 / 100 = 5), and ids of 1000 or more are skipped.
			if (configVo.id < 100)
			{
				ComponentAssistantLeftItem leftItem = spl_guide_left.AddItem<ComponentAssistantLeftItem>();
				leftItem.UpdateView(configVo);
				leftItems.Add(leftItem);
				leftItem.cb_left.SetGroup(guideboxGroup);
				// Left category checkboxes share guideboxGroup, and selecting one filters the
				// right list in CheckboxStateChangeLeftItem.
				leftItem.cb_left.SetStateChange(CheckboxStateChangeLeftItem);
			}
			else if (configVo.id < 1000)
			{
				ComponentAssistantRightItem rightItem = spl_guide_right.AddItem<ComponentAssistantRightItem>();
				rightItem.UpdateView(configVo);
				rightItems.Add(rightItem);
			}
		}

		//特权主页签
		for (int i = 1; i <= 3; i++)
		{
			ComponentAssistantPrivilegeLeftItem privilegeLeftItem = spl_privilege_left.AddItem<ComponentAssistantPrivilegeLeftItem>();
			privilegeLeftItem.UpdateView(i);
			privilegeLeftItems.Add(privilegeLeftItem);
			privilegeLeftItem.cb_left.SetGroup(privilegeboxGroup);
			privilegeLeftItem.cb_left.SetStateChange(CheckboxStateChangePrivilegeLeftItem);
		}

		this.btn_close.SetClickDelegate(BtnClickClose);
		this.btn_all_get.SetClickDelegate(BtnClickAllGet);

		// The three main tab checkboxes share checkboxGroup and one handler, which shows the
		// content root of the tab that became checked.
		this.cb_guide.SetGroup(checkboxGroup);
		this.cb_guide.SetStateChange(CheckboxStateChange);
		this.cb_function.SetGroup(checkboxGroup);
		this.cb_function.SetStateChange(CheckboxStateChange);
		this.cb_privilege.SetGroup(checkboxGroup);
		this.cb_privilege.SetStateChange(CheckboxStateChange);

		// These boxes are only collected into a list, not given SetGroup, so each one toggles on
		// its own; the list is what the sync and send loops iterate.
		buildingboxGroup.Add(cb_granary);
		buildingboxGroup.Add(cb_exchequer);
		buildingboxGroup.Add(cb_farm);
		buildingboxGroup.Add(cb_market);
		buildingboxGroup.Add(cb_inn);
		buildingboxGroup.Add(cb_department);
		buildingboxGroup.Add(cb_banquet);
		buildingboxGroup.Add(cb_forging);
		buildingboxGroup.Add(cb_firm);
		buildingboxGroup.Add(cb_stele);
		buildingboxGroup.Add(cb_army);
		buildingboxGroup.Add(cb_military);

		this.btn_goto.SetClickDelegate(BtnClickGoto);

		for (int i = 0; i < buildingboxGroup.Count; i++)
		{
			// canEmpty is set on every building box so that each can be left unchecked.
			buildingboxGroup[i].canEmpty = true;
		}

		affairboxGroup.Add(cb_field);
		affairboxGroup.Add(cb_iron);
		affairboxGroup.Add(cb_milTask);
		affairboxGroup.Add(cb_callWorker);

		for (int i = 0; i < affairboxGroup.Count; i++)
		{
			// Same treatment for the four affair boxes.
			affairboxGroup[i].canEmpty = true;
		}

		// All static labels take text from language ids, so the shown wording comes from language
		// data rather than from this class.
		this.lbl_go_tip.Text = Language.GetTextByLanguageId(1037);
		this.lbl_all_get.Text = Language.GetTextByLanguageId(1038);
		this.lbl_affair_title.Text = Language.GetTextByLanguageId(1039);
		this.lbl_field.Text = Language.GetTextByLanguageId(1040);
		this.lbl_iron.Text = Language.GetTextByLanguageId(1041);
		this.lbl_milTask.Text = Language.GetTextByLanguageId(1042);
		this.lbl_callWorker.Text = Language.GetTextByLanguageId(1043);
		this.lbl_resource_building.Text = Language.GetTextByLanguageId(1044);
		this.lbl_granary.Text = Language.GetTextByLanguageId(1045);
		this.lbl_exchequer.Text = Language.GetTextByLanguageId(1046);
		this.lbl_farm.Text = Language.GetTextByLanguageId(1047);
		this.lbl_market.Text = Language.GetTextByLanguageId(1048);
		this.lbl_fun_building.Text = Language.GetTextByLanguageId(1049);
		this.lbl_inn.Text = Language.GetTextByLanguageId(1050);
		this.lbl_department.Text = Language.GetTextByLanguageId(1051);
		this.lbl_banquet.Text = Language.GetTextByLanguageId(1052);
		this.lbl_forging.Text = Language.GetTextByLanguageId(1053);
		this.lbl_firm.Text = Language.GetTextByLanguageId(1054);
		this.lbl_stele.Text = Language.GetTextByLanguageId(1055);
		this.lbl_army.Text = Language.GetTextByLanguageId(1056);
		this.lbl_military.Text = Language.GetTextByLanguageId(1057);
		this.lbl_goto_active.Text = Language.GetTextByLanguageId(1058);
		this.lbl_title.Text = Language.GetTextByLanguageId(521);
		this.lbl_guide.Text = Language.GetTextByLanguageId(786);
		this.lbl_function.Text = Language.GetTextByLanguageId(787);
		this.lbl_privilege.Text = Language.GetTextByLanguageId(788);

	}
	public override void InitFontSettingKorea()
	{
		// Assigns fixed font sizes to each label resolved in GetCom; any label left null there
		// would fail here.
		this.lbl_title.FontSize = 34;
		this.lbl_privilege.FontSize = 20;
		this.lbl_guide.FontSize = 20;
		this.lbl_function.FontSize = 20;
		this.lbl_go_tip.FontSize = 18;
		this.lbl_atkReward_tip.FontSize = 18;
		this.lbl_all_get.FontSize = 32;
		this.lbl_affair_title.FontSize = 30;
		this.lbl_field.FontSize = 24;
		this.lbl_iron.FontSize = 24;
		this.lbl_milTask.FontSize = 24;
		this.lbl_callWorker.FontSize = 24;
		this.lbl_affair_tip.FontSize = 18;
		this.lbl_resource_building.FontSize = 30;
		this.lbl_granary.FontSize = 24;
		this.lbl_exchequer.FontSize = 24;
		this.lbl_farm.FontSize = 24;
		this.lbl_market.FontSize = 24;
		this.lbl_fun_building.FontSize = 30;
		this.lbl_inn.FontSize = 24;
		this.lbl_department.FontSize = 24;
		this.lbl_banquet.FontSize = 24;
		this.lbl_forging.FontSize = 24;
		this.lbl_firm.FontSize = 24;
		this.lbl_stele.FontSize = 24;
		this.lbl_army.FontSize = 24;
		this.lbl_military.FontSize = 24;
		this.lbl_auto_build_tip.FontSize = 18;
		this.lbl_goto_active.FontSize = 32;
		this.lbl_goto_tip.FontSize = 30;
	}

	protected override void FirstOpen()
	{
		// Subscribes to the data object: reward deletions and additions update the reward list
		// incrementally, and the tab-open event reselects the first privilege tab.
		PrivilegeAssistantData.Ins.DeleteAtkTownRewardDelegate += DeleteAtkTownReward;
		PrivilegeAssistantData.Ins.AddAtkTownRewardDelegate += AddAtkTownReward;
		PrivilegeAssistantData.Ins.OpenPrivilegeTabDelegate += SelectFirstPrivilegeItem;

		// Copies the current data into the UI once: reward rows, building and affair checkbox
		// states, tip texts and the red point.
		RefreshAtkRewardUI();
		RefreshAutoBuildingOpen();
		RefreshAutoAffairOpen();
		RefreshTipShow();
		UpdateAssistantRedPointShow();
	}

	public override void Open()
	{
		// After the base open, left items are filtered by role level and the first guide item is
		// selected. SelectFirstPrivilegeItem runs last, and checking cb_privilege triggers
		// CheckboxStateChange, which activates only go_privilege, so the privilege tab ends up
		// visible.
		base.Open();
		RefreshLeftItems();
		SelectFirstGuideItem();
		SelectFirstPrivilegeItem();
	}

	public override void Close(CButton source = null)
	{
		base.Close(source);
	}

	/// <summary>
	/// Collects the ids of unchecked boxes, not checked ones. For example, if only cb_iron is
	/// unchecked, the affair list sent is [3]. Affair ids go out with type 1 and building ids with
	/// type 3, then the panel closes.
	/// </summary>
	private void BtnClickClose(CButton resource)
	{
		//助手事务的开启状态
		List<int> affairs = new List<int>();
		for (int i = 0; i < affairboxGroup.Count; i++)
		{
			if (!affairboxGroup[i].IsChecked)
			{
				affairs.Add(int.Parse(affairboxGroup[i].tf.name));
			}
		}
		PrivilegeAssistantData.Ins.SendUpdateAideConfigReq(1, affairs);

		//生产建筑是否自动升级的状态
		List<int> addUps = new List<int>();
		for (int i = 0; i < buildingboxGroup.Count; i++)
		{
			if (!buildingboxGroup[i].IsChecked)
			{
				addUps.Add(int.Parse(buildingboxGroup[i].tf.name));
			}
		}
		PrivilegeAssistantData.Ins.SendUpdateAideConfigReq(3, addUps);

		Close(null);
	}

	private void BtnClickGoto(CButton resource)
	{
		// Opens the MonthCardMediator panel; this panel stays open.
		MediatorManager.Ins.GetBaseMediator<MonthCardMediator>().Open();
	}

	private void BtnClickAllGet(CButton resource)
	{
		// Sends a request only when at least one reward is pending. The -1 argument is the same
		// value DeleteAtkTownReward treats as "clear every row".
		List<AtkTownRewardVo> atkRewardList = PrivilegeAssistantData.Ins.GetAtkTownRewardList();
		if (atkRewardList.Count > 0)
		{
			PrivilegeAssistantData.Ins.SendReceiveAideAtkCityAwardReq(-1);
		}
	}

	//指南
	private void RefreshLeftItems()
	{
		// A left item is shown only if its config exists and the role level reaches
		// limitLevels[0]. For example, level 12 against a limit of 15 hides it. The list is
		// repositioned afterwards so hidden items leave no gaps.
		int roleLevel = RoleData.Ins.GetCurRole().level;
		for (int i = 0; i < leftItems.Count; i++)
		{
			AssistantConfigVo configVo = leftItems[i].configVo;
			if (configVo != null && roleLevel >= configVo.limitLevels[0])
			{
				leftItems[i].SetActive(true);
			}
			else
			{
				leftItems[i].SetActive(false);
			}
		}
		spl_guide_left.Reposition(true);
	}

	private void SelectFirstGuideItem()
	{
		// Checks the guide tab, then its first left item, which filters the right list through
		// CheckboxStateChangeLeftItem. Nothing is selected on the left when there are no items.
		cb_guide.IsChecked = true;
		if (leftItems.Count > 0)
		{
			leftItems[0].cb_left.IsChecked = true;
		}
	}

	public void OpenFun()
	{
		// Open ends on the privilege tab, so the function tab is checked afterwards to override
		// it.
		Open();
		cb_function.IsChecked = true;
	}

	private void CheckboxStateChange(CCheckbox checkbox, bool state)
	{
		// Only the newly checked box acts. Each call sets all three roots, so the last checked tab
		// is the only one visible.
		if (state)
		{
			go_guide_assistant.SetActive(checkbox == cb_guide);
			go_fun_assistant.SetActive(checkbox == cb_function);
			go_privilege.SetActive(checkbox == cb_privilege);

			if (checkbox == cb_function)
			{
				// Function items are built once, from SysUnLockConfigVo, on the first visit. Later
				// visits only refresh the existing items against their stored config.
				if (funItems.Count <= 0)
				{
					List<SysUnLockConfigVo> sysList = ConfigManager.Ins.GetList<SysUnLockConfigVo>();
					for (int i = 0; i < sysList.Count; i++)
					{
						ComponentAssistantFunItem funItem = spl_fun_right.AddItem<ComponentAssistantFunItem>();
						funItem.RefreshFunItem(sysList[i]);
						funItems.Add(funItem);
					}
				}
				else
				{
					for (int i = 0; i < funItems.Count; i++)
					{
						ComponentAssistantFunItem funItem = funItems[i];
						if (funItem.configVo != null)
						{
							funItem.RefreshFunItem(funItem.configVo);
						}
					}
				}

				//确保列表进度点设置正确
				for (int i = 0; i < funItems.Count; i++)
				{
					funItems[i].SetName();
				}
				// Counts unlocked systems to choose a drag offset. With 10 systems: 0 unlocked
				// gives zero; 4 unlocked (4 ≤ 7) gives (4 − 1) × 212 − 5 = 631; 9 unlocked falls
				// to the last branch, giving (10 − 4) × 212 + 71 = 1343.
				int unLockSysCount = 0;
				int sysCount = funItems.Count;
				for (int i = 0; i < sysCount; i++)
				{
					if (funItems[i].isUnLock)
					{
						unLockSysCount++;
					}
				}
				if (unLockSysCount <= 0)
				{
					spl_fun_right.dragOffset = Vector2.zero;
				}
				else if (unLockSysCount <= sysCount - 3)
				{
					spl_fun_right.dragOffset = new Vector2((unLockSysCount - 1) * 212 - 5, 0);
				}
				else
				{
					spl_fun_right.dragOffset = new Vector2((sysCount - 4) * 212 + 71, 0);
				}
			}
		}
	}

	private void CheckboxStateChangeLeftItem(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			// Finds the config id of the item whose checkbox fired. If no item matches, the id
			// stays 0 and the right items keep their previous visibility, but the list is still
			// repositioned.
			int leftItemId = 0;
			for (int i = 0; i < leftItems.Count; i++)
			{
				ComponentAssistantLeftItem leftItem = leftItems[i];
				if (leftItem.cb_left == checkbox && leftItem.configVo != null)
				{
					leftItemId = leftItem.configVo.id;
					break;
				}
			}
			if (leftItemId > 0)
			{
				for (int i = 0; i < rightItems.Count; i++)
				{
					AssistantConfigVo configVo = rightItems[i].configVo;
					// A right entry is shown when its id divided by 100 equals the selected
					// category and it passes SatisfyCondition. For example, 704 is shown under
					// category 7 only if the level and world-level checks pass.
					rightItems[i].SetActive(configVo.id / 100 == leftItemId && SatisfyCondition(configVo));
				}
			}
			spl_guide_right.Reposition(true);
		}
	}

	//特权
	private void SelectFirstPrivilegeItem()
	{
		// Also runs from OpenPrivilegeTabDelegate, so a data event can switch the panel to the
		// privilege tab and select its first entry.
		cb_privilege.IsChecked = true;
		if (privilegeLeftItems.Count >= 0)
		{
			privilegeLeftItems[0].cb_left.IsChecked = true;
		}
	}

	private void CheckboxStateChangePrivilegeLeftItem(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			int privilegeId = 0;
			for (int i = 0; i < privilegeLeftItems.Count; i++)
			{
				ComponentAssistantPrivilegeLeftItem privilegeLeftItem = privilegeLeftItems[i];
				if (privilegeLeftItem.cb_left == checkbox)
				{
					privilegeId = privilegeLeftItem.curId;
					break;
				}
			}

			// Ids above 3 are logged and ignored. An id missing from dicOpenPrivilegeTab also
			// leaves every root unchanged.
			if (privilegeId > 3)
			{
				LogUtil.LogError_sys("没有此助手特权id：" + privilegeId, false);
				return;
			}

			if (PrivilegeAssistantData.Ins.dicOpenPrivilegeTab.ContainsKey(privilegeId))
			{
				if (PrivilegeAssistantData.Ins.dicOpenPrivilegeTab[privilegeId])
				{
					// In an open tab, id 1 shows the affair settings, id 2 the attack rewards and
					// id 3 the building settings, and the not-open placeholder is hidden.
					go_NoOen.SetActive(false);
					if (privilegeId == 1)
					{
						go_atkReward.SetActive(false);
						go_affair.SetActive(true);
						go_build_add_level.SetActive(false);
					}
					else if (privilegeId == 2)
					{
						go_atkReward.SetActive(true);
						go_affair.SetActive(false);
						go_build_add_level.SetActive(false);
					}
					else if (privilegeId == 3)
					{
						go_atkReward.SetActive(false);
						go_affair.SetActive(false);
						go_build_add_level.SetActive(true);
					}
				}
				else
				{
					// A closed tab hides every privilege root and shows only the placeholder.
					go_atkReward.SetActive(false);
					go_affair.SetActive(false);
					go_build_add_level.SetActive(false);
					go_NoOen.SetActive(true);
				}
			}
		}
	}

	private bool SatisfyCondition(AssistantConfigVo configVo)
	{
		// A null config fails the check.
		if (configVo == null)
		{
			return false;
		}
		RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
		int roleLevel = roleVo.level;
		// Every entry needs the role level to reach limitLevels[0].
		if (roleLevel < configVo.limitLevels[0])
		{
			return false;
		}
		switch (configVo.id)
		{
			// These three ids also need worldLevel to reach limitLevels[1]. For example, with
			// limits [20, 5], level 30 and world level 4 still fail. Every other id passes once
			// the level check passes.
			case 105:
			case 503:
			case 704:
				return roleVo.worldLevel >= configVo.limitLevels[1];
			default:
				break;
		}
		return true;
	}

	/// <summary>
	/// 特权-攻城奖励
	/// </summary>
	public void RefreshAtkRewardUI()
	{
		// Rebuilds every row from the data list and rekeys the dictionary by rewardId. A duplicate
		// rewardId in the list makes Dictionary.Add throw.
		List<AtkTownRewardVo> rewardList = PrivilegeAssistantData.Ins.GetAtkTownRewardList();
		spl_privilege_atkReward.ClearItem();
		dicAssistantAtkRewardItem.Clear();
		for (int i = 0; i < rewardList.Count; i++)
		{
			ComponentAssistantAtkRewardItem item = spl_privilege_atkReward.AddItem<ComponentAssistantAtkRewardItem>();
			dicAssistantAtkRewardItem.Add(rewardList[i].rewardId, item);
			item.UpdateUI(rewardList[i].rewardId);
		}
		spl_privilege_atkReward.Reposition(true);
	}

	private void DeleteAtkTownReward(long rewardId)
	{
		// -1 clears every row at once. Any other id must already be in the dictionary, otherwise
		// the indexer throws KeyNotFoundException. The tip and red point are refreshed in both
		// cases.
		if (rewardId == -1)
		{
			spl_privilege_atkReward.ClearItem();
			dicAssistantAtkRewardItem.Clear();
		}
		else
		{
			spl_privilege_atkReward.RemoveItem(dicAssistantAtkRewardItem[rewardId]);
			dicAssistantAtkRewardItem.Remove(rewardId);
			spl_privilege_atkReward.Reposition(true);
		}
		RefreshAtkRewardTip();
		UpdateAssistantRedPointShow();
	}

	private void AddAtkTownReward(long rewardId)
	{
		// Adds a single row for the new reward. If the data has no matching vo, no row is added,
		// but the layout, tip and red point are still refreshed.
		AtkTownRewardVo vo = PrivilegeAssistantData.Ins.GetAtkTownRewardVo(rewardId);
		if (vo != null)
		{
			ComponentAssistantAtkRewardItem item = spl_privilege_atkReward.AddItem<ComponentAssistantAtkRewardItem>();
			dicAssistantAtkRewardItem.Add(vo.rewardId, item);
			item.UpdateUI(vo.rewardId);
		}
		spl_privilege_atkReward.Reposition(true);
		RefreshAtkRewardTip();
		UpdateAssistantRedPointShow();
	}

	/// <summary>
	/// 特权-增建升级
	/// </summary>
	private void RefreshAutoBuildingOpen()
	{
		// Each box's transform name is parsed as its building type. Types absent from
		// dicOpenBuildingType leave the box as it is.
		for (int i = 0; i < buildingboxGroup.Count; i++)
		{
			int buildingType = int.Parse(buildingboxGroup[i].tf.name);
			if (PrivilegeAssistantData.Ins.dicOpenBuildingType.ContainsKey(buildingType))
			{
				buildingboxGroup[i].IsChecked = PrivilegeAssistantData.Ins.dicOpenBuildingType[buildingType];
			}
		}
	}

	/// <summary>
	/// 特权-自动领任务奖励
	/// </summary>
	private void RefreshAutoAffairOpen()
	{
		// Same sync for affair types against dicOpenAffairType.
		for (int i = 0; i < affairboxGroup.Count; i++)
		{
			int affairType = int.Parse(affairboxGroup[i].tf.name);
			if (PrivilegeAssistantData.Ins.dicOpenAffairType.ContainsKey(affairType))
			{
				affairboxGroup[i].IsChecked = PrivilegeAssistantData.Ins.dicOpenAffairType[affairType];
			}
		}
	}

	private void RefreshTipShow()
	{
		// Tip texts come from tip config entries, and a missing entry leaves the label unchanged.
		TipsConfigVo vo = ConfigManager.Ins.Get<TipsConfigVo>(141);
		if (vo != null)
		{
			lbl_affair_tip.Text = vo.text;
		}

		TipsConfigVo vo1 = ConfigManager.Ins.Get<TipsConfigVo>(137);
		if (vo1 != null)
		{
			lbl_auto_build_tip.Text = vo1.text;
		}
		RefreshAtkRewardTip();
	}

	private void RefreshAtkRewardTip()
	{
		// Needs both the tip entry and the numeric parameter. int.Parse throws if that parameter
		// is not an integer.
		TipsConfigVo vo = ConfigManager.Ins.Get<TipsConfigVo>(136);
		if (vo != null)
		{
			CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(4607);
			if (curConfigVo != null)
			{
				int maxAtkRewardCount = int.Parse(curConfigVo.parameter);
				string tip = Language.AddLineBreak(vo.text);
				List<AtkTownRewardVo> atkRewardList = PrivilegeAssistantData.Ins.GetAtkTownRewardList();
				// Replaces "%s" in the tip with "count/max", with the count coloured white while
				// below the maximum and red at or above it. For example, 3 of 5 pending shows a
				// white 3, and 5 of 5 shows a red 5.
				if (atkRewardList.Count < maxAtkRewardCount)
				{
					string number = Const.GetColorString(atkRewardList.Count.ToString(), Const.whiteTextColor) + "/" + maxAtkRewardCount;
					string str = tip.Replace("%s", number);
					lbl_atkReward_tip.Text = str;
				}
				else
				{
					string number = Const.GetColorString(atkRewardList.Count.ToString(), Const.redTextColor) + "/" + maxAtkRewardCount;
					string str = tip.Replace("%s", number);
					lbl_atkReward_tip.Text = str;
				}
			}
		}
	}

	private void UpdateAssistantRedPointShow()
	{
		// The red point is on exactly when at least one attack reward is pending in the data.
		bool hasRedPoint = false;
		List<AtkTownRewardVo> atkRewardList = PrivilegeAssistantData.Ins.GetAtkTownRewardList();
		if (atkRewardList.Count > 0)
		{
			hasRedPoint = true;
		}
		//左侧红点
		sp_privilege_redPoint.SetActive(hasRedPoint);
		//右侧红点
		if (privilegeLeftItems.Count > 0)
		{
			// Index 1 is the second privilege tab, built in Init with UpdateView(2). That id
			// selects go_atkReward, so its red point tracks the same pending rewards.
			privilegeLeftItems[1].UpdateAssistantRedPointShow(hasRedPoint);
		}

	}

	/// <summary>
	/// Maps a reward id to its row so that DeleteAtkTownReward can remove a single row without
	/// rebuilding the list.
	/// </summary>
	private Dictionary<long, ComponentAssistantAtkRewardItem> dicAssistantAtkRewardItem = new Dictionary<long, ComponentAssistantAtkRewardItem>();

	/// <summary>
	/// Checkbox lists are filled in Init and cleared at its start, so a reloaded window does not
	/// keep the old window's boxes.
	/// </summary>
	private List<CCheckbox> checkboxGroup = new List<CCheckbox>();
	private List<CCheckbox> guideboxGroup = new List<CCheckbox>();
	private List<CCheckbox> privilegeboxGroup = new List<CCheckbox>();
	private List<CCheckbox> buildingboxGroup = new List<CCheckbox>();
	private List<CCheckbox> affairboxGroup = new List<CCheckbox>();

	/// <summary>
	/// Item lists are matched to their checkboxes by searching these lists in the state handlers.
	/// </summary>
	private List<ComponentAssistantLeftItem> leftItems = new List<ComponentAssistantLeftItem>();
	private List<ComponentAssistantRightItem> rightItems = new List<ComponentAssistantRightItem>();
	/// <summary>
	/// funItems stays empty until the function tab is first checked.
	/// </summary>
	private List<ComponentAssistantFunItem> funItems = new List<ComponentAssistantFunItem>();
	private List<ComponentAssistantPrivilegeLeftItem> privilegeLeftItems = new List<ComponentAssistantPrivilegeLeftItem>();

	public List<AssistantConfigVo> assistantConfigInfo = new List<AssistantConfigVo>();
}
