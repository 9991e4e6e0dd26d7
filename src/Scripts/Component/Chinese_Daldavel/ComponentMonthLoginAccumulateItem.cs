/*
 * A reward cell for the accumulated sign-in reward. UpdateUI fills in the count, an optional VIP
 * tag, the border and the icon from the config record that the id resolves to, and keeps that
 * record. A click first tries to claim the accumulated reward: if the current index's threshold
 * has been reached by the signed-day count, it sends the claim request. Otherwise it opens a
 * detail window that matches the type of the stored record. Init uses the fields that GetCom
 * fills.
 */
using UnityEngine; 

//累积领取道具显示
public class ComponentMonthLoginAccumulateItem :  BaseComponentView{
	public CButton btn_item_border;//(Button)btn_item_border 
	public CSprite sp_item_icon;//(Sprite)sp_item_icon 
	public CLabel lbl_item_num;//(Label)lbl_item_num 
	public CLabel lbl_vip;//(Label)lbl_vip 
	public CSprite sp_had_sign;//(Sprite)sp_had_sign 
	public CSprite sp_replenish;//(Sprite)sp_replenish 
	public CGameObject go_effect_pos;//(GameObject)go_effect_pos 
	
	/// <summary>
	/// Set by UpdateUI and read by BtnClickItem. While it is null, a click that does not claim the
	/// reward does nothing.
	/// </summary>
	private BaseConfigVo baseConfigVo;
	
	public ComponentMonthLoginAccumulateItem() : base(){
	}
	
	//获取组件，以自动生成代码为准
	protected override void GetCom(){
		// Each lookup uses the prefixed widget name, and the `as` cast yields null when the widget
		// has another type.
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
		// Attaches the UI effect to go_effect_pos, anchored on the icon widget, every time Init
		// runs, whatever the reward's state.
		Singleton<EffectManager>.Ins.PlayUiEffect("gaojizhuangbei", go_effect_pos.tf, sp_item_icon.GetWidget(), 0, true);
	}

	public override void InitFontSettingKorea() {
		// Overrides the two label sizes for the Korean font.
		lbl_vip.FontSize = 12;
		lbl_item_num.FontSize = 18;
	}
	
	void BtnClickItem(CButton resource){
		MonthLoginMessageVo curMonthLoginMessageVo = MonthLoginData.Ins.curMonthLoginMessageVo;
		// An index of -1 skips the claim check. Example: with 7 signed days and signdayaccumulate
		// 7, the condition 7 >= 7 holds, so the claim request is sent.
		if (curMonthLoginMessageVo != null && curMonthLoginMessageVo.acSignRewardIndex != -1) {
			SignAccumulateConfigVo signAccumulateConfigVo = ConfigManager.Ins.Get<SignAccumulateConfigVo>(curMonthLoginMessageVo.acSignRewardIndex);
			if (signAccumulateConfigVo != null) {
				int hadSignNum = MonthLoginData.Ins.GetHadSignNum();
				if (hadSignNum >= signAccumulateConfigVo.signdayaccumulate) {
					MonthLoginData.Ins.SendReceiveAccSignAwardReq(curMonthLoginMessageVo.acSignRewardIndex);	
					// Returning here means that a claimable cell never opens the detail window on
					// the same click.
					return;
				}
			}
		}
		// Dispatches on the runtime type of the stored record. A record that matches none of the
		// six types gives no reaction.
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
				LogUtil.Log_lj("需要一个详情界面");
				MediatorManager.Ins.GetBaseMediator<GrainPrintInfoMediator>().OpenUI(grainPrintingConfigVo.id);
			}
		}
	}

	public void UpdateUI(int id, int num, int vipLevel){
		// Both markers are hidden on every call. lbl_vip is only switched on here, for a nonzero
		// vipLevel, and is never switched off.
		sp_had_sign.SetActive(false);
		sp_replenish.SetActive(false);
		if (vipLevel != 0) {
			lbl_vip.SetActive(true);
			// Example: vipLevel 3 gives "VIP3" followed by language text 655.
			lbl_vip.Text = "VIP" + vipLevel + Language.GetTextByLanguageId(655);
		}
		lbl_item_num.Text = num.ToString ();
		// Resolves the id to a typed config record, which decides the branch below and what a
		// click later opens.
		baseConfigVo = IdSectionUtil.Ins.GetConfigVo(id);
		if (baseConfigVo is ItemConfigVo) {
			ItemConfigVo itemConfigVo = baseConfigVo as ItemConfigVo;
			// The border sprite name ends with the rarity value. Example: rarity 3 gives
			// "border_ty_0001_03".
			btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemConfigVo.eItemRare);
			sp_item_icon.SetSpriteName(itemConfigVo.icon);
			sp_item_icon.SetActive(true);
			lbl_item_num.Text = num.ToString ();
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
			// Leader rewards show only the border. The icon sprite is hidden.
			sp_item_icon.SetActive(false);
		}
		else if (baseConfigVo is FlagConfigVo) {
			FlagConfigVo flagConfigVo = baseConfigVo as FlagConfigVo;
			btn_item_border.SetSpriteName("border_ty_0001_0" + flagConfigVo.quality);
			// The flag's icon is its resource name with the "_self" suffix.
			sp_item_icon.SetSpriteName(flagConfigVo.GetFlagResName("_self"));
			sp_item_icon.SetActive(true);
		}
		else if(baseConfigVo is GrainPrintingConfigVo){
			GrainPrintingConfigVo grainPrintingConfigVo = baseConfigVo as GrainPrintingConfigVo;
			// An id that resolves to none of these types leaves the border and icon from the
			// previous call.
			btn_item_border.SetSpriteName("border_ty_0001_0" + grainPrintingConfigVo.wenyinquality);
			sp_item_icon.SetSpriteName(grainPrintingConfigVo.wenyinicon);
			sp_item_icon.SetActive(true);
		}
	}
}
