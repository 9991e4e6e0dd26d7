/// <summary>
/// Shows a general as a card with portrait, stars, rarity frame, army icon, name and an optional
/// combat value. There are three fill paths. UpdateGeneral uses generalVo and its message for the
/// state badge and grant border. UpdateInsGeneral uses generalVo but ignores the message and always
/// shows combat. UpdateByLeaderConfig uses leaderConfigVo alone. The caller sets the matching
/// public field before calling, and Init must already have filled the star array.
/// </summary>
public class ComponentGeneralView : BaseComponentView
{
	public CButton btn_general;

	public CTexture sp_general_image;

	public CGrid grid_general_star;

	public CSprite sp_general_star_01;

	public CSprite sp_general_star_02;

	public CSprite sp_general_star_03;

	public CSprite sp_general_border;

	public CSprite sp_general_grant_border;

	public CSprite sp_general_type;

	public CLabel lbl_general_name;

	public CGameObject go_general_state;

	public CSprite sp_general_state;

	public CSprite sp_redpoint_btn_general;

    public TextureHandle textureHandle;

	public CSprite sp_general_combat_bg;

	public CSprite sp_general_combat;

	public CLabel lbl_general_combat;

	/// <summary>
	/// Set by the caller. RefreshGeneralCombat reads it, so it also affects UpdateByLeaderConfig.
	/// </summary>
	public GeneralVo generalVo;

	/// <summary>
	/// Read only by UpdateByLeaderConfig, which needs it set.
	/// </summary>
	public LeaderConfigVo leaderConfigVo;

	private CSprite[] starArr = new CSprite[3];


	protected override void GetCom()
	{
        this.btn_general = (this.panel.GetCom("(Button)btn_general") as CButton);
        this.sp_general_image = (this.panel.GetCom("(Texture)sp_general_image") as CTexture);
        this.textureHandle = this.sp_general_image.Go.GetComponent<TextureHandle>();
        this.grid_general_star = (this.panel.GetCom("(Grid)grid_general_star") as CGrid);
        this.sp_general_star_01 = (this.panel.GetCom("(Sprite)sp_general_star_01") as CSprite);
        this.sp_general_star_02 = (this.panel.GetCom("(Sprite)sp_general_star_02") as CSprite);
        this.sp_general_star_03 = (this.panel.GetCom("(Sprite)sp_general_star_03") as CSprite);
        this.sp_general_border = (this.panel.GetCom("(Sprite)sp_general_border") as CSprite);
        this.sp_general_grant_border = (this.panel.GetCom("(Sprite)sp_general_grant_border") as CSprite);
        this.sp_general_type = (this.panel.GetCom("(Sprite)sp_general_type") as CSprite);
        this.lbl_general_name = (this.panel.GetCom("(Label)lbl_general_name") as CLabel);
        this.go_general_state = this.panel.GetCom("(GameObject)go_general_state");
        this.sp_general_state = (this.panel.GetCom("(Sprite)sp_general_state") as CSprite);
        this.sp_redpoint_btn_general = (this.panel.GetCom("(Sprite)sp_redpoint_btn_general") as CSprite);
        this.sp_general_combat_bg = (this.panel.GetCom("(Sprite)sp_general_combat_bg") as CSprite);
        this.sp_general_combat = (this.panel.GetCom("(Sprite)sp_general_combat") as CSprite);
        this.lbl_general_combat = (this.panel.GetCom("(Label)lbl_general_combat") as CLabel);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
        this.starArr[0] = this.sp_general_star_01;
        this.starArr[1] = this.sp_general_star_02;
        this.starArr[2] = this.sp_general_star_03;
	}

