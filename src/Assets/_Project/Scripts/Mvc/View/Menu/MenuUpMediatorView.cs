/*
 * Drives the top-right strip of feature buttons on the main menu: it looks up the widgets from the
 * panel, wires their clicks to open mediators, decides for each activity type whether its button
 * shows, and turns red-dot sprites on or off from the data singletons. FirstOpen relies on the
 * fields GetCom assigns; it subscribes the refresh methods to data-change delegates, hides every
 * button, then runs each refresh once to rebuild the strip. Visibility goes through
 * RefreshActivityBtn(type), and an unfinished guide hides all entries. Most red-point refreshers
 * return early while MenuMediator.isNoOpen is set. The preview button is kept after the last
 * visible button by renaming its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MenuUpMediatorView : BaseView {

	//右侧顶部功能
	public CButton btn_switch_top;
	public CGameObject go_menu_top;
	public CGrid grid_menu_top;
	public CButton btn_001_pay;
	public CButton btn_002_first_pay;
	public CSprite sp_first_pay_redPoint;
	public CButton btn_003_sign;
	public CSprite sp_sign_redPoint;
	public CButton btn_004_vitality;
	public CLabel lbl_unlocklevel_vitality;
	public CSprite sp_vitality_redPoint;
	public CButton btn_005_activity;
	public CSprite sp_activity_redPoint;
	public CButton btn_006_GemTroops;
	public CSprite sp_gemTroops_redPoint;
	public CButton btn_007_HardWorkWarBook;
	public CSprite sp_hardWorkWarBook_redPoint;
	public CButton btn_008_GrassHouse;
	public CSprite sp_grassHouse_redPoint;
	public CButton btn_009_PeachSworn;
	public CSprite sp_peachSworn_redPoint;
	public CButton btn_010_SevenDay;
	public CSprite sp_sevenDay_redPoint;
	CButton btn_011_SilverTurntable;
	public CSprite sp_SilverTurntable_redPoint;
	CButton btn_012_ArmyFlag;
	public CSprite sp_ArmyFlag_redPoint;
	CButton btn_013_MonthCard;
	public CSprite sp_MonthCard_redPoint;
	public CButton btn_005_review;       //预告
	public CLabel lbl_unlocklevel;
	public CButton btn_questionnaire;
	public CButton btn_014_FaceBook;
	CButton btn_015_MonthLogin;
	public CSprite sp_MonthLogin_redPoint;
	public bool isSwitchTop;          //是否换开右侧顶部功能按钮
	public bool isVitality;//体力是否已经在等级限制下，true： 打开


    /// <summary>
    /// Starts the button effect on the pay, first-pay and review buttons, then routes every strip
    /// button except the toggle through CommonBtnClick with the same click sound.
    /// </summary>
    public override void Init(CPanel panel)
	{
		base.Init(panel);
		Singleton<EffectManager>.Ins.PlayUiEffect("chongzhitexiao", btn_001_pay.tf, btn_001_pay.GetWidget());
		Singleton<EffectManager>.Ins.PlayUiEffect("chongzhitexiao", btn_002_first_pay.tf, btn_002_first_pay.GetWidget());
		Singleton<EffectManager>.Ins.PlayUiEffect("chongzhitexiao", btn_005_review.tf, btn_005_review.GetWidget());

		// The toggle gets its own handler because it moves the grid instead of opening a mediator.
		btn_switch_top.SetClickDelegate(SwitchTopBtnClick);
		btn_001_pay.SetClickDelegate(CommonBtnClick);
		btn_001_pay.SetClickSound("ui_dianji2");
		btn_002_first_pay.SetClickDelegate(CommonBtnClick);
		btn_002_first_pay.SetClickSound("ui_dianji2");
		btn_003_sign.SetClickDelegate(CommonBtnClick);
		btn_003_sign.SetClickSound("ui_dianji2");
		btn_004_vitality.SetClickDelegate(CommonBtnClick);
		btn_004_vitality.SetClickSound("ui_dianji2");
		btn_005_activity.SetClickDelegate(CommonBtnClick);
		btn_005_activity.SetClickSound("ui_dianji2");
		btn_006_GemTroops.SetClickDelegate(CommonBtnClick);
		btn_006_GemTroops.SetClickSound("ui_dianji2");             
		btn_007_HardWorkWarBook.SetClickDelegate(CommonBtnClick);
		btn_007_HardWorkWarBook.SetClickSound("ui_dianji2");             
		btn_008_GrassHouse.SetClickDelegate(CommonBtnClick);
		btn_008_GrassHouse.SetClickSound("ui_dianji2");            
		btn_009_PeachSworn.SetClickDelegate(CommonBtnClick);
		btn_009_PeachSworn.SetClickSound("ui_dianji2");            
		btn_010_SevenDay.SetClickDelegate(CommonBtnClick);
		btn_010_SevenDay.SetClickSound("ui_dianji2");             
		btn_011_SilverTurntable.SetClickDelegate(CommonBtnClick);
		btn_011_SilverTurntable.SetClickSound("ui_dianji2");             
		btn_012_ArmyFlag.SetClickDelegate(CommonBtnClick);
		btn_012_ArmyFlag.SetClickSound("ui_dianji2");             
		btn_013_MonthCard.SetClickDelegate(CommonBtnClick);
		btn_013_MonthCard.SetClickSound("ui_dianji2");            
		btn_014_FaceBook.SetClickDelegate(CommonBtnClick);
		btn_014_FaceBook.SetClickSound("ui_dianji2");
		btn_015_MonthLogin.SetClickDelegate(CommonBtnClick);
		btn_015_MonthLogin.SetClickSound("ui_dianji2");
		btn_005_review.SetClickDelegate(CommonBtnClick);
		btn_005_review.SetClickSound("ui_dianji2");
		btn_questionnaire.SetClickDelegate(CommonBtnClick);
		btn_questionnaire.SetClickSound("ui_dianji2");
    }

    /// <summary>
    /// Each lookup key is the widget's type in parentheses followed by its name, and the result is
    /// cast to the matching wrapper type. A renamed widget in the panel makes the cast yield null
    /// for that field.
    /// </summary>
    protected override void GetCom()
    {
        //右侧顶部功能获取
        btn_switch_top = panel.GetCom("(Button)btn_switch_top") as CButton;
		go_menu_top = panel.GetCom("(GameObject)go_menu_top");
		grid_menu_top = panel.GetCom("(Grid)grid_menu_top") as CGrid;
		btn_001_pay = panel.GetCom("(Button)btn_001_pay") as CButton;
		btn_002_first_pay = panel.GetCom("(Button)btn_002_first_pay") as CButton;
		sp_first_pay_redPoint = panel.GetCom("(Sprite)sp_first_pay_redPoint") as CSprite;
		btn_003_sign = panel.GetCom("(Button)btn_003_sign") as CButton;
		sp_sign_redPoint = panel.GetCom("(Sprite)sp_sign_redPoint") as CSprite;
		btn_004_vitality = panel.GetCom("(Button)btn_004_vitality") as CButton;
		lbl_unlocklevel_vitality = panel.GetCom("(Label)lbl_unlocklevel_vitality") as CLabel;
		sp_vitality_redPoint = panel.GetCom("(Sprite)sp_vitality_redPoint") as CSprite;
		btn_005_activity = panel.GetCom("(Button)btn_005_activity") as CButton;
		sp_activity_redPoint = panel.GetCom("(Sprite)sp_activity_redPoint") as CSprite;
		btn_006_GemTroops = panel.GetCom("(Button)btn_006_GemTroops") as CButton;
		sp_gemTroops_redPoint = panel.GetCom("(Sprite)sp_gemTroops_redPoint") as CSprite;
		btn_007_HardWorkWarBook = panel.GetCom("(Button)btn_007_HardWorkWarBook") as CButton;
		sp_hardWorkWarBook_redPoint = panel.GetCom("(Sprite)sp_hardWorkWarBook_redPoint") as CSprite;
		btn_008_GrassHouse = panel.GetCom("(Button)btn_008_GrassHouse") as CButton;
		sp_grassHouse_redPoint = panel.GetCom("(Sprite)sp_grassHouse_redPoint") as CSprite;
		btn_009_PeachSworn = panel.GetCom("(Button)btn_009_PeachSworn") as CButton;
		sp_peachSworn_redPoint = panel.GetCom("(Sprite)sp_peachSworn_redPoint") as CSprite;
		btn_010_SevenDay = panel.GetCom("(Button)btn_010_SevenDay") as CButton;
		sp_sevenDay_redPoint = panel.GetCom("(Sprite)sp_sevenDay_redPoint") as CSprite;
		btn_011_SilverTurntable = panel.GetCom("(Button)btn_011_SilverTurntable") as CButton;
		sp_SilverTurntable_redPoint = panel.GetCom("(Sprite)sp_SilverTurntable_redPoint") as CSprite;
		btn_012_ArmyFlag = panel.GetCom("(Button)btn_012_ArmyFlag") as CButton;
		sp_ArmyFlag_redPoint = panel.GetCom("(Sprite)sp_ArmyFlag_redPoint") as CSprite;
		btn_013_MonthCard = panel.GetCom("(Button)btn_013_MonthCard") as CButton;
		btn_014_FaceBook = panel.GetCom("(Button)btn_014_FaceBook") as CButton;
		btn_015_MonthLogin = panel.GetCom("(Button)btn_015_MonthLogin") as CButton;
		sp_MonthLogin_redPoint = panel.GetCom("(Sprite)sp_MonthLogin_redPoint") as CSprite;
		sp_MonthCard_redPoint = panel.GetCom("(Sprite)sp_MonthCard_redPoint") as CSprite;
		btn_005_review = panel.GetCom("(Button)btn_005_review") as CButton;
		lbl_unlocklevel = panel.GetCom("(Label)lbl_unlocklevel") as CLabel;
		btn_questionnaire = panel.GetCom("(Button)btn_questionnaire") as CButton;
        }

	/// <summary>
	/// Handlers are added with += and nothing in this class removes them, so each extra call to
	/// this method adds another subscription per delegate. Every button is hidden first so that
	/// only the refresh calls below turn buttons back on.
	/// </summary>
	public void FirstOpen()
	{
		isSwitchTop = false;
		VitalityData.Ins.UpdateVitalityNumDelegate2 += RefreshVitalityRedPointShow;
		DBOActivityData.Ins.updateMenuActivityDelegate += RefreshActivityBtn;
		InsideActivityData.Ins.updateMenuActivityDelegate += RefreshActivityBtn;
		WarBookActivityData.Ins.UpdateShopActivityItemDelegate += RefreshWarBookRedPointShow;
		ShopActivityData.Ins.UpdateShopActivityItemDelegate += RefreshGemShopTroopsRedPointShow;
		MonthLoginData.Ins.updateAccumulateRewardDelegate += RefreshMonthLoginRedPointShow;
		MonthLoginData.Ins.updateMonthLoginItemDelegate += RefreshMonthLoginRedPointShowById;
		MonthLoginData.Ins.updateCurMonthLoginDelegate += RefreshMonthLoginRedPointShow;

		btn_001_pay.SetActive(false);
		btn_002_first_pay.SetActive(false);
		btn_003_sign.SetActive(false);
		btn_004_vitality.SetActive(false);
		btn_005_activity.SetActive(false);
		btn_006_GemTroops.SetActive(false);
		btn_007_HardWorkWarBook.SetActive(false);
		btn_008_GrassHouse.SetActive(false);
		btn_009_PeachSworn.SetActive(false);
		btn_010_SevenDay.SetActive(false);
		btn_011_SilverTurntable.SetActive(false);
		btn_012_ArmyFlag.SetActive(false);
		btn_questionnaire.SetActive(false);
		btn_013_MonthCard.SetActive(false);
		btn_014_FaceBook.SetActive(false);
		btn_015_MonthLogin.SetActive(false);
		sp_MonthCard_redPoint.SetActive(false);
		RefreshActivityBtn();
		RefreshVitalityRedPointShow();
		RefreshSignRedPointShow();
		// The body of RefreshWarBookRedPointShow reads neither argument and always checks
		// HardWorkingWarBook, so the null message and the type passed here do not change its
		// result; the same holds for the next call with GemShopTroops.
		RefreshWarBookRedPointShow(null, ActivityType.GemShopTroops);
		RefreshGemShopTroopsRedPointShow(null, ActivityType.HardWorkingWarBook);
		// These item ids are the ones each method tests, so passing them forces one full check at
		// startup.
		RefreshPeachSwornRedPointShow(1070104);
		RefreshGrassHouseRedPointShow(1070101);
		RefreshActivityRedPointShow();
		RefreshFirstPayRedPointShow();
		RefreshSevenDayRedPointShow();
		RefreshArmyFlagRedPointShow();
		RefreshMonthCardRedPointShow();
		RefreshMonthLoginRedPointShow();
		// RefreshModueleBtn runs last, so its choice for the month-login button stands even where
		// the guide branch in RefreshActivityBtn hid that button.
		UpdatePreSystemBtn();
		RefreshModueleBtn();//根据服务器开关刷新模块
	}

	/// <summary> 切换顶部功能按钮 </summary>
	void SwitchTopBtnClick(CButton source)
	{
		// State flips before the branch. Starting from false, the first click sets it to true and
		// moves the grid to x=753; the next click sets it back and moves the grid to x=217. Both
		// moves keep y=154 and last 0.5 seconds, and the button sprite changes to match.
		isSwitchTop = !isSwitchTop;
		if (isSwitchTop) {
			Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_top.tf, grid_menu_top.tf.localPosition, new Vector3 (753, 154, 0), 0.5f);
			btn_switch_top.SetSpriteName("icon_zjm_0004_01");
		} else {
			Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_top.tf, grid_menu_top.tf.localPosition, new Vector3 (217, 154, 0), 0.5f);
			btn_switch_top.SetSpriteName("icon_zjm_0003_01");
		}
	}

	/// <summary>
	/// Picks the target by comparing the clicked button reference against each field in turn; a
	/// button that matches no branch does nothing.
	/// </summary>
	void CommonBtnClick(CButton source)
	{
		if (source == btn_001_pay) {//充值
			MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
		} else if (source == btn_002_first_pay) {//首充
			MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().Open();
		} else if (source == btn_003_sign) {//签到
			MediatorManager.Ins.GetBaseMediator<SignMediator>().Open();
		} else if (source == btn_004_vitality) {//体力
			// Opening vitality also reports the Activity step with argument 0 to the assistant
			// manager.
			MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Open();
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Activity, 0);
		} else if (source == btn_005_activity) {//活动
			MediatorManager.Ins.GetBaseMediator<ActivityMediator>().Open();
		} else if (source == btn_006_GemTroops) {//珍稀兵团活动
			// The two shop-style activities are opened by setting the function type on their
			// mediator, not by calling Open.
			MediatorManager.Ins.GetBaseMediator<ShopActivityMediator>().SetCurEFunctionType(ActivityType.GemShopTroops);
		} else if (source == btn_007_HardWorkWarBook) {//好感经验书
			MediatorManager.Ins.GetBaseMediator<WarBookActivityMediator>().SetCurEFunctionType(ActivityType.HardWorkingWarBook);
		} else if (source == btn_008_GrassHouse) {////三顾草庐
			MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().Open();
		} else if (source == btn_009_PeachSworn) {////桃源结义
			MediatorManager.Ins.GetBaseMediator<PeachSwornActivityMediator>().Open();
		} else if (source == btn_010_SevenDay) {////菜刀经验活动
			MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().Open();
		} else if (source == btn_011_SilverTurntable) {////银库转盘活动
			MediatorManager.Ins.GetBaseMediator<SilverTurntableMediator>().Open();
		} else if (source == btn_012_ArmyFlag) {////军令旗活动
			MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().Open();
		} else if (source == btn_013_MonthCard) {////月卡
			MediatorManager.Ins.GetBaseMediator<MonthCardMediator>().Open();
		} else if (source == btn_014_FaceBook) {////拉人回归活动
			MediatorManager.Ins.GetBaseMediator<FaceBookMediator>().Open();
		}else if (source == btn_015_MonthLogin) {////月签到
			MediatorManager.Ins.GetBaseMediator<MonthLoginMediator>().Open();
		} else if (source == btn_005_review) {//预告：好评有礼
			// The preview button calls OpenFun on the assistant mediator, not Open.
			MediatorManager.Ins.GetBaseMediator<AssistantMediator>().OpenFun();
		} else if (source == btn_questionnaire) {//问卷调研
			MediatorManager.Ins.GetBaseMediator<QuestionnaireMediator>().Open();
		}

	}

    /// <summary> 刷新活动按钮 </summary>
    public void RefreshActivityBtn(ActivityType type)
    {
		// Without a current role nothing changes, including the grid layout.
		RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
		if (roleVo != null) {
			switch (type) {
			case ActivityType.ThreeVisitGrassHouse://三顾草庐
				InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				// Three-visit, peach, silver, gem-troops and war-book buttons need the activity,
				// its message and openLevel <= role level. Example: openLevel 30 at role level 28
				// hides the button, and at level 30 it shows.
				if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
					btn_008_GrassHouse.SetActive(true);
				} else {
					btn_008_GrassHouse.SetActive(false);
				}
				break;
			case ActivityType.PeachSworn://桃园结义
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
					btn_009_PeachSworn.SetActive(true);
				} else {
					btn_009_PeachSworn.SetActive(false);
				}
				break;
			case ActivityType.SevenDayHappy://七天大乐透
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				// Seven-day and army-flag only need the activity to exist; no level is checked.
				if (insideActVo != null) {
					btn_010_SevenDay.SetActive(true);
				} else {
					btn_010_SevenDay.SetActive(false);
				}
				break;
			// Types with an empty case leave every button as it is but still reach the Reposition
			// below.
			case ActivityType.CaoChongWeigh:
				break;
			case ActivityType.SliverTreasury://银库转盘
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
					btn_011_SilverTurntable.SetActive(true);
				} else {
					btn_011_SilverTurntable.SetActive(false);
				}
				break;
			case ActivityType.ArmyFlag://军令旗
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				if (insideActVo != null) {
					btn_012_ArmyFlag.SetActive(true);
				} else {
					btn_012_ArmyFlag.SetActive(false);
				}
				break;
			case ActivityType.GrassBoatBorrowArrow:
				break;
			case ActivityType.SevenCaptureMH:
				break;
			case ActivityType.GemShopTroops://珍稀兵团活动
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
					btn_006_GemTroops.SetActive(true);
				} else {
					btn_006_GemTroops.SetActive(false);
				}
				break;
			case ActivityType.HardWorkingWarBook://好感经验书
				insideActVo = InsideActivityData.Ins.GetActivityByActType(type);
				if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
					btn_007_HardWorkWarBook.SetActive(true);
				} else {
					btn_007_HardWorkWarBook.SetActive(false);
				}
				break;
			case ActivityType.SevenSign:
				DBOActVo dboActVo = DBOActivityData.Ins.GetActivityByActType(type);
				if (dboActVo != null) {
						btn_003_sign.SetActive(true);
				} else {
					btn_003_sign.SetActive(false);
				}
				break;
			case ActivityType.FirstChargeReward:
				RechargeInfoMessageVo info = RechargeData.Ins.GetRechargeInfo();
				// With no recharge info the first-pay button keeps its current state.
				if (info != null) {
					// Status 1 always shows the button; any other status falls through to the
					// otherData check.
					if (info.status == 1) {//已经完成首冲的话首冲入口就关闭；未完成则打开入口显示
						btn_002_first_pay.SetActive(true); //若是未充值，则允许打开
					} else {//判断首冲活动是否开启，未领取奖励情况下，才显示入口，领取后，首冲入口关闭
                        dboActVo = DBOActivityData.Ins.GetActivityByActType(type);
						//otherData:3;1;0   1正常点击，0已经领取 2 已领奖账号级别
						if (dboActVo != null && dboActVo.otherData != null && dboActVo.otherData.Split (';').Length>=3) {
							if (GameUtil.IntParse (dboActVo.otherData.Split (';') [2]) == 1) {
								btn_002_first_pay.SetActive(false);
							} else {//如果是账号级已经领取了
								btn_002_first_pay.SetActive(true);
							}
						} else {
							btn_002_first_pay.SetActive(false);
						}
					}
				}
				break;
			case ActivityType.Questionnaire://问卷调查
				dboActVo = DBOActivityData.Ins.GetActivityByActType(type);
				if (dboActVo != null)
					btn_questionnaire.SetActive(true);
				else
					btn_questionnaire.SetActive(false);
				break;
			case ActivityType.FaceBook:
				dboActVo = DBOActivityData.Ins.GetActivityByActType(type);
				if (dboActVo != null) {
					btn_014_FaceBook.SetActive(true);
				} else {
					btn_014_FaceBook.SetActive(false);
				}
				break;
			default:
				// Every type not named above lands here, so the generic activity button shows
				// whenever the operation activity list has at least one entry.
				List<DBOActVo> actVoList = DBOActivityData.Ins.GetOperationActivityList();
				if (actVoList != null && actVoList.Count > 0) {
					btn_005_activity.SetActive(true);
				} else {
					btn_005_activity.SetActive(false);
				}
				break;
			}
			// Reposition runs before the guide check below, so any buttons the guide branch hides
			// stay in the layout computed here until the next reposition.
			grid_menu_top.Reposition();


			//如果新手引导没有完成,先关闭入口
			if (!GuideMgr.Ins.IsGuideComplete()) {
				btn_001_pay.SetActive(false);
				btn_002_first_pay.SetActive(false);
				btn_003_sign.SetActive(false);
				btn_004_vitality.SetActive(false);
				btn_005_activity.SetActive(false);
				btn_006_GemTroops.SetActive(false);
				btn_007_HardWorkWarBook.SetActive(false);
				btn_008_GrassHouse.SetActive(false);
				btn_009_PeachSworn.SetActive(false);
				btn_010_SevenDay.SetActive(false);
				btn_011_SilverTurntable.SetActive(false);
				btn_012_ArmyFlag.SetActive(false);
				btn_013_MonthCard.SetActive(false);
				btn_014_FaceBook.SetActive(false); 
				btn_015_MonthLogin.SetActive(false); 
				btn_questionnaire.SetActive(false);
			} else {
				// The parameter of config entry 134 is parsed as a level. At or above that level
				// the month card button is shown; below it this branch leaves the button
				// unchanged.
				CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo> (134);
				if (curConfigVo != null) {
					// int.Parse throws on a non-numeric parameter, unlike GameUtil.IntParse used
					// elsewhere in this class.
					if (roleVo.level >= int.Parse(curConfigVo.parameter)) {
						btn_013_MonthCard.SetActive(true); 
					}
				}
			}
			// Runs after each single-type refresh, so the preview name is recomputed once per
			// activity when called from the loop in the overload below.
			SetBtnPreviewAlwaysRight();
		}
	}

	/// <summary>
	/// 刷新所有活动按钮
	/// </summary>
	public void RefreshActivityBtn()
	{
		// While the menu mediator reports isNoOpen, neither the strip nor its toggle is touched.
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		if (GuideMgr.Ins.IsGuideComplete()) {
			// Each activity in the list is refreshed by its type, so duplicate types are simply
			// processed again with the same result.
			List<BaseActVo> voList = ActivityData.Ins.GetActivityList();
			if (voList != null && voList.Count > 0) {
				for (int i = 0; i < voList.Count; i++) {
					RefreshActivityBtn(voList[i].type);
				}
			}
			// The toggle and container are shown only after a completed guide; otherwise both are
			// hidden and the per-type pass is skipped.
			btn_switch_top.SetActive(true);
			go_menu_top.SetActive(true);

			UpdatePreSystemBtn();
			SetBtnPreviewAlwaysRight();
		} else {
			btn_switch_top.SetActive(false);
			go_menu_top.SetActive(false);
		}
	}
	/// <summary>
	/// 根据服务器屏蔽模块刷新
	/// </summary>
	public void RefreshModueleBtn()
	{
		// Only the presence of the SignNum type in the server's closed-module list matters; this
		// ignores guide state and role level.
		if (MonthLoginData.Ins.closeModuleList.Contains((int)MonthLoginType.SignNum))
		{
			btn_015_MonthLogin.SetActive(false);
		}
		else
		{
			btn_015_MonthLogin.SetActive(true);
		}

	}

	// 调用此方法确保预告（好评）按钮始终靠右
	public void SetBtnPreviewAlwaysRight()
	{
		// Collects the names of active siblings in child order, excluding the preview button
		// itself.
		List<string> comList = new List<string>();
		// The name is reset first so the loop can recognise the preview button by its own name;
		// after an earlier rename it would otherwise be counted as an ordinary sibling.
		btn_005_review.Go.name = "(Button)btn_005_review";
		for (int i = 0; i < grid_menu_top.tf.childCount; i++)
		{
			Transform tf = grid_menu_top.tf.GetChild(i);
			if (tf.name != "(Button)btn_005_review")
			{
				if (tf.gameObject.activeInHierarchy)
					comList.Add(tf.name);
			}
		}

		int comCount = comList.Count;
		// With no other active button the preview keeps its own name.
		if (comCount < 1)
			return;

		// maxPerLine is treated as a row length. Example: with maxPerLine 5 and three active
		// buttons, the name becomes the third button's name plus '1', e.g.
		// "(Button)btn_003_sign1", which sorts right after that button in name order.
		int row = grid_menu_top.uiGrid.maxPerLine;
		if (comCount < row)
		{
			btn_005_review.Go.name = comList[comCount - 1] + '1';
		}
		else
		{
			// With at least maxPerLine active buttons the fifth active name is used. Example:
			// seven active buttons and maxPerLine 5 places the preview after the fifth, at the end
			// of the first row.
			btn_005_review.Go.name = comList[4] + '1';
		}
	}

	/// <summary>
	/// Decides the preview button first, then walks every system-open config entry. In full mode an
	/// entry whose level_pre equals the role level is set gray with the flag true, and every other
	/// entry is set white with false. With refreshPreviewOnly, only matching entries are touched
	/// and the rest keep their state.
	/// </summary>
	public void UpdatePreSystemBtn(bool refreshPreviewOnly = false)
	{
		if (btn_005_review == null)
			return;
		RefreshBtnPreview();
		// GetCurRole is read here without a null check, unlike RefreshActivityBtn.
		int level = RoleData.Ins.GetCurRole().level;
		List<SystemOpenConfigVo> voList = ConfigManager.Ins.GetList<SystemOpenConfigVo>();
		for (int i = 0; i < voList.Count; i++) {
			SystemOpenConfigVo vo = voList[i];
			if (refreshPreviewOnly)
			{
				if (level == vo.level_pre)
				{
					MediatorManager.Ins.GetBaseMediator<MenuMediator>().SetPreBtnState(vo, Color.gray, true);
				}
			}
			else if (level == vo.level_pre)
			{ //当前等级为预告等级，显示预告
				MediatorManager.Ins.GetBaseMediator<MenuMediator>().SetPreBtnState(vo, Color.gray, true);
			}
			else
			{
				MediatorManager.Ins.GetBaseMediator<MenuMediator>().SetPreBtnState(vo, Color.white, false);
			}
		}
	}

	/// <summary>
	/// Hidden while the guide is unfinished. Otherwise the first config entry whose range level_yl
	/// &lt;= level &lt; level_unlock sets the icon, scale and unlock label, and stops the search.
	/// </summary>
	private void RefreshBtnPreview()
	{
		if (!GuideMgr.Ins.IsGuideComplete())
		{
			btn_005_review.SetActive(false);
			return;
		}
		int level = RoleData.Ins.GetCurRole().level;
		List<SysUnLockConfigVo> voList = ConfigManager.Ins.GetList<SysUnLockConfigVo>();
		bool isNeedShow = false;
		for (int i = 0; i < voList.Count; i++)
		{
			SysUnLockConfigVo vo = voList[i];
			// Example: level_yl 15 and level_unlock 20 show the button from level 15 to 19 with
			// the label formatted with 20; at level 20 the range no longer matches and, if no
			// later entry matches, the button hides.
			if (level >= vo.level_yl && level < vo.level_unlock)
			{
				btn_005_review.SetSpriteName(vo.icon);
				lbl_unlocklevel.Text = string.Format(Language.GetTextByLanguageId(1606), vo.level_unlock);
				isNeedShow = true;
				btn_005_review.tf.localScale = vo.iconScale;
				break;
			}
		}
		btn_005_review.SetActive(isNeedShow);
	}

	/************************************************新加*******************************************************/
	/// <summary>
	/// 刷新等级开放
	/// </summary>
	public void CheckOpenLevel()
	{
		RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
		if (roleVo != null) {
			//单个活动类型
			//珍稀兵团活动
			InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.GemShopTroops);
			if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
				RefreshActivityBtn(ActivityType.GemShopTroops);
			}
			//好感经验书
			insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.HardWorkingWarBook);
			if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
				RefreshActivityBtn(ActivityType.HardWorkingWarBook);
			}
			//银库转盘
			insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SliverTreasury);
			if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
				RefreshActivityBtn(ActivityType.SliverTreasury);
			}
			//三顾草庐
			insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ThreeVisitGrassHouse);
			if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
				RefreshActivityBtn(ActivityType.ThreeVisitGrassHouse);
			}
			//桃园结义
			insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.PeachSworn);
			if (insideActVo != null && insideActVo.messageVo!=null && insideActVo.messageVo.openLevel <= roleVo.level) {
				RefreshActivityBtn(ActivityType.PeachSworn);
			}

			int playerLevel = RoleData.Ins.GetCurRole().level;
			// Example: if the configured vitality level is 20, level 19 gives false and level 20
			// gives true.
			isVitality = playerLevel >= Singleton<CurConfigManager>.Ins.VitalityOpenPlayerLevel;
		} else {
            isVitality = false;
		}
		grid_menu_top.Reposition();
	}

	/// <summary>
	/// 刷新首充红点显示
	/// </summary>
	public void RefreshFirstPayRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;
		DBOActVo vo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
		if (vo != null) {
			// A task counts as claimable when it has progress above zero and receiveProgress at or
			// below zero; one such task is enough.
			for (int i = 0; i < vo.tasks.Count; i++) {
				if (vo.tasks[i].receiveProgress <= 0 && vo.tasks[i].progress > 0) {
					isRedPoint = true;
					break;
				}
			}
		}
		sp_first_pay_redPoint.SetActive(isRedPoint);
	}
	
	/// <summary>
	/// 刷新体力红点显示
	/// </summary>
	public void RefreshVitalityRedPointShow(int taskId = 0)
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;
		List<VitalityNumVo> taskList = VitalityData.Ins.GetVitalityNumVoList();
		for (int i = 0; i < taskList.Count; i++) {
			// Tasks with no message are skipped. A task counts when progress is non-zero and
			// receiveProgress is exactly 0.
			if (taskList [i].messageVo != null && taskList [i].messageVo.progress != 0 && taskList [i].messageVo.receiveProgress == 0) {
				isRedPoint = true;
				break;
			}
		}
		if (isRedPoint) {
			sp_vitality_redPoint.SetActive (true);
		} else {
			sp_vitality_redPoint.SetActive (false);
		}
	}
	/// <summary>
	/// 刷新签到红点显示
	/// </summary>
	public void RefreshSignRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		List<ActTaskVo> taskList = SignData.Ins.GetSignSortedList(); 
		bool isRedPoint = false;
		// An item counts in two ways: progress 1 with receiveProgress 0, or progress 1 with
		// receiveProgress 1 when the role's VIP level reaches the item's requirement. Example:
		// requirement "3" and VIP 4 turns the point on; VIP 2 does not.
		foreach (ActTaskVo item in taskList) {
			// messageVo is read without a null check, unlike the vitality loop.
			if (item.messageVo.receiveProgress == 0) {
				if (item.messageVo.progress == 1) {
					isRedPoint = true;
					break;
				}
			} else if (item.messageVo.receiveProgress == 1 && item.messageVo.progress == 1) {
				RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
				if (roleVo != null) {
					int add_vipLevel = GameUtil.IntParse(item.rewardConfigVo.requirement);
					if (roleVo.vipLevel >= add_vipLevel) {
						isRedPoint = true;
						break;
					}
				}
			}
		}
		sp_sign_redPoint.SetActive(isRedPoint);
	}
	/// <summary>
	/// 刷新战争书红点显示
	/// </summary>
	public void RefreshWarBookRedPointShow(TaskMessageVo messageVo, ActivityType type)
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;
		InsideActVo vo = InsideActivityData.Ins.GetActivityByActType(ActivityType.HardWorkingWarBook);
		if (vo != null) {
			for (int i = 0; i < vo.tasks.Count; i++) {
				if (vo.tasks[i].taskId != 0 && vo.tasks[i] != null && vo.tasks[i].progress > 0) {
					isRedPoint = true;
					break;
				}
			}
		}
		sp_hardWorkWarBook_redPoint.SetActive(isRedPoint);
	}
	/// <summary>
	/// 刷新是实力兵团红点显示
	/// </summary>
	public void RefreshGemShopTroopsRedPointShow(TaskMessageVo messageVo, ActivityType type)
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;
		InsideActVo vo = InsideActivityData.Ins.GetActivityByActType(ActivityType.GemShopTroops);
		if (vo != null) {
			for (int i = 0; i < vo.tasks.Count; i++) {
				if (vo.tasks[i].taskId != 0 && vo.tasks[i] != null && vo.tasks[i].progress > 0) {
					isRedPoint = true;
					break;
				}
			}
		}
		sp_gemTroops_redPoint.SetActive(isRedPoint);
	}
	/// <summary>
	/// 刷新三顾茅庐红点显示
	/// </summary>
	public void RefreshGrassHouseRedPointShow(int itemId)
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		// Any other item id leaves the red point as it is, so callers can pass every item change
		// through here.
		if (itemId == 1070101) {
			// Shows the point while at least one of this item is held.
			ItemVo itemVo = ItemData.Ins.GetItem(itemId);
			if (itemVo != null && itemVo.messageVo.itemNum > 0) {
				sp_grassHouse_redPoint.SetActive(true);
			} else {
				sp_grassHouse_redPoint.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 刷新桃园结义红点显示
	/// </summary>
	public void RefreshPeachSwornRedPointShow(int itemId)
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		// A change to any of the three items re-checks all three together; the point shows when
		// any count is above zero and hides when all are missing or empty.
		if (itemId == 1070104 || itemId == 1070103 || itemId == 1070102) {
			ItemVo itemVo = ItemData.Ins.GetItem(1070104); //白桃
			ItemVo itemVo2 = ItemData.Ins.GetItem(1070103); //绿桃
			ItemVo itemVo3 = ItemData.Ins.GetItem(1070102); //红桃
			if (itemVo == null && itemVo2 == null && itemVo3 == null) {
				sp_peachSworn_redPoint.SetActive(false);
			} else {
				if ((itemVo != null && itemVo.messageVo.itemNum > 0) || (itemVo2 != null && itemVo2.messageVo.itemNum > 0) || (itemVo3 != null && itemVo3.messageVo.itemNum > 0)) {
					sp_peachSworn_redPoint.SetActive(true);
				} else {
					sp_peachSworn_redPoint.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// 刷新活动红点显示
	/// </summary>
	public void RefreshActivityRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;
		List<DBOActVo> voList = DBOActivityData.Ins.GetOperationActivityList();
		// Activities without a message are skipped. The flag is only ever set to true in this
		// loop, so one match in any activity keeps it on.
		for (int i = 0; i < voList.Count; i++) {
			if (voList[i].messageVo == null) {
				continue;
			}
			List<TaskMessageVo> taskList = voList[i].tasks;
			//类型1,4,6 累积充值
			if (voList[i].messageVo.uiType == 1 || voList[i].messageVo.uiType == 4 || voList[i].messageVo.uiType == 6) {
				if (taskList != null) {
					for (int j = 0; j < taskList.Count; j++) {
						// For types 1, 4 and 6 a task with progress 1 and receiveProgress other
						// than 1 is claimable; the break leaves only the task loop.
						if (taskList[j].receiveProgress != 1 && taskList[j].progress == 1) {
							isRedPoint = true;
							break;
						}
					}
				}
			//类型3 限购
			} else if (voList[i].messageVo.uiType == 3) {
				int num = 0;
				if (voList [i].tasks != null && voList [i].tasks.Count > 0) {
					// For type 3 only the first task counts: progress minus receiveProgress gives
					// what remains. Example: progress 3 and received 1 give 2, so the point shows;
					// 3 and 3 give 0.
					num = (int)voList [i].tasks [0].progress - (int)voList [i].tasks [0].receiveProgress;
				}
				if (num > 0) {
					isRedPoint = true;
				}
			}
		}
		sp_activity_redPoint.SetActive(isRedPoint);
	}

	public void RefreshSevenDayRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isShowRedPoint = false;
		// Nothing is checked when there is no current seven-day message, so the point hides.
		if (SevenDayActivityData.Ins.curSevenDayMessageVo != null) {
			int cur_day = SevenDayActivityData.Ins.curSevenDayDay;
			// Days from 1 up to the current day are scanned, so earlier unclaimed rewards still
			// count.
			for (int d = 1; d <= cur_day; d++){
				if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey (d)) {
					Dictionary<int, Dictionary<int, InsActTaskVo>> cur_taskList_daily = SevenDayActivityData.Ins.dicInsTaskItem_Vo [d];
					for (int t = 1; t <= cur_taskList_daily.Count; t++) {
						// Task ids are built from day and index; for example day 2 and task index
						// 3 give 23.
						int task_id = d * 10 + t;
						List<InsActTaskVo> taskList = SevenDayActivityData.Ins.GetActivityTaskList (d, task_id);
						for (int i = 0; i < taskList.Count; i++) {
							if (taskList[i].insideConfigVo != null) {
								string[] firstLine_split = taskList[i].insideConfigVo.details1.Split(';');
								if (firstLine_split != null && firstLine_split.Length>0) {
									// The first ';' field of details1 is read as a reward type,
									// and type 15 never triggers the point.
									int reward_type = GameUtil.IntParse(firstLine_split[0]);
									if (reward_type != 15 && taskList[i].messageVo != null && taskList[i].messageVo.receiveProgress != 1
										&& taskList[i].messageVo.progress == 1) {
											isShowRedPoint = true;
											sp_sevenDay_redPoint.SetActive(isShowRedPoint);
											// Returns on the first claimable task, after setting
											// the sprite, so the rest is not scanned.
											return;
									}
								}
							}
						}
					}
				}
			}
		}
		sp_sevenDay_redPoint.SetActive(isShowRedPoint);
	}

	public void RefreshSilverTurntableRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isShowRedPoint = false;
		sp_SilverTurntable_redPoint.SetActive(isShowRedPoint);
		// Only task key 1 is examined: its receiveProgress above zero shows the point, anything
		// else, including a missing key or message, hides it.
		if (SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(1) && SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo!=null
			&& SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo.receiveProgress > 0) {
			sp_SilverTurntable_redPoint.SetActive(true);
		}else{
			sp_SilverTurntable_redPoint.SetActive(false);
		}
	}

	public void RefreshArmyFlagRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isShowRedPoint = false;
		Dictionary<int, Dictionary<int, InsActTaskVo>> cur_taskList = ArmyFlagActivityData.Ins.dicInsTaskItem_Vo;
		// Keys are taken as 1 through Count, so a dictionary whose keys are not consecutive from 1
		// makes some lists get looked up by keys outside its set.
		for (int i = 1; i <= cur_taskList.Count; i++) {
			int d = i;
			List<InsActTaskVo> taskList = ArmyFlagActivityData.Ins.GetActivityAllTaskList(d);
			for (int i2 = 0; i2 < taskList.Count; i2++) {
				// Tasks whose config help is 2 never count; others need progress 1 and
				// receiveProgress other than 1, and the first match sets the sprite and returns.
				if (taskList[i2].insideConfigVo != null && taskList[i2].messageVo != null 
					&& taskList[i2].insideConfigVo.help != 2 && taskList[i2].messageVo != null 
					&& taskList[i2].messageVo.receiveProgress != 1 && taskList[i2].messageVo.progress == 1) {
						isShowRedPoint = true;
						sp_ArmyFlag_redPoint.SetActive(isShowRedPoint);
						return;
				}
			}
		}
		sp_ArmyFlag_redPoint.SetActive(isShowRedPoint);
	}

	/// <summary> 刷新月卡红点 </summary>
	public void RefreshMonthCardRedPointShow()
	{
		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRed = false;
		foreach (MonthCardVo monthCardVo in MonthCardData.Ins.GetMonthCardList())
		{
			// Only a card whose stats equal the Receiving state lights the point; cards with no
			// message are skipped.
			if (monthCardVo.messageVo != null && monthCardVo.messageVo.stats == (int)MonthCardState.Receiving)
			{
				isRed = true;
				break;
			}
		}
		sp_MonthCard_redPoint.SetActive(isRed);
	}

	/// <summary>
	/// Adapts the id-carrying delegate to the full refresh; the id itself is not used.
	/// </summary>
	public void RefreshMonthLoginRedPointShowById(int id)
	{
		RefreshMonthLoginRedPointShow();
	}
	/// <summary>
	/// 累签的礼包的红点
	/// </summary>
	public void RefreshMonthLoginRedPointShow()
	{

		if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
			return;
		bool isRedPoint = false;

		var item = MonthLoginData.Ins.GetMonthLoginVoList();
		for (int i = 0; i < item.Count; i++)
		{
			// Any item in the current-sign or re-sign state lights the point, and the loop keeps
			// going without effect once set.
			if (item[i].state == MonthLoginItemState.CurSignState || item[i].state == MonthLoginItemState.ResignState)
			{
				isRedPoint = true;
			}
		}
		var act = MonthLoginData.Ins.curMonthLoginMessageVo;
		// An acSignRewardIndex of -1 means no accumulated reward to check. Otherwise the config
		// entry at that index gives the day threshold; for example, a threshold of 7 with 7 signed
		// days lights the point, and 6 days does not.
		if (act != null && act.acSignRewardIndex!=-1)
		{
			var temp = ConfigManager.Ins.Get<SignAccumulateConfigVo>(act.acSignRewardIndex);
			if (temp!=null)
			{
				var haveSignDay = MonthLoginData.Ins.GetHadSignNum();
				if (haveSignDay >= temp.signdayaccumulate)
				{
					isRedPoint = true;
				}
			}
		}

		sp_MonthLogin_redPoint.SetActive(isRedPoint);
	}
}
