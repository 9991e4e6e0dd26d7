// Token: 0x02000BB6 RID: 2998
public class ComponentWarReportItem : BaseComponentView
{
	// Token: 0x06004FC8 RID: 20424 RVA: 0x0025C81C File Offset: 0x0025AC1C
	protected override void GetCom()
	{
		// Binds both halves of a war report row by widget name: attacker side, defender side, and
		// the shared city and time labels.
		this.sp_atk_resultbg = (this.panel.GetCom("(Sprite)sp_atk_resultbg") as CSprite);
		this.sp_atk_country1 = (this.panel.GetCom("(Sprite)sp_atk_country1") as CSprite);
		this.lbl_atk_country1 = (this.panel.GetCom("(Label)lbl_atk_country1") as CLabel);
		this.sp_atk_country2 = (this.panel.GetCom("(Sprite)sp_atk_country2") as CSprite);
		this.lbl_atk_country2 = (this.panel.GetCom("(Label)lbl_atk_country2") as CLabel);
		this.sp_atk_result = (this.panel.GetCom("(Sprite)sp_atk_result") as CSprite);
		this.sp_def_resultbg = (this.panel.GetCom("(Sprite)sp_def_resultbg") as CSprite);
		this.sp_def_country1 = (this.panel.GetCom("(Sprite)sp_def_country1") as CSprite);
		this.lbl_def_country1 = (this.panel.GetCom("(Label)lbl_def_country1") as CLabel);
		this.sp_def_country2 = (this.panel.GetCom("(Sprite)sp_def_country2") as CSprite);
		this.lbl_def_country2 = (this.panel.GetCom("(Label)lbl_def_country2") as CLabel);
		this.sp_def_result = (this.panel.GetCom("(Sprite)sp_def_result") as CSprite);
		this.lbl_center_cityname = (this.panel.GetCom("(Label)lbl_center_cityname") as CLabel);
		this.lbl_endtime = (this.panel.GetCom("(Label)lbl_endtime") as CLabel);
		this.lbl_d_atk = (this.panel.GetCom("(Label)lbl_d_atk") as CLabel);
		this.lbl_d_def = (this.panel.GetCom("(Label)lbl_d_def") as CLabel);
		this.lbl_d_fight = (this.panel.GetCom("(Label)lbl_d_fight") as CLabel);
	}

	// Token: 0x06004FC9 RID: 20425 RVA: 0x0025CA83 File Offset: 0x0025AE83
	public override void Init(CPanel panel)
	{
		// The fixed captions are set once here; UpdateItem only fills the data widgets.
		base.Init(panel);
		this.InitDefault();
	}

	// Token: 0x06004FCA RID: 20426 RVA: 0x0025CA92 File Offset: 0x0025AE92
	private void InitDefault()
	{
		this.lbl_d_atk.Text = Language.GetTextByLanguageId(661, null);
		this.lbl_d_def.Text = Language.GetTextByLanguageId(662, null);
		this.lbl_d_fight.Text = Language.GetTextByLanguageId(663, null);
	}

	// Token: 0x06004FCB RID: 20427 RVA: 0x0025CAC8 File Offset: 0x0025AEC8
	public void SetIndex(int index)
	{
		// curIndex is stored for every index, but paging only starts at -8 or lower. The early
		// return also skips the lastIndex update, so moves between values above -8 are not
		// tracked.
		this.curIndex = index;
		if (index > -8)
		{
			return;
		}
		int num = 0;
		// A lower index than last time means scrolling further down the list. At index ≤ -8,
		// -index - 8 is never negative, so the modulo test fires at -8, -13, -18 and so on.
		if (index < this.lastIndex)
		{
			if ((-index - 8) % 5 == 0)
			{
				// Moving down prefetches the next five ranks. For example, index -8 gives num 13
				// and requests 13..17, and -13 requests 18..22.
				num = -index + 5;
				RankData.Ins.SendGetRankReq(8, num, num + 4);
			}
		}
		else if (index > this.lastIndex && (-index - 8) % 5 == 0)
		{
			// Moving back up requests the five ranks before the row. -index 8 is the only
			// qualifying value ≤ 10, and it gives 0..3. Index -13 gives num 8 and requests 4..8.
			num = -index - 5;
			if (-index <= 10)
			{
				RankData.Ins.SendGetRankReq(8, 0, num);
			}
			else
			{
				RankData.Ins.SendGetRankReq(8, num - 4, num);
			}
		}
		// An unchanged index matches neither branch, so repeated calls at the same index send no
		// request.
		this.lastIndex = index;
	}

