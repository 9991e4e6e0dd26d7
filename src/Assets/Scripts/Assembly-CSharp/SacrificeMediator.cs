/*
 * Builds a scroll list with one entry per treasure config row, keyed by config id, and refreshes
 * those entries as sacrifice data and item counts change. FirstOpen subscribes the refresh
 * handlers to item and sacrifice data events and requests the sacrifice state. It also re-requests
 * that state whenever the game reports a day change. On close, mediatorType picks which earlier
 * panel is reopened, and is then reset to None. Other code reads an entry's screen position
 * through GetTwoLevyPos.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SacrificeMediator : BaseMediator
{

	private CButton btn_close;
	private CButton btn_help;
	private CScrollPanel spl_items;
	private CSprite sp_icon;
	/// <summary>
	/// Passed to GuardMediator.GuardBtnClick when mediatorType is GuardMediator at close;
	/// DestoryWin resets it to null.
	/// </summary>
	public CButton source;
	public Dictionary<int, ComponetSacrificeView> dicSacrificeView = new Dictionary<int, ComponetSacrificeView>();
	/// <summary>
	/// Set by callers before closing to choose the panel that OpenMediatorWhenClose reopens; Close
	/// and DestoryWin set it back to None, so each choice applies to one close only.
	/// </summary>
	public CloseSacOpenMediatorType mediatorType = CloseSacOpenMediatorType.None;

	public override void LoadWin ()
	{
		LoadWinPrefab("panel/slg/sacrifice/panel_sacrifice");
	}


	protected override void GetCom ()
	{
		btn_close = panel.GetCom ("(Button)btn_close") as CButton;
		btn_help = panel.GetCom ("(Button)btn_help") as CButton;
		spl_items = panel.GetCom ("(ScrollPanel)spl_items") as CScrollPanel;
		sp_icon = panel.GetCom ("(Sprite)sp_icon") as CSprite;
	}

	protected override void Init ()
	{
		GetCom ();
		SetFix (43);
		SetMaskActive (true);

		btn_close.SetClickDelegate (Close);
		btn_help.SetClickDelegate (HelpBtnClick);
		CreateSacrificeItems ();
		//帮助按钮特效
		Singleton<EffectManager>.Ins.PlayUiEffect ("wenhaotishi_01", btn_help.tf, btn_help.GetWidget ());
	}

	protected override void FirstOpen ()
	{
		// Two handlers go on the same item delegate: this one refreshes the free-item display, the
		// one added below refreshes the entry's whole UI.
		ItemData.Ins.updateItemDelegate += RefreshFreeItemShow;
		SacrificeData.Ins.UpdateSacrificeDelegate += UpdateSacrificeItem;
		ItemData.Ins.updateItemDelegate += UpdateSacrificeByItemDate;
		Game.Ins.CheckAcrossDayDelegate += SacrificeData.Ins.SendGetSacrifices;
		SacrificeData.Ins.SendGetSacrifices ();
	}

	public override void Close (CButton source = null)
	{
		base.Close (source);
		// Runs after base.Close so the other panel opens once this one is closed, and before
		// mediatorType is reset, because it reads that value.
		OpenMediatorWhenClose ();
		mediatorType = CloseSacOpenMediatorType.None;
		source = null;

	}

	public override void DestoryWin ()
	{
		base.DestoryWin ();
		mediatorType = CloseSacOpenMediatorType.None;
		source = null;
	}

	private void HelpBtnClick (CButton source)
	{
		HelpConfigVo configVo = ConfigManager.Ins.Get<HelpConfigVo>(109); 
		if (configVo != null) {
			string helpMessage = Singleton<HelpManager>.Ins.sacrifice;
			MediatorManager.Ins.OpenPopUpMediatorOne (helpMessage, null, Language.GetTextByLanguageId(1), configVo.title);
		}
	}
	//按某种操作打开上一个界面
	private void OpenMediatorWhenClose ()
	{
		// Only RecruitMedaitor, StrengthArmyFlag and GuardMediator reopen a panel; every other
		// case does nothing.
		switch (mediatorType) {
		case CloseSacOpenMediatorType.None:
			break;

		case CloseSacOpenMediatorType.BulidingOrUpLevel:
			break;
			
		case CloseSacOpenMediatorType.AddTroops:
			break;
			
		case CloseSacOpenMediatorType.InstallGems:
			break;

		case CloseSacOpenMediatorType.RecruitMedaitor:
			MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open ();
			break;

		case CloseSacOpenMediatorType.StrengthArmyFlag:
			MediatorManager.Ins.GetBaseMediator<FlagMediator>().Open ();
			break;
		case CloseSacOpenMediatorType.GuardMediator:
			MediatorManager.Ins.GetBaseMediator<GuardMediator>().Open();
			MediatorManager.Ins.GetBaseMediator<GuardMediator>().GuardBtnClick(source);
			break;
		default:
			break;
		}
	}

	private void CreateSacrificeItems ()
	{
		dicSacrificeView.Clear ();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
		List<TreasureConfigVo> listConfig = ConfigManager.Ins.GetList<TreasureConfigVo>();
		if (listConfig != null) {
			for (int i = 0; i < listConfig.Count; i++) {
				// No data is set on the entry here; it shows its id's data once
				// UpdateSacrificeItem or UpdateSacrificeByItemDate calls RefreshUI for it.
				ComponetSacrificeView item = spl_items.AddItem<ComponetSacrificeView> ();
				item.btn_Bg.SetClickDelegate (item.BtnClickBg);
				// Dictionary.Add throws on a repeated key, so ids in the treasure config list must
				// be unique.
				dicSacrificeView.Add (listConfig [i].id, item);
			}
			spl_items.Reposition (true);

		}
	}

	public void UpdateSacrificeItem (int id)
	{
		// Ids with no entry are ignored, so updates for ids outside the treasure config list do
		// nothing.
		if (dicSacrificeView.ContainsKey (id)) {
			dicSacrificeView [id].RefreshUI (id);
		}

	}

	public void UpdateSacrificeByItemDate (int itemId)
	{
		// Only these two item ids trigger a refresh, mapped to entries 1 and 2 respectively; any
		// other item change is ignored.
		if (itemId == 1030401) {
			if (dicSacrificeView.ContainsKey (1)) {
				dicSacrificeView [1].RefreshUI (1);
			}
		} else if (itemId == 1030402) {
			if (dicSacrificeView.ContainsKey (2)) {
				dicSacrificeView [2].RefreshUI (2);
			}
		} 
	}

	private void RefreshFreeItemShow (int itemId)
	{
		if (itemId == 1030401) {//免费道具界面（小元宝）
			if (dicSacrificeView.ContainsKey (1)) {
				dicSacrificeView [1].RefreshFreeItemShow (itemId);
			}
		} else if (itemId == 1030402) {//免费道具界面(大元宝)
			if (dicSacrificeView.ContainsKey (2)) {
				dicSacrificeView [2].RefreshFreeItemShow (itemId);
			}
		}
	}

	public Vector2 GetTwoLevyPos (int id)
	{
		if (dicSacrificeView.ContainsKey (id)) {
			return AssistantMgr.Ins.GetGoPos (dicSacrificeView [id].go.transform);
		}
		// Returns Vector2.zero when the id has no entry.
		return Vector2.zero;
	}

}
