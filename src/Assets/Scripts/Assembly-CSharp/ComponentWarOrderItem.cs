/*
 * Shows one town in the war order list and lets the player go to it. GetCom binds the child
 * widgets by their names in the panel. Init wires the go button and sets the fixed captions.
 * UpdateItem fills the row from a TownVo and stores the town id in curCityID, which UpdateView and
 * the click handler both read later. GetMyCampWaitNum works out the player's side as a side effect
 * and stores it in myState. UpdateItem and OnBtnGoClicked then use myState to pick the tip text
 * and what the click does.
 */
using System;

// Token: 0x02000BB4 RID: 2996
public class ComponentWarOrderItem : BaseComponentView
{
	// Token: 0x06004FC0 RID: 20416 RVA: 0x0025C433 File Offset: 0x0025A833
	protected override void GetCom()
	{
		// Each lookup is by the widget's type-prefixed name in the panel, so renaming a widget in
		// the layout leaves its field null here.
		this.sp_city = (this.panel.GetCom("(Sprite)sp_city") as CSprite);
		this.lbl_city = (this.panel.GetCom("(Label)lbl_city") as CLabel);
		this.lbl_atk_camp = (this.panel.GetCom("(Label)lbl_atk_camp") as CLabel);
		this.lbl_atk_hp = (this.panel.GetCom("(Label)lbl_atk_hp") as CLabel);
		this.lbl_def_camp = (this.panel.GetCom("(Label)lbl_def_camp") as CLabel);
		this.lbl_def_hp = (this.panel.GetCom("(Label)lbl_def_hp") as CLabel);
		this.lbl_wait_count = (this.panel.GetCom("(Label)lbl_wait_count") as CLabel);
		this.btn_go = (this.panel.GetCom("(Button)btn_go") as CButton);
		this.lbl_tip = (this.panel.GetCom("(Label)lbl_tip") as CLabel);
		this.lbl_d_atk = (this.panel.GetCom("(Label)lbl_d_atk") as CLabel);
		this.lbl_d_def = (this.panel.GetCom("(Label)lbl_d_def") as CLabel);
		this.lbl_d_wait = (this.panel.GetCom("(Label)lbl_d_wait") as CLabel);
	}

	// Token: 0x06004FC1 RID: 20417 RVA: 0x0025C558 File Offset: 0x0025A958
	public override void Init(CPanel panel)
	{
		base.Init(panel);
		// btn_go is used right after base.Init, so the widgets must already be bound when
		// base.Init returns.
		this.btn_go.SetClickDelegate(new ClickDelegate(this.OnBtnGoClicked));
		this.InitDefault();
	}

	// Token: 0x06004FC2 RID: 20418 RVA: 0x0025C57D File Offset: 0x0025A97D
	private void InitDefault()
	{
		// These captions are fixed and are set only once, from Init; UpdateItem never touches
		// them.
		this.lbl_d_atk.Text = Language.GetTextByLanguageId(664, null);
		this.lbl_d_def.Text = Language.GetTextByLanguageId(665, null);
		this.lbl_d_wait.Text = Language.GetTextByLanguageId(666, null);
	}

	// Token: 0x06004FC3 RID: 20419 RVA: 0x0025C5B0 File Offset: 0x0025A9B0
	public void UpdateItem(TownVo townVo)
	{
		// The id is kept so UpdateView and OnBtnGoClicked can act on this town after the TownVo is
		// gone.
		this.curCityID = townVo.townId;
		int enemyNum = townVo.messageVo.enemyNum;
		int defNum = townVo.messageVo.defNum;
		this.sp_city.SetSpriteName(CountryWarMgr.Ins.GetTownSpriteName(townVo.messageVo));
		this.lbl_city.Text = townVo.configVo.name;
		this.lbl_atk_camp.Text = CountryWarMgr.Ins.GetCampName(townVo.messageVo.atkCamp);
		// The raw integer is wrapped in brackets with a percent sign, so 45 shows as "(45%)".
		this.lbl_atk_hp.Text = string.Format("({0}%)", enemyNum);
		this.lbl_def_camp.Text = CountryWarMgr.Ins.GetCampName(townVo.messageVo.camp);
		this.lbl_def_hp.Text = string.Format("({0}%)", defNum);
		// Besides returning the count, this call sets myState, and the tip branch below reads it.
		// It must stay ahead of that branch, or the tip would use the state left from the previous
		// town.
		this.lbl_wait_count.Text = this.GetMyCampWaitNum(townVo.messageVo).ToString();
		// A gap of 100 or more locks the row, for example enemyNum 100 and defNum 0. The button is
		// then disabled and the side checks below are skipped.
		if (Math.Abs(enemyNum - defNum) >= 100)
		{
			this.lbl_tip.Text = Language.GetTextByLanguageId(497, null);
			this.btn_go.SetEnable(false);
			return;
		}
		// For None or Def the tip is text 17; for Atk it is text 498. The button is enabled in
		// both cases, and only the gap case above disables it.
		if (this.myState == StateOfWar.None || this.myState == StateOfWar.Def)
		{
			this.lbl_tip.Text = Language.GetTextByLanguageId(17, null);
			this.btn_go.SetEnable(true);
			return;
		}
		this.lbl_tip.Text = Language.GetTextByLanguageId(498, null);
		this.btn_go.SetEnable(true);
	}

