/*
 * A window that lists every configured month card. On first open it adds UpdateMonthCard to
 * MonthCardData.updateMonthCardDelegate. It then builds one ComponentMonthCardItem per
 * MonthCardConfigVo, keyed by config id. Later data changes refresh only the matching row through
 * that dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonthCardMediator : BaseMediator {
	private CButton btn_close;
	private CLabel lbl_title;
	private CScrollPanel spl_item;

	private Dictionary<int, ComponentMonthCardItem> dicMonthCardItem = new Dictionary<int, ComponentMonthCardItem>();

	public override void LoadWin(){
		LoadWinPrefab("panel/slg/month_card/panel_month_card");
	}

	protected override void GetCom(){
		this.btn_close = panel.GetCom("(Button)btn_close") as CButton;
		this.lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
		this.spl_item = panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
	}

	protected override void Init(){
		GetCom();
		SetFix(panelIDEnum.MonthCard);
		this.btn_close.SetClickDelegate(this.Close);
	}
		
	public override void InitFontSettingKorea() {
		lbl_title.FontSize = 34;

	}
		
	protected override void FirstOpen() { 
		// The subscription happens in FirstOpen, not Open, so each later Open does not add the
		// handler again.
		MonthCardData.Ins.updateMonthCardDelegate += UpdateMonthCard;
		InitItems();
	}
		
	public override void Open() {
		base.Open();
	}

	void InitItems() {
		lbl_title.Text = Language.GetTextByLanguageId(1164);  // 月卡
		// Both are cleared before rebuilding. A config id that appears twice would make the
		// dictionary Add throw.
		dicMonthCardItem.Clear();
		spl_item.ClearItem();
		List<MonthCardConfigVo> configVos = ConfigManager.Ins.GetList<MonthCardConfigVo>();
		for (int i = 0; i < configVos.Count; i++) {
			var item = spl_item.AddItem<ComponentMonthCardItem>();
			item.InitUI(configVos[i].id);
			// Puts the reward scroll panel two depth levels above the window. Example: window
			// depth 10 gives 12.
			item.spl_items.tf.GetComponent<UIPanel>().depth = panel.go.GetComponent<UIPanel>().depth + 2;
			dicMonthCardItem.Add(configVos[i].id, item);
			// Fills the dynamic fields at once, from the placeholder or server data already held.
			UpdateMonthCard(configVos[i].id);
		}
		spl_item.Reposition();
	}

	void UpdateMonthCard(int cardId) {
		// Ids with no row are ignored.
		if (dicMonthCardItem.ContainsKey(cardId)) {
			dicMonthCardItem[cardId].UpdateUI(cardId);
		}
	}
}
