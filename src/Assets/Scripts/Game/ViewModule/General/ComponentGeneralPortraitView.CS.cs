/// <summary>
/// A portrait slot for one leader, driven by generalDetailMessageVo. UpdateData looks up
/// LeaderConfigVo by leaderId. If the config is found, it sets a border from the rarity value, a
/// "touxiang_" head sprite from headsculpture, up to three stars from advancedLevel and the army
/// icon, with a background chosen by the grant flag. A null message or a missing config both lead
/// to the empty state: base border, blank image, no stars and hidden army icon. Clicking the button
/// passes the current message, which may be null, to GeneralIntroMediator.ShowGeneralIntro.
/// </summary>
public class ComponentGeneralPortraitView : BaseComponentView
{

	#region UI 变量

	public CButton btn_general;
	public CSprite sp_general_image;
	private CGrid grid_general_star;
	private CSprite sp_general_star_01;
	private CSprite sp_general_star_02;
	private CSprite sp_general_star_03;
	private CSprite sp_soldier_icon;
	private CSprite sp_soldier_iconBg;
	#endregion

	#region 内部成员
	public GeneralDetailMessageVo generalDetailMessageVo;
	private CSprite[] starArr = new CSprite[3];

	#endregion

	#region 系统函数

	protected override void GetCom()
	{
		this.btn_general = panel.GetCom("(Button)btn_general") as CButton;
		this.sp_general_image = panel.GetCom("(Sprite)sp_general_image") as CSprite;
		this.grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
		this.sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
		this.sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
		this.sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;
		this.sp_soldier_icon = panel.GetCom("(Sprite)sp_soldier_icon") as CSprite;
		this.sp_soldier_iconBg = panel.GetCom("(Sprite)sp_soldier_iconBg") as CSprite;
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		btn_general.SetClickDelegate(GeneralBtnClick);

		starArr[0] = sp_general_star_01;
		starArr[1] = sp_general_star_02;
		starArr[2] = sp_general_star_03;
	}

	public override void UpdateData()
	{
		LeaderConfigVo leaderConfigVo = null;
		if (generalDetailMessageVo != null)
		{
			leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalDetailMessageVo.leaderId);
		}
		if (leaderConfigVo != null)
		{
			btn_general.SetSpriteName("border_ty_0001_0" + (int)leaderConfigVo.eGeneralRare);
			sp_general_image.SetSpriteName("touxiang_" + leaderConfigVo.headsculpture);
			GeneralData.Ins.SetStar(starArr, grid_general_star, leaderConfigVo.advancedLevel);
			sp_soldier_icon.SetActive(true);
			sp_soldier_icon.SetSpriteName(leaderConfigVo.armyIcon);
			if (generalDetailMessageVo.grant)
			{
				sp_soldier_iconBg.SetSpriteName("border_wj_0005_01");
			}
			else
			{
				sp_soldier_iconBg.SetSpriteName("border_wj_0005_02");
			}
		}
		else
		{
			sp_soldier_icon.SetActive(false);
			btn_general.SetSpriteName("border_ty_0001_01");
			sp_general_image.SetSpriteName(string.Empty);
			GeneralData.Ins.SetStar(starArr, grid_general_star, 0);
		}
	}
	#endregion

	#region 逻辑方法

    private void GeneralBtnClick(CButton source)
	{
        MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowGeneralIntro(generalDetailMessageVo);
	}
	#endregion
}