	// Token: 0x06004FC4 RID: 20420 RVA: 0x0025C730 File Offset: 0x0025AB30
	public void UpdateView()
	{
		// If the town is no longer in WorldData, the labels keep their old values. Only the two
		// percentages are refreshed, not names, flag or wait count.
		TownVo townVo = WorldData.Ins.GetTownVo(this.curCityID);
		if (townVo != null)
		{
			this.lbl_atk_hp.Text = string.Format("({0}%)", townVo.messageVo.enemyNum);
			this.lbl_def_hp.Text = string.Format("({0}%)", townVo.messageVo.defNum);
		}
	}

	// Token: 0x06004FC5 RID: 20421 RVA: 0x0025C794 File Offset: 0x0025AB94
	private void OnBtnGoClicked(CButton btn)
	{
		if (this.myState == StateOfWar.None || this.myState == StateOfWar.Def)
		{
			// A town id equal to the current battle scene id counts as already being in this
			// town's battle, so the battle view is reopened directly.
			if (BattleMgr.Ins.curSceneId == this.curCityID)
			{
				MediatorManager.Ins.OpenBattle();
				return;
			}
			// Otherwise the war window is closed, the world map is opened and centred on this
			// town.
			MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().Close(null);
			MediatorManager.Ins.OpenWorld();
			MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(this.curCityID, DirectArrowState.None);
			return;
		}
		else
		{
			// Attackers (myState Atk) only get a tips popup, and nothing is opened.
			MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(499, null));
		}
	}

	// Token: 0x06004FC6 RID: 20422 RVA: 0x0025C840 File Offset: 0x0025AC40
	public int GetMyCampWaitNum(TownMessageVo townMsgVo)
	{
		int result = 0;
		RoleMessageVo curRole = RoleData.Ins.GetCurRole();
		// With no current role the count is 0 and myState is left as it was.
		if (curRole == null)
		{
			return result;
		}
		int camp = curRole.camp;
		AllianceVo curAlliance_Vo = AllianceData.Ins.curAlliance_Vo;
		// With no alliance data the method also returns 0 without touching myState.
		if (curAlliance_Vo != null)
		{
			// A non-zero alliance state merges the two camps in allianceCamps into one side, and
			// the town's atkCamp is not consulted. For example, with camps {2,3}, a town held by
			// camp 3 and a player in camp 2, the player counts as a defender and gets defPlayers.
			if (curAlliance_Vo.state != 0)
			{
				int num = curAlliance_Vo.allianceCamps[0];
				int num2 = curAlliance_Vo.allianceCamps[1];
				// The town is held by the alliance: allied players defend, everyone else attacks.
				if (townMsgVo.camp == num || townMsgVo.camp == num2)
				{
					if (camp == num || camp == num2)
					{
						result = townMsgVo.defPlayers;
						this.myState = StateOfWar.Def;
					}
					else
					{
						result = townMsgVo.atkPlayers;
						this.myState = StateOfWar.Atk;
					}
				}
				else if (camp == num || camp == num2)
				{
					// The town is held outside the alliance, so allied players are the attackers.
					result = townMsgVo.atkPlayers;
					this.myState = StateOfWar.Atk;
				}
				else
				{
					// Neither the town nor the player is in the alliance, so the player is treated
					// as a defender.
					result = townMsgVo.defPlayers;
					this.myState = StateOfWar.Def;
				}
			}
			else if (curRole.camp == townMsgVo.camp)
			{
				// Without an alliance the player's own camp is compared with the town's owner
				// first, then with its attacker.
				result = townMsgVo.defPlayers;
				this.myState = StateOfWar.Def;
			}
			else if (curRole.camp == townMsgVo.atkCamp)
			{
				result = townMsgVo.atkPlayers;
				this.myState = StateOfWar.Atk;
			}
			else
			{
				// The player is on neither side, so the count stays 0.
				this.myState = StateOfWar.None;
			}
		}
		return result;
	}

	// Token: 0x04003EE5 RID: 16101
	public CSprite sp_city;

	// Token: 0x04003EE6 RID: 16102
	public CLabel lbl_city;

	// Token: 0x04003EE7 RID: 16103
	public CLabel lbl_atk_camp;

	// Token: 0x04003EE8 RID: 16104
	public CLabel lbl_atk_hp;

	// Token: 0x04003EE9 RID: 16105
	public CLabel lbl_def_camp;

	// Token: 0x04003EEA RID: 16106
	public CLabel lbl_def_hp;

	// Token: 0x04003EEB RID: 16107
	public CLabel lbl_wait_count;

	// Token: 0x04003EEC RID: 16108
	public CButton btn_go;

	// Token: 0x04003EED RID: 16109
	public CLabel lbl_tip;

	// Token: 0x04003EEE RID: 16110
	private CLabel lbl_d_atk;

	// Token: 0x04003EEF RID: 16111
	private CLabel lbl_d_def;

	// Token: 0x04003EF0 RID: 16112
	private CLabel lbl_d_wait;

	// Token: 0x04003EF1 RID: 16113
	public int curCityID;

	// Token: 0x04003EF2 RID: 16114
	public StateOfWar myState = StateOfWar.None;
}