	/// <summary>
	/// Does nothing when generalVo is null, leaving the previous contents on the card. By default
	/// the combat background is hidden.
	/// </summary>
	public void UpdateGeneral(bool showCombat = false)
	{
		if (this.generalVo != null)
		{
			this.textureHandle.TexSpriteName = "wujiang_" + this.generalVo.configVo.headsculpture;
			GeneralData.Ins.SetStar(this.starArr, this.grid_general_star, this.generalVo.configVo.advancedLevel);
			// The frame sprite name ends in the rarity's numeric value; for example, value 2 gives
			// border_ty_0008_02.
			this.btn_general.SetSpriteName("border_ty_0008_0" + (int)this.generalVo.configVo.eGeneralRare);
			this.sp_general_border.SetSpriteColor(Const.GetBorderColor(this.generalVo.configVo.eGeneralRare));
			if (this.generalVo.messageVo != null)
			{
				// State 0 hides the state badge, states 1 and 2 choose between two word sprites,
				// and any other value leaves the badge as it was.
				if (this.generalVo.messageVo.state == 0)
				{
					this.go_general_state.SetActive(false);
				}
				else if (this.generalVo.messageVo.state == 1)
				{
					this.go_general_state.SetActive(true);
					this.sp_general_state.SetSpriteName("word_wj_0003_01");
				}
				else if (this.generalVo.messageVo.state == 2)
				{
					this.go_general_state.SetActive(true);
					this.sp_general_state.SetSpriteName("word_wj_0003_02");
				}
				if (this.generalVo.messageVo.grantState == 2)
				{
					this.sp_general_grant_border.SetSpriteName("border_wj_0005_02");
				}
				else
				{
					this.sp_general_grant_border.SetSpriteName("border_wj_0005_01");
				}
			}
			else
			{
				// Without a message the card shows no state badge and uses the default grant
				// border.
				this.go_general_state.SetActive(false);
				this.sp_general_grant_border.SetSpriteName("border_wj_0005_01");
			}
			this.sp_general_type.SetSpriteName(this.generalVo.configVo.armyIcon);
			this.lbl_general_name.Text = this.generalVo.configVo.name;
			this.RefreshGeneralCombat(showCombat);
		}
	}

	/// <summary>
	/// The combat text is always refreshed when a general is set, but show only toggles its
	/// background object. When generalVo is null nothing changes.
	/// </summary>
	public void RefreshGeneralCombat(bool show)
	{
		if (this.generalVo != null)
		{
			this.lbl_general_combat.Text = this.generalVo.GetFighting().ToString();
			this.sp_general_combat_bg.SetActive(show);
		}
	}

	/// <summary>
	/// Same visuals as UpdateGeneral, except there is no state badge, the grant border is the
	/// default one, and combat is always shown, whatever messageVo holds.
	/// </summary>
	public void UpdateInsGeneral()
	{
		if (this.generalVo != null)
		{
			this.textureHandle.TexSpriteName = "wujiang_" + this.generalVo.configVo.headsculpture;
			GeneralData.Ins.SetStar(this.starArr, this.grid_general_star, this.generalVo.configVo.advancedLevel);
			this.btn_general.SetSpriteName("border_ty_0008_0" + (int)this.generalVo.configVo.eGeneralRare);
			this.sp_general_border.SetSpriteColor(Const.GetBorderColor(this.generalVo.configVo.eGeneralRare));
			this.go_general_state.SetActive(false);
			this.sp_general_grant_border.SetSpriteName("border_wj_0005_01");
			this.sp_general_type.SetSpriteName(this.generalVo.configVo.armyIcon);
			this.lbl_general_name.Text = this.generalVo.configVo.name;
			this.RefreshGeneralCombat(true);
		}
	}

	/// <summary>
	/// Stars and the state badge are hidden. The closing combat call acts only if generalVo is
	/// still set from earlier use, and in that case it hides the combat background.
	/// </summary>
	public void UpdateByLeaderConfig()
	{
		this.grid_general_star.SetActive(false);
		this.go_general_state.SetActive(false);
		this.btn_general.SetSpriteName("border_ty_0008_0" + (int)this.leaderConfigVo.eGeneralRare);
		this.textureHandle.TexSpriteName = "wujiang_" + this.leaderConfigVo.headsculpture;
		this.sp_general_border.SetSpriteColor(Const.GetBorderColor(this.leaderConfigVo.eGeneralRare));
		this.sp_general_grant_border.SetSpriteName("border_wj_0005_01");
		this.sp_general_type.SetSpriteName(this.leaderConfigVo.armyIcon);
		this.lbl_general_name.Text = this.leaderConfigVo.name;
		this.RefreshGeneralCombat(false);
	}
}
