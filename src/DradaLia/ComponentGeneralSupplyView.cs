/*
 * Drives the floating widget for a general's supply countdown. UpdateGeneralSupply shows the
 * widget only when GeneralData has a supply message whose general exists. UpdateData turns the
 * remaining time into a progress bar and percentage and tracks the free-supply interval, and
 * GeneralSupplyComplete hides the widget again; the two Action fields let the owner react to start
 * and completion. ShowGeneralSupply shows a 0% version during the guide and sets GuideMgr's
 * fake-supply flag, which the click handler then consumes.
 */
using System;

public class ComponentGeneralSupplyView : BaseComponentView
{
	public CButton btn_general_supply;

	public CSprite sp_general_supply;

	public CProgressBar pb_general_supply;

	public CSprite sp_general_supply_fg;

	public CLabel lbl_general_supply;

	public CGameObject go_general_supply_effect_start;

	public CGameObject go_general_supply_effect_stop;

	public CSprite sp_free;

	/// <summary>
	/// Seconds left until the free supplement interval ends, refreshed only by UpdateData while a
	/// supply runs. A positive value shows sp_free and, once the guide is complete, makes clicks
	/// open SupplyTipMediator.
	/// </summary>
	private int interalLeftTime;

	public Action generalSupplyStartDelegate;

	public Action generalSupplyCompleteDelegate;


	protected override void GetCom()
	{
        this.btn_general_supply = (this.panel.GetCom("(Button)btn_general_supply") as CButton);
        this.sp_general_supply = (this.panel.GetCom("(Sprite)sp_general_supply") as CSprite);
        this.pb_general_supply = (this.panel.GetCom("(ProgressBar)pb_general_supply") as CProgressBar);
        this.sp_general_supply_fg = (this.panel.GetCom("(Sprite)sp_general_supply_fg") as CSprite);
        this.lbl_general_supply = (this.panel.GetCom("(Label)lbl_general_supply") as CLabel);
        this.go_general_supply_effect_start = this.panel.GetCom("(GameObject)go_general_supply_effect_start");
        this.go_general_supply_effect_stop = this.panel.GetCom("(GameObject)go_general_supply_effect_stop");
        this.sp_free = (this.panel.GetCom("(Sprite)sp_free") as CSprite);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.btn_general_supply.SetClickDelegate(new ClickDelegate(this.GeneralSupplyBtnClick));
		this.btn_general_supply.SetClickSound("ui_dianji2");
        // Both effects are attached once here. Later code switches between them only by toggling
        // their parent objects.
        Singleton<EffectManager>.Ins.PlayUiEffect("bubing", this.go_general_supply_effect_start.tf, this.lbl_general_supply.GetWidget(), 0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("bubing_01", this.go_general_supply_effect_stop.tf, this.lbl_general_supply.GetWidget(), 0f, true);
	}

	private void GeneralSupplyBtnClick(CButton source)
	{
		// Clicks are checked in order: the free-interval tip, then the guide's fake supply, then
		// the gold offer, and finally a plain popup when the supply cannot use gold.
		if (GuideMgr.Ins.IsGuideComplete() && this.interalLeftTime > 0)
		{
			MediatorManager.Ins.GetBaseMediator<SupplyTipMediator>().Open();
		}
		else if (GuideMgr.Ins.IsShowFakeSupply)
		{
			TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(334);
			string title = string.Empty;
			if (tipsConfigVo.text != null)
			{
				title = tipsConfigVo.text;
			}
			// Confirming hides the widget and sends the gold supplement request. The flag is
			// cleared right after the popup opens, so the next click skips this branch even if the
			// popup was dismissed.
			MediatorManager.Ins.OpenPopUpMediatorTwo(title, delegate
			{
				this.go.SetActive(false);
				GeneralData.Ins.SendGeneralGoldSupplement();
			}, null, Language.GetTextByLanguageId(1), string.Empty, 22, 1, true);
			GuideMgr.Ins.IsShowFakeSupply = false;
		}
		else
		{
			GeneralSupplyMessageVo generalSupplyMessageVo = GeneralData.Ins.GetGeneralSupplyMessageVo();
			if (generalSupplyMessageVo != null && generalSupplyMessageVo.useGold)
			{
				// The cost is the remaining total time divided by the seconds one gold buys,
				// rounded up. With totalNeedTime 900, needTime 600 and curLeftTime 150, 450 s have
				// passed and 450 s remain, so at 60 s per gold the cost is ceil(7.5) = 8.
				float num = generalSupplyMessageVo.needTime - generalSupplyMessageVo.curLeftTime;
				float a = generalSupplyMessageVo.totalNeedTime - num;
				int num2 = (int)Math.Ceiling((double)(a / Singleton<CurConfigManager>.Ins.GeneralSupplyOneGoldSeconds));
				string text = ConfigManager.Ins.Get<TipsConfigVo>(3).text.Replace("%s", num2.ToString());
				// During the guide an extra line of text is appended to the confirm message.
				if (!GuideMgr.Ins.IsGuideComplete())
				{
					text += Language.GetTextByLanguageId(608);
				}
				MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
				{
					GeneralData.Ins.SendGeneralGoldSupplement();
				}, Const.ITEM_GOLD, num2, text, string.Empty, true, 1, true, null);
			}
			else
			{
				MediatorManager.Ins.OpenPopUpMediatorOne(Language.GetTextByLanguageId(609), null);
			}
		}
	}

