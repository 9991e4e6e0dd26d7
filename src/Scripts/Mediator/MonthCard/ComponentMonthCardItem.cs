/*
 * One row in the month card window. InitUI fills the static parts from the MonthCardConfigVo:
 * icon, day icon, name, description, a tip with the diamond amount, and the reward item list.
 * UpdateUI fills the parts that depend on state from MonthCardData: the price or claim label, the
 * remaining-days text and whether the button is enabled. The button acts on stats: -1 opens
 * recharge, 0 sends the reward claim and 1 only logs. Both methods set curCardId, which the click
 * handler uses.
 */
using UnityEngine;
using System;

public class ComponentMonthCardItem : BaseComponentView{
	
	public CSprite sp_icon;//(Sprite)sp_icon
	public CSprite sp_mark;//(Sprite)sp_mark
	public CLabel lbl_name;//(Label)lbl_name
	public CLabel lbl_tip;//(Label)lbl_tip
	public CLabel lbl_describe;//(Label)lbl_describe
	public CButton btn_goto;//(Button)btn_goto
	public CLabel lbl_money_num;//(Label)lbl_money_num
	public CLabel lbl_leftDay;//(Label)lbl_leftDay
	public CScrollPanel spl_items;//(ScrollPanel)spl_items
	/// <summary>
	/// Set only when the lookup in InitUI or UpdateUI succeeds.
	/// </summary>
	private int curCardId;
	
	public ComponentMonthCardItem() : base(){
	}
	
	//获取组件，以自动生成代码为准
	protected override void GetCom(){
		this.sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
		this.sp_mark = panel.GetCom("(Sprite)sp_mark") as CSprite;
		this.lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
		this.lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
		this.lbl_describe = panel.GetCom("(Label)lbl_describe") as CLabel;
		this.btn_goto = panel.GetCom("(Button)btn_goto") as CButton;
		this.lbl_money_num = panel.GetCom("(Label)lbl_money_num") as CLabel;
		this.lbl_leftDay = panel.GetCom("(Label)lbl_leftDay") as CLabel;
		this.spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
	}
	
	//初始化
	public override void Init(CPanel panel){
		base.Init(panel);		
		this.btn_goto.SetClickDelegate(this.BtnClickGoto);
	}

	public override void InitFontSettingKorea() {
		lbl_name.FontSize = 36;
		lbl_tip.FontSize = 16;
		lbl_describe.FontSize = 16;
		lbl_money_num.FontSize = 30;
		lbl_leftDay.FontSize = 16;
	}

	void BtnClickGoto (CButton resource){
		MonthCardVo curRechargeVo = MonthCardData.Ins.GetMonthCard(curCardId);
		if (curRechargeVo != null && curRechargeVo.messageVo != null && curRechargeVo.configVo != null) {
			// -1 is the stats value that the placeholder entries from MonthCardData.Init carry.
			if (curRechargeVo.messageVo.stats == -1) {
				MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
			}
			else if (curRechargeVo.messageVo.stats == 0) {
				// The reply goes through MonthCardRewardRespReceive into MonthCardData, which
				// calls back into UpdateUI through the mediator.
				MonthCardData.Ins.SendMonthCardRewardReq(curCardId);
			}
			else if (curRechargeVo.messageVo.stats == 1) {
				LogUtil.LogError_sys("已领取");
			}
			else {
				LogUtil.LogError_sys("月卡状态出错stats：" + curRechargeVo.messageVo.stats);
			}
		}
	}

	public void InitUI(int id) {
		MonthCardConfigVo vo = ConfigManager.Ins.Get<MonthCardConfigVo>(id);
		if (vo != null) {
			curCardId = id; 
			sp_icon.SetSpriteName(vo.icon);
			sp_mark.SetSpriteName(vo.day_icon);
			lbl_name.Text = vo.name;
			lbl_tip.Text = Language.AddLineBreak(vo.text);
			RechargeConfigVo rechargeVo = ConfigManager.Ins.Get<RechargeConfigVo>(vo.Recharge);
			if (rechargeVo != null) {
				TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(133);
				if (tipVo != null) {
					// Example: get_gold 300 turns the "%s" in tip 133 into "300".
					string diamondTip = rechargeVo.get_gold.ToString();
					lbl_describe.Text = tipVo.text.Replace("%s", diamondTip); // id (133  月卡说明   images/forges_nanjing1) 单笔充值 %s钻石,除月卡外每天可额外获得联盟中心、矿点规定的联盟贡献上限内的
				}
			}
			// Clears the list first, so that calling InitUI again does not append duplicate reward
			// items.
			spl_items.ClearItem();
			// When the two lists differ in length, no reward items are shown.
			if (vo.rewardIdList.Count == vo.rewardNumList.Count) { 
				for (int i = 0; i < vo.rewardIdList.Count; i++) {
					ComponentItemView itemView = spl_items.AddItem<ComponentItemView>();
					itemView.ShowItem(vo.rewardIdList[i], vo.rewardNumList[i]);
					itemView.panel.go.transform.localScale = Vector3.one * 0.75f;
				}
				spl_items.Reposition();
			}
		}
	}
	
	public void UpdateUI(int id) {
		MonthCardVo curRechargeVo = MonthCardData.Ins.GetMonthCard(id);
		if (curRechargeVo != null && curRechargeVo.messageVo != null && curRechargeVo.configVo != null) {
			curCardId = id;
			// stats -1 shows the price (money + text 175). The left-day text combines text 1161 in
			// white with text 1162 in red.
			if (curRechargeVo.messageVo.stats == -1) {
				RechargeConfigVo rechargeVo = ConfigManager.Ins.Get<RechargeConfigVo>(curRechargeVo.configVo.Recharge);
				if (rechargeVo != null) {
					lbl_money_num.Text = rechargeVo.money + Language.GetTextByLanguageId(175);
					// If the recharge config is missing, the price label and button keep their
					// earlier state.
					btn_goto.SetEnable(true);
				}
				lbl_leftDay.Text = Const.GetColorString(Language.GetTextByLanguageId(1161), Const.whiteTextColor) + Const.GetColorString(Language.GetTextByLanguageId(1162), Const.ColorRed);
			}
			else {
				// card_type 1 shows the day count from the server, card_type 2 shows text 1163,
				// and any other type clears the label.
				if (curRechargeVo.configVo.card_type == 1) {
					lbl_leftDay.Text = Const.GetColorString(Language.GetTextByLanguageId(1161), Const.whiteTextColor) + Const.GetColorString(curRechargeVo.messageVo.days.ToString(), Const.whiteTextColor);
				}
				else if (curRechargeVo.configVo.card_type == 2){
					lbl_leftDay.Text = Const.GetColorString(Language.GetTextByLanguageId(1161), Const.whiteTextColor) + Const.GetColorString(Language.GetTextByLanguageId(1163), Const.whiteTextColor);
				}
				else {
					lbl_leftDay.Text = string.Empty;
				}
				// 0 shows text 16 with the button enabled, and 1 shows text 15 with it disabled.
				// Any other value is logged and leaves the label and button as they were.
				if (curRechargeVo.messageVo.stats == 0) {
					lbl_money_num.Text = Language.GetTextByLanguageId(16);
					btn_goto.SetEnable(true);
				}
				else if (curRechargeVo.messageVo.stats == 1) {
					lbl_money_num.Text = Language.GetTextByLanguageId(15);
					btn_goto.SetEnable(false);
				}
				else {
					LogUtil.LogError_sys("月卡状态出错stats：" + curRechargeVo.messageVo.stats);
				}
			}
		}
	}
}
