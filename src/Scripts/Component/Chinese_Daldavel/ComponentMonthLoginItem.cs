/*
 * One day cell of the monthly sign-in grid. UpdateUI takes a MonthLoginVo, stores its id in curId,
 * and shows the reward count, a VIP multiplier label, a border and icon chosen by the reward's
 * config type, and a look for each sign state. BtnClickItem looks the entry up again by curId in
 * MonthLoginData and acts on its state. An already signed day does nothing, and a day open for
 * make-up signing asks for a diamond confirmation before it sends. The current day sends at once,
 * and any other state opens the reward's detail window.
 */
using UnityEngine; 
using System; 

public class ComponentMonthLoginItem :  BaseComponentView{
	public CButton btn_item_border;//(Button)btn_item_border 
	public CSprite sp_item_icon;//(Sprite)sp_item_icon 
	public CLabel lbl_item_num;//(Label)lbl_item_num 
	public CLabel lbl_vip;//(Label)lbl_vip 
	public CSprite sp_had_sign;//(Sprite)sp_had_sign 
	public CSprite sp_replenish;//(Sprite)sp_replenish 
	public CGameObject go_effect_pos;//(GameObject)go_effect_pos 

	/// <summary>
	/// Stays 0 until UpdateUI runs with a valid vo. The click handler relies on it to find its
	/// entry.
	/// </summary>
	public int curId;

	/// <summary>
	/// Kept by UpdateUI. BtnClickItem resolves its own local of the same name from
	/// configVo.signreward and does not read this field.
	/// </summary>
	private BaseConfigVo baseConfigVo;
	
	public ComponentMonthLoginItem() : base(){
	}
	
	//获取组件，以自动生成代码为准
	protected override void GetCom(){
		this.btn_item_border = panel.GetCom("(Button)btn_item_border") as CButton;
		this.sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
		this.lbl_item_num = panel.GetCom("(Label)lbl_item_num") as CLabel;
		this.lbl_vip = panel.GetCom("(Label)lbl_vip") as CLabel;
		this.sp_had_sign = panel.GetCom("(Sprite)sp_had_sign") as CSprite;
		this.sp_replenish = panel.GetCom("(Sprite)sp_replenish") as CSprite;
		this.go_effect_pos = panel.GetCom("(GameObject)go_effect_pos");
	}
	
	public override void Init(CPanel panel){
		base.Init(panel);

		btn_item_border.SetClickDelegate(BtnClickItem);
		// The effect's visibility is controlled by go_effect_pos, which UpdateUI turns on only in
		// CurSignState.
		Singleton<EffectManager>.Ins.PlayUiEffect("qiandao", go_effect_pos.tf, sp_item_icon.GetWidget(), 0, true);
	}


	public override void InitFontSettingKorea() {
		lbl_vip.FontSize = 12;
		lbl_item_num.FontSize = 18;
	}
	
	void BtnClickItem(CButton resource){
		// The state is read fresh from the data store, not from what the cell last drew.
		MonthLoginVo monthLoginVo = MonthLoginData.Ins.GetMonthLoginVo(curId);
		if (monthLoginVo != null && monthLoginVo.configVo != null) {
			if (monthLoginVo.state == MonthLoginItemState.HadSignState) {
				return;
			}
			else if (monthLoginVo.state == MonthLoginItemState.ResignState) {
				// Config 8401 holds a template with %s1 for the cost and %s2 for today's make-up
				// count.
				CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(8401);//补签需要消耗%s1钻石，已补2次
				if (curConfigVo != null) {
					MonthLoginMessageVo curMonthLoginMessageVo = MonthLoginData.Ins.curMonthLoginMessageVo;
					if (curMonthLoginMessageVo != null) {
						// The factor comes from today's make-up count and is multiplied by the
						// day's complementcost. Example: a factor of 2 and complementcost 50 give
						// a cost of 100, and %s1 becomes "100".
						int cost = MonthLoginData.Ins.GetCostByResignNum(curMonthLoginMessageVo.dayReSignTimes);
						cost = monthLoginVo.configVo.complementcost * cost;
						string boxText = curConfigVo.parameter.Replace("%s1", cost.ToString());
						boxText = boxText.Replace("%s2", curMonthLoginMessageVo.dayReSignTimes.ToString());
						boxText = Language.AddLineBreak(boxText);
						// The sign request is sent only from this callback, so it goes out only if
						// CheckConsumeItemIsEnough invokes it.
						MediatorManager.Ins.CheckConsumeItemIsEnough(delegate() {
							MonthLoginData.Ins.SendMonthLoginReq(curId);
						}, Const.ITEM_GOLD, cost, boxText, Language.GetTextByLanguageId(63));
					}
				}
			}
			else if (monthLoginVo.state == MonthLoginItemState.CurSignState) {
				MonthLoginData.Ins.SendMonthLoginReq(curId);
			}
			else {
				// States other than the three above open the detail window for the day's
				// signreward id.
				BaseConfigVo baseConfigVo = IdSectionUtil.Ins.GetConfigVo(monthLoginVo.configVo.signreward);
				if (baseConfigVo != null) {
					if (baseConfigVo is GemConfigVo) {
						MediatorManager.Ins.GetBaseMediator<GemInfoMediator>().OpenUI(baseConfigVo.id);
					}
					else if (baseConfigVo is ItemConfigVo) {
						MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(baseConfigVo.id);
					}
					else if (baseConfigVo is EquipConfigVo) {
						EquipConfigVo equipConfigVo = baseConfigVo as EquipConfigVo;
						MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(equipConfigVo);
					}
					else if (baseConfigVo is LeaderConfigVo) {
						LeaderConfigVo leaderConfigVo = baseConfigVo as LeaderConfigVo;
						MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro (leaderConfigVo);
					}
					else if (baseConfigVo is FlagConfigVo) {
						FlagConfigVo flagConfigVo = baseConfigVo as FlagConfigVo;
						MediatorManager.Ins.GetBaseMediator<FlagInfoMediator>().ShowUI(flagConfigVo.id);
					}
					else if (baseConfigVo is GrainPrintingConfigVo) {
						GrainPrintingConfigVo grainPrintingConfigVo = baseConfigVo as GrainPrintingConfigVo;
						MediatorManager.Ins.GetBaseMediator<GrainPrintInfoMediator>().OpenUI(grainPrintingConfigVo.id);
					}
				}
			}
		}
	}

