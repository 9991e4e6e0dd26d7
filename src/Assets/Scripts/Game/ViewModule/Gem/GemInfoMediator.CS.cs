/// <summary>
/// A popup that shows the details of one gem, looked up by id from the gem config table. LoadWin
/// names the prefab, and Init binds the widgets through GetCom, points the mask button's click at
/// Close and writes the two fixed header texts. OpenUI is the only entry point that fills in data:
/// it opens the panel and copies the config's icon, flag, contest bonus, name and stats into the
/// labels. If the id has no config, nothing opens. The flag sprite is chosen from flaglevel 2, 3 or
/// 4, and flaglevel 1 hides it. Any other flaglevel leaves the flag as the last gem shown left it.
/// The contest line is built only when contestUpList has exactly two entries, each scaled by 100
/// with a "%" appended and highlighted inside a dimmer outer colour; any other count shows a
/// fallback text. Prefixing "" turns a null gemname into an empty label.
/// </summary>
public class GemInfoMediator : BaseMediator
{

	#region UI 变量

	private CLabel lbl_gem_name;
	private CSprite sp_item_icon;
	private CLabel lbl_atk_tip;
	private CLabel lbl_atk_num;
	private CLabel lbl_def_tip;
	private CLabel lbl_def_num;
	private CLabel lbl_hp_tip;
	private CLabel lbl_hp_num;
	private CLabel lbl_general_tip;
	private CLabel lbl_general_num;
	private CLabel lbl_special_txt;
	private CSprite sp_gem_flag_icon;
	private CLabel lbl_info_title;
	private CLabel lbl_special_info;
	#endregion

	#region 内部成员
	#endregion


	#region 系统函数

	public GemInfoMediator() { }

	public override void LoadWin()
	{
		this.LoadWinPrefab("panel/slg/gem/panel_gem_info");
	}

	protected override void GetCom()
	{
		this.lbl_gem_name = panel.GetCom("(Label)lbl_gem_name") as CLabel;
		this.sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
		this.lbl_atk_tip = panel.GetCom("(Label)lbl_atk_tip") as CLabel;
		this.lbl_atk_num = panel.GetCom("(Label)lbl_atk_num") as CLabel;
		this.lbl_def_tip = panel.GetCom("(Label)lbl_def_tip") as CLabel;
		this.lbl_def_num = panel.GetCom("(Label)lbl_def_num") as CLabel;
		this.lbl_hp_tip = panel.GetCom("(Label)lbl_hp_tip") as CLabel;
		this.lbl_hp_num = panel.GetCom("(Label)lbl_hp_num") as CLabel;
		this.lbl_general_tip = panel.GetCom("(Label)lbl_general_tip") as CLabel;
		this.lbl_general_num = panel.GetCom("(Label)lbl_general_num") as CLabel;
		this.lbl_special_txt = panel.GetCom("(Label)lbl_special_txt") as CLabel;
		this.sp_gem_flag_icon = panel.GetCom("(Sprite)sp_gem_flag_icon") as CSprite;
		this.lbl_info_title = panel.GetCom("(Label)lbl_info_title") as CLabel;
		this.lbl_special_info = panel.GetCom("(Label)lbl_special_info") as CLabel;
	}

	protected override void Init()
	{
		this.GetCom();
		this.SetFix(137);
		this.maskView.btn_mask.SetClickDelegate(this.Close);

		InitDefaultLabel();
	}

    void InitDefaultLabel()
    {
        lbl_info_title.Text = Language.GetTextByLanguageId(1542);
        lbl_special_info.Text = Language.GetTextByLanguageId(1543);
    }

	#endregion

	#region 逻辑方法

	public void OpenUI(int gemId)
	{
		GemConfigVo gemVo = ConfigManager.Ins.Get<GemConfigVo>(gemId);
		if (gemVo != null)
		{
			Open();
			sp_item_icon.SetSpriteName(gemVo.gemicon);
			if (gemVo.flaglevel == 1)
			{
				sp_gem_flag_icon.SetActive(false);
			}
			else if (gemVo.flaglevel == 2)
			{
				sp_gem_flag_icon.SetActive(true);
				sp_gem_flag_icon.SetSpriteName("word_bs_0003_03");
			}
			else if (gemVo.flaglevel == 3)
			{
				sp_gem_flag_icon.SetActive(true);
				sp_gem_flag_icon.SetSpriteName("word_bs_0003_02");
			}
			else if (gemVo.flaglevel == 4)
			{
				sp_gem_flag_icon.SetActive(true);
				sp_gem_flag_icon.SetSpriteName("word_bs_0003_01");
			}
			if (gemVo.contestUpList.Count == 2)
			{
				lbl_special_txt.Text = Const.GetColorString(Language.GetTextByLanguageId(466) + Const.GetColorString(gemVo.contestUpList[0] * 100 + "%", "fdc500") + Language.GetTextByLanguageId(467) + Const.GetColorString(gemVo.contestUpList[1] * 100 + "%", "fdc500"), "bebeb7");
			}
			else
			{
				lbl_special_txt.Text = Language.GetTextByLanguageId(154);
			}

			lbl_gem_name.Text = "" + gemVo.gemname;
			lbl_atk_num.Text = gemVo.atk.ToString();
			lbl_def_num.Text = gemVo.def.ToString();
			lbl_hp_num.Text = gemVo.hp.ToString();
			lbl_general_num.Text = gemVo.brave.ToString();
		}
	}
	#endregion
}
