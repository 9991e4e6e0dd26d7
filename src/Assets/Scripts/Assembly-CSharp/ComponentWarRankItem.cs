using System;

// Token: 0x02000BB7 RID: 2999
public class ComponentWarRankItem : BaseComponentView
{
	// Token: 0x06004FCC RID: 20428 RVA: 0x0025C90C File Offset: 0x0025AD0C
	protected override void GetCom()
	{
		this.sp_rank_num = (this.panel.GetCom("(Sprite)sp_rank_num") as CSprite);
		this.sp_country = (this.panel.GetCom("(Sprite)sp_country") as CSprite);
		this.lbl_country = (this.panel.GetCom("(Label)lbl_country") as CLabel);
		this.lbl_win_count = (this.panel.GetCom("(Label)lbl_win_count") as CLabel);
		this.lbl_monarch_name = (this.panel.GetCom("(Label)lbl_monarch_name") as CLabel);
		this.spl_warrank_view = (this.panel.GetCom("(ScrollPanel)spl_warrank_view") as CScrollPanel);
	}

	// Token: 0x06004FCD RID: 20429 RVA: 0x0025C9B8 File Offset: 0x0025ADB8
	public void Init(int _index)
	{
		// _index selects an entry in warRankRewardsID and warRankRewardsNum, so it must be below
		// their length.
		this.index = _index;
		this.sp_rank_num.SetSpriteName(CountryWarMgr.Ins.GetRankSprName(_index));
		this.lbl_monarch_name.SetColor(CountryWarMgr.Ins.GetRankColor(_index));
		this.ShowRewards(_index);
	}

	// Token: 0x06004FCE RID: 20430 RVA: 0x0025C9F4 File Offset: 0x0025ADF4
	private void ShowRewards(int _index)
	{
		// IDs and counts pair by position after the '|' split. For example, "101|102" with "5|10"
		// adds two items. The count list needs at least as many entries as the ID list, and every
		// entry must parse as an int.
		string[] array = CountryWarData.Ins.warRankRewardsID[_index].Split(new char[]{'|'});
		string[] array2 = CountryWarData.Ins.warRankRewardsNum[_index].Split(new char[]{'|'});
		for (int i = 0; i < array.Length; i++)
		{
			ComponentItemView componentItemView = this.spl_warrank_view.AddItem<ComponentItemView>();
			componentItemView.ShowItem(int.Parse(array[i]), int.Parse(array2[i]), 0.7f, string.Empty, 0);
		}
	}

	// Token: 0x06004FCF RID: 20431 RVA: 0x0025CA68 File Offset: 0x0025AE68
	public void UpdateItem(int country, int winCount, string name)
	{
		CountryWarMgr.Ins.SetCountryFlag(country, this.sp_country, this.lbl_country, 1f);
		this.lbl_win_count.Text = winCount.ToString();
		// A null or empty name shows text 616 instead.
		if (string.IsNullOrEmpty(name))
		{
			this.lbl_monarch_name.Text = Language.GetTextByLanguageId(616, null);
			return;
		}
		this.lbl_monarch_name.Text = name;
	}

	// Token: 0x04003EF8 RID: 16120
	public CSprite sp_rank_num;

	// Token: 0x04003EF9 RID: 16121
	public CSprite sp_country;

	// Token: 0x04003EFA RID: 16122
	public CLabel lbl_country;

	// Token: 0x04003EFB RID: 16123
	public CLabel lbl_win_count;

	// Token: 0x04003EFC RID: 16124
	public CLabel lbl_monarch_name;

	// Token: 0x04003EFD RID: 16125
	public CScrollPanel spl_warrank_view;

	// Token: 0x04003EFE RID: 16126
	public int index;
}