	// Token: 0x06004FCC RID: 20428 RVA: 0x0025CB68 File Offset: 0x0025AF68
	public void UpdateItem()
	{
		RankMessageVo rankMessageVo = null;
		for (int i = 0; i < CountryWarData.Ins.curReportRankList.Count; i++)
		{
			// A row at curIndex -n shows the entry whose rank is n. The list is filled from
			// earlier page responses.
			if (CountryWarData.Ins.curReportRankList[i].rank + this.curIndex == 0)
			{
				rankMessageVo = CountryWarData.Ins.curReportRankList[i];
				break;
			}
		}
		if (rankMessageVo == null)
		{
			// If that rank has not arrived yet, the row keeps whatever it showed before.
			return;
		}
		// The first attacker camp is read without a length check, so each side's camp array needs
		// at least one entry. The second flag and label are shown only when a second camp exists.
		bool flag = rankMessageVo.contrywar_atkcamp.Length > 1;
		CountryWarMgr.Ins.SetCountryFlag(rankMessageVo.contrywar_atkcamp[0], this.sp_atk_country1, this.lbl_atk_country1, 1f);
		this.sp_atk_country2.SetActive(flag);
		this.lbl_atk_country2.SetActive(flag);
		if (flag)
		{
			CountryWarMgr.Ins.SetCountryFlag(rankMessageVo.contrywar_atkcamp[1], this.sp_atk_country2, this.lbl_atk_country2, 1f);
		}
		CountryWarMgr.Ins.SetCountryFlag(rankMessageVo.contrywar_defcamp[0], this.sp_def_country1, this.lbl_def_country1, 1f);
		flag = (rankMessageVo.contrywar_defcamp.Length > 1);
		this.sp_def_country2.SetActive(flag);
		this.lbl_def_country2.SetActive(flag);
		if (flag)
		{
			CountryWarMgr.Ins.SetCountryFlag(rankMessageVo.contrywar_defcamp[1], this.sp_def_country2, this.lbl_def_country2, 1f);
		}
		// The same two background sprites and two result sprites are swapped between the sides,
		// depending on whether the attacker won.
		if (rankMessageVo.contrywar_atkvectory)
		{
			this.sp_atk_resultbg.SetSpriteName("ui_gz0005_02");
			this.sp_def_resultbg.SetSpriteName("ui_gz0005_01");
			this.sp_atk_result.SetSpriteName("ui_gz0008_01");
			this.sp_def_result.SetSpriteName("ui_gz0008_02");
		}
		else
		{
			this.sp_atk_resultbg.SetSpriteName("ui_gz0005_01");
			this.sp_def_resultbg.SetSpriteName("ui_gz0005_02");
			this.sp_atk_result.SetSpriteName("ui_gz0008_02");
			this.sp_def_result.SetSpriteName("ui_gz0008_01");
		}
		// The town lookup result is used directly, so contrywar_cityid must name a town known to
		// WorldData.
		this.lbl_center_cityname.Text = WorldData.Ins.GetTownVo(rankMessageVo.contrywar_cityid).configVo.name;
		// Formats the end time as year-month-day, then hours:minutes:seconds on a 24-hour clock.
		this.lbl_endtime.Text = rankMessageVo.contrywar_over_time.ToString("yyyy-MM-dd HH:mm:ss");
	}

	// Token: 0x04003EFF RID: 16127
	public CSprite sp_atk_resultbg;

	// Token: 0x04003F00 RID: 16128
	public CSprite sp_atk_country1;

	// Token: 0x04003F01 RID: 16129
	public CLabel lbl_atk_country1;

	// Token: 0x04003F02 RID: 16130
	public CSprite sp_atk_country2;

	// Token: 0x04003F03 RID: 16131
	public CLabel lbl_atk_country2;

	// Token: 0x04003F04 RID: 16132
	public CSprite sp_atk_result;

	// Token: 0x04003F05 RID: 16133
	public CSprite sp_def_resultbg;

	// Token: 0x04003F06 RID: 16134
	public CSprite sp_def_country1;

	// Token: 0x04003F07 RID: 16135
	public CLabel lbl_def_country1;

	// Token: 0x04003F08 RID: 16136
	public CSprite sp_def_country2;

	// Token: 0x04003F09 RID: 16137
	public CLabel lbl_def_country2;

	// Token: 0x04003F0A RID: 16138
	public CSprite sp_def_result;

	// Token: 0x04003F0B RID: 16139
	public CLabel lbl_center_cityname;

	// Token: 0x04003F0C RID: 16140
	public CLabel lbl_endtime;

	// Token: 0x04003F0D RID: 16141
	private CLabel lbl_d_atk;

	// Token: 0x04003F0E RID: 16142
	private CLabel lbl_d_def;

	// Token: 0x04003F0F RID: 16143
	private CLabel lbl_d_fight;

	// Token: 0x04003F10 RID: 16144
	public int curIndex;

	// Token: 0x04003F11 RID: 16145
	private int lastIndex;
}