	public void UpdateUI(MonthLoginVo monthLoginVo){
		if (monthLoginVo != null && monthLoginVo.configVo != null) {
			this.curId = monthLoginVo.id;
			int baseId = monthLoginVo.configVo.signreward;
            lbl_item_num.Text = monthLoginVo.configVo.numbers.ToString();

			string doubleRewardText = string.Empty;
			// A doublereward of exactly 2 uses the dedicated word, language text 1168. Any other
			// value goes through NumToChinese, so 3 gives NumToChinese(3).
			if (monthLoginVo.configVo.doublereward == 2) {
				doubleRewardText = Language.GetTextByLanguageId(1168); //两
			}
			else {
                doubleRewardText = Language.NumToChinese(monthLoginVo.configVo.doublereward);
			}
			// Example: viprequeirement 5 with doublereward 2 gives "VIP5" + text 1168 + text 1169.
			// A value of 0 hides the label.
			if (monthLoginVo.configVo.viprequeirement != 0) {//有vip要求时显示vip
				lbl_vip.SetActive(true);
				lbl_vip.Text = "VIP" + monthLoginVo.configVo.viprequeirement + doubleRewardText + Language.GetTextByLanguageId(1169);//倍奖励
			}
			else {
				lbl_vip.SetActive(false);
			}
			
			// A reward id that matches none of the six types keeps the previous border and icon.
			baseConfigVo = IdSectionUtil.Ins.GetConfigVo(baseId);
			if (baseConfigVo is ItemConfigVo) {
				ItemConfigVo itemConfigVo = baseConfigVo as ItemConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemConfigVo.eItemRare);
				sp_item_icon.SetSpriteName(itemConfigVo.icon);
				sp_item_icon.SetActive(true);
			}
			else if (baseConfigVo is GemConfigVo) {
				GemConfigVo gemConfigVo = baseConfigVo as GemConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + (int)gemConfigVo.eGemRare);
				sp_item_icon.SetSpriteName(gemConfigVo.gemicon);
				sp_item_icon.SetActive(true);
			}
			else if (baseConfigVo is EquipConfigVo) {
				EquipConfigVo equipConfigVo = baseConfigVo as EquipConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + (int)equipConfigVo.eEquipRare);
				sp_item_icon.SetSpriteName(equipConfigVo.icon);
				sp_item_icon.SetActive(true);
			}
			else if (baseConfigVo is LeaderConfigVo) {
				LeaderConfigVo leaderConfigVo = baseConfigVo as LeaderConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + (int)leaderConfigVo.eGeneralRare);
				sp_item_icon.SetActive(false);
			}
			else if (baseConfigVo is FlagConfigVo) {
				FlagConfigVo flagConfigVo = baseConfigVo as FlagConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + flagConfigVo.quality);
				sp_item_icon.SetSpriteName(flagConfigVo.GetFlagResName("_self"));
				sp_item_icon.SetActive(true);
			}
			else if(baseConfigVo is GrainPrintingConfigVo){
				GrainPrintingConfigVo grainPrintingConfigVo = baseConfigVo as GrainPrintingConfigVo;
				btn_item_border.SetSpriteName("border_ty_0001_0" + grainPrintingConfigVo.wenyinquality);
				sp_item_icon.SetSpriteName(grainPrintingConfigVo.wenyinicon);
				sp_item_icon.SetActive(true);
			}

			// The effect is hidden first, so that only the CurSignState branch shows it.
			go_effect_pos.SetActive(false);
			if (monthLoginVo.state == MonthLoginItemState.HadSignState) {
				// The button is disabled for signed days, and BtnClickItem also returns early for
				// that state.
				btn_item_border.SetEnable(false);
				// Grey is set here and in ResignState. The other branches do not set the icon
				// colour, so it stays as it was.
				sp_item_icon.SetSpriteColor(Color.grey);
				sp_had_sign.SetActive(true);
				sp_replenish.SetActive(false);
			}
			else if (monthLoginVo.state == MonthLoginItemState.ResignState) {
				btn_item_border.SetEnable(true);
				sp_item_icon.SetSpriteColor(Color.grey);
				sp_had_sign.SetActive(false);
				sp_replenish.SetActive(true);
			}
			else if (monthLoginVo.state == MonthLoginItemState.CurSignState) {
				btn_item_border.SetEnable(true);
				go_effect_pos.SetActive(true);
				sp_had_sign.SetActive(false);
				sp_replenish.SetActive(false);
			}
			else {
				btn_item_border.SetEnable(true);
				sp_had_sign.SetActive(false);
				sp_replenish.SetActive(false);
			}
		}
	}
}