	public override void UpdateData()
	{
		if (GeneralData.Ins.IsGeneralSupplying())
		{
			GeneralSupplyMessageVo generalSupplyMessageVo = GeneralData.Ins.GetGeneralSupplyMessageVo();
			if (generalSupplyMessageVo != null && generalSupplyMessageVo.curLeftTime > 0f)
			{
				string text = string.Empty;
				// Once the remaining time is at or below leftTimeLimit, the foreground sprite and
				// the visible effect switch, and text 610 is appended to the percentage.
				if (generalSupplyMessageVo.curLeftTime <= generalSupplyMessageVo.leftTimeLimit)
				{
					text = Language.GetTextByLanguageId(610);
					this.sp_general_supply_fg.SetSpriteName("ui_ty_0008_04");
					this.go_general_supply_effect_start.SetActive(false);
					this.go_general_supply_effect_stop.SetActive(true);
				}
				else
				{
					text = string.Empty;
					this.sp_general_supply_fg.SetSpriteName("ui_ty_0008_03");
					this.go_general_supply_effect_start.SetActive(true);
					this.go_general_supply_effect_stop.SetActive(false);
				}
				// Progress is the elapsed share of needTime: needTime 600 and curLeftTime 150 give
				// 0.75, shown as 75%. The int cast truncates, so 0.999 shows 99%.
				float num = (generalSupplyMessageVo.needTime - generalSupplyMessageVo.curLeftTime) / generalSupplyMessageVo.needTime;
				this.pb_general_supply.SetValue(num);
				this.lbl_general_supply.Text = (int)(num * 100f) + "%" + text;
			}
			RoleMessageVo curRole = RoleData.Ins.GetCurRole();
			if (curRole != null)
			{
				CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(4506);
				if (curConfigConfigVo != null)
				{
					// The parameter must split on ';' into exactly two parts, the second being the
					// interval in seconds. Any other shape leaves interalLeftTime unchanged.
					string[] array = curConfigConfigVo.parameter.Split(new char[]
					{
						';'
					});
					if (array.Length == 2)
					{
						int num2 = GameUtil.IntParse(array[1]);
						this.interalLeftTime = WorldData.Ins.GetDeltaTime(curRole.freeSupplementStartTime.AddSeconds((double)num2));
						if (this.interalLeftTime > 0)
						{
							this.sp_free.SetActive(true);
						}
						else
						{
							this.sp_free.SetActive(false);
						}
					}
				}
			}
		}
	}

	public void UpdateGeneralSupply()
	{
		// The widget is hidden first so it stays hidden when the message or its general is
		// missing. The start delegate runs only when the widget is actually shown.
		this.go.SetActive(false);
		GeneralSupplyMessageVo generalSupplyMessageVo = GeneralData.Ins.GetGeneralSupplyMessageVo();
		if (generalSupplyMessageVo != null)
		{
			GeneralVo general = GeneralData.Ins.GetGeneral(generalSupplyMessageVo.generalType);
			if (general != null)
			{
				this.sp_general_supply.SetSpriteName("touxiang_" + general.configVo.headsculpture);
				this.go.SetActive(true);
				if (this.generalSupplyStartDelegate != null)
				{
					this.generalSupplyStartDelegate();
				}
			}
		}
	}

	public void ShowGeneralSupply()
	{
		this.sp_general_supply.SetSpriteName("touxiang_zhujuan");
		this.go.SetActive(true);
		this.pb_general_supply.SetValue(0f);
		this.lbl_general_supply.Text = "0%";
		this.go_general_supply_effect_start.SetActive(true);
		this.go_general_supply_effect_stop.SetActive(false);
		GuideMgr.Ins.IsShowFakeSupply = true;
	}

	/// <summary>
	/// Also closes the supply tip that a click may have opened, then notifies the owner through the
	/// completion delegate.
	/// </summary>
	public void GeneralSupplyComplete()
	{
		this.go.SetActive(false);
		MediatorManager.Ins.GetBaseMediator<SupplyTipMediator>().Close(null);
		if (this.generalSupplyCompleteDelegate != null)
		{
			this.generalSupplyCompleteDelegate();
		}
	}
}
