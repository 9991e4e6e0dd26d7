/*
 * One entry in the prestige shop list. ResetConfig stores the config, and RefreshView draws the
 * item, checks the current role's level and VIP requirements, counts the remaining purchases, and
 * sets buyType and the tip text. A click acts on buyType: it opens a two-button confirm whose sure
 * callback sends an exchange request, or it shows a tip explaining why the item cannot be bought.
 * RefreshView has to run after ResetConfig and before any click, because the click handler acts on
 * whatever buyType holds at that time.
 */
using UnityEngine;

public class ComponentPrestigeShopItem : BaseComponentView {
	public CLabel lbl_name;
	public CGameObject go_item_tf;
	public CLabel lbl_tips;
	public CSprite sp_cion;
	public CLabel lbl_price;
	public CButton btn_self;

	public PrestigeShopConfigVo theConfigVo;
	private ComponentItemView theItemView;

	/// <summary>
	/// Written only by RefreshView and read by OnSelfClicked.
	/// </summary>
	private PreBuyType buyType;

	public ComponentPrestigeShopItem ()
	{
	}

	protected override void GetCom(){
		lbl_name = panel.GetCom("(Label)lbl_name")as CLabel;
		go_item_tf = panel.GetCom("(GameObject)go_item_tf");
		lbl_tips = panel.GetCom("(Label)lbl_tips")as CLabel;
		sp_cion = panel.GetCom("(Sprite)sp_cion")as CSprite;
		lbl_price = panel.GetCom("(Label)lbl_price")as CLabel;
		btn_self = panel.GetCom("(Button)btn_self")as CButton;
	}

	public override void Init (CPanel panel)
	{
		base.Init (panel);
		btn_self.SetClickDelegate(OnSelfClicked);
	}

	public void ResetConfig(PrestigeShopConfigVo configVo){
		theConfigVo = configVo;
	}

	public void RefreshView(){
		if (theConfigVo == null) {
			return;
		}
		// The item view is created on the first refresh and reused after that.
		if ( theItemView == null ) {
			theItemView = go_item_tf.AddItem<ComponentItemView>();
		}
		// itemInfo[0] is passed as the item and itemInfo[1] as the count shown at 0.7 scale; both
		// come from PrestigeShopConfigVo.Init.
		this.lbl_name.Text = PrestigeShopMgr.Ins.GetItemName(theConfigVo.itemInfo[0]);
		theItemView.ShowItem(theConfigVo.itemInfo[0],theConfigVo.itemInfo[1],0.7f);

		RoleMessageVo role =RoleData.Ins.GetCurRole();
		// With no current role, the method returns after drawing the item, and buyType, tips and
		// price keep their earlier values.
		if (role == null) {
			return;
		}
		//条件是否满足
		bool requireok = true;
		string msg = string.Empty;
		int require_num = 0;
		buyType = PreBuyType.none;
		// _requires[i] is read together with _require_details[i]: type 1 compares the detail with
		// the role's level and type 2 with its VIP level. A later failed requirement overwrites an
		// earlier one; with requires [1,2], details [10,3], level 12 and VIP 1, the result is
		// vipLevel.
		for (int i = 0; i < theConfigVo._requires.Length; i++) {
			require_num = theConfigVo._require_details[i];
			if (theConfigVo._requires[i] == 1) {
				if ( role.level < require_num ) {
					buyType = PreBuyType.needLevel;
					requireok = false;
					msg = Language.GetTextByLanguageId(317,require_num.ToString());
					lbl_tips.Color = Color.red;
				}
			}
			else if ( theConfigVo._requires[i] == 2 ) {
				if ( role.vipLevel < require_num ) {
					buyType = PreBuyType.vipLevel;
					requireok = false;
					msg = Language.GetTextByLanguageId(318,require_num.ToString());
					lbl_tips.Color = Color.red;
				}
			}
		}
		if ( requireok  ) {
			// A limit of 0 or below means unlimited purchases.
			if (theConfigVo.num <= 0) {
				//无限购买
				lbl_tips.Color = Color.white;
				lbl_tips.Text = Language.GetTextByLanguageId(319);
				buyType = PreBuyType.canbuy;
			}else{
				lbl_tips.Color = Color.white;
				// Remaining purchases are the limit minus the buys recorded in PrestigeShopData;
				// for example, a limit of 5 with 5 bought gives 0, which is shown in red and
				// blocks buying.
				int allnum = theConfigVo.num - PrestigeShopData.Ins.GetBuyCount(theConfigVo.id);
				if ( allnum >0 ) {
					buyType = PreBuyType.canbuy;
					lbl_tips.Text = Const.GetColorString(Language.GetTextByLanguageId(320) + 
					                                     Const.GetColorString(allnum.ToString(),"2af00f"),
					                                     "bebeb7");
				}else{
					buyType = PreBuyType.timeless;
					lbl_tips.Text = Const.GetColorString(Language.GetTextByLanguageId(320) +
					                                     Const.GetColorString(allnum.ToString(),"dd3030"),
					                                     "bebeb7");
				}
			}
		}else{
			lbl_tips.Text = msg;
		}
		// Price icon and text are set only for this one resource id; for any other id they keep
		// whatever they showed before.
		if ( theConfigVo.propsid == 1000009) {
			sp_cion.SetSpriteName("pic_dj_0007_01");
			lbl_price.Text = theConfigVo.propsnum.ToString();
		}
	}

	//点击兑换
	private void OnSelfClicked(CButton btn){
		if ( theConfigVo == null ) {
			return;
		}
		switch(buyType) {
		case PreBuyType.canbuy:
			// The confirm text is filled with the price, the item count and the displayed name.
			string msg = Language.GetTextByLanguageId(321,theConfigVo.propsnum,theConfigVo.itemInfo[1],lbl_name.Text);
			// Only the sure button of the two-button popup sends the request; cancel sends
			// nothing.
			MediatorManager.Ins.OpenPopUpMediatorTwo(msg,OnBtnSure);
			break;
		case PreBuyType.none:
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(322));
			break;
		case PreBuyType.needLevel:
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(323));
			break;
		case PreBuyType.vipLevel:
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(324));
			break;
		case PreBuyType.timeless:
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(325));
			break;
		}
	}

	private void OnBtnSure(){
		// The result comes back as ExchangeResp, which updates resources and the buy record.
		PrestigeShopData.Ins.SendExchangeReq(theConfigVo.id);
	}
}
