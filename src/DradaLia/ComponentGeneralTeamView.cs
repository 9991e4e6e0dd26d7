/*
 * Renders one slot of the general team lineup and takes part in drag and drop between slots.
 * UpdateGeneral rebuilds the slot from its index and generalVo, both set by the owner beforehand.
 * A locked slot shows the unlock level, an unlocked empty slot shows the empty state, and a filled
 * slot shows portrait, stars, rarity colours, job, grant border, and the gem and loyalty buttons
 * when their unlock rules pass. StartDrag, EndDrag and OnHover only retint sprites, while
 * UpdateGeneral switches the drop container and drag item on or off. The loyalty and gem buttons
 * open GeneralInfoMediator on the matching tab and report an assistant step.
 */
using UnityEngine;

public class ComponentGeneralTeamView : BaseComponentView
{
	public CSprite sp_border_left;

	public CSprite sp_border_right;

	public CSprite sp_bg_left;

	public CSprite sp_bg_right;

	public CSprite sp_corner_left;

	public CSprite sp_corner_right;

	public CButton btn_general_team;

	public CGameObject go_general_lock;

	public CLabel lbl_general_lock;

	public CGameObject go_general_empty;

	public CGameObject go_general_info;

	public CSprite sp_general_border_left;

	public CSprite sp_general_border_right;

	public CSprite sp_general_bg_left;

	public CSprite sp_general_bg_right;

	public CSprite sp_namebg_left;

	public CSprite sp_namebg_right;

	public CTexture sp_general_image;

	public CSprite sp_general_corner_left;

	public CSprite sp_general_corner_right;

	public CSprite sp_general_name_bg;

	public CSprite sp_general_grant_border;

	public CSprite sp_general_job;

	public CLabel lbl_general_name;

	public CGrid grid_general_star;

	public CSprite sp_general_star_01;

	public CSprite sp_general_star_02;

	public CSprite sp_general_star_03;

	public CGrid grid_general_team;

	public CButton btn_general_loyal;

	public CSprite sp_general_loyal;

	public CLabel lbl_general_loyal;

	public CSprite sp_redpoint_btn_general_loyal;

	public CButton btn_general_gem;

	public CSprite sp_general_gem;

	public CGameObject go_gem_star;

	public CLabel lbl_gem_lv;

	public CSprite sp_redpoint_btn_general_gem;

	public CSprite sp_redpoint_btn_general_team;

    /// <summary>
    /// Loads or unloads the portrait texture. GetCom resolves it from the sp_general_image object,
    /// so that widget must carry this component.
    /// </summary>
    public TextureHandle textureHandle;

	private CLabel lbl_d_lock;

	public UIDragDropContainer dropContainer;

	public GeneralUIDragDropItem dragItem;

	/// <summary>
	/// Team position passed to IsTeamLocationUnlock. Indexes 3 and 4 get their own unlock-level
	/// texts when locked.
	/// </summary>
	public int index;

	/// <summary>
	/// Set by the owner before UpdateGeneral is called; null means the slot is empty.
	/// </summary>
	public GeneralVo generalVo;

	/// <summary>
	/// Filled in Init from the three star sprites, then handed to GeneralData.SetStar along with
	/// the advanced level.
	/// </summary>
	private CSprite[] starArr = new CSprite[3];


	protected override void GetCom()
	{
        this.sp_border_left = (this.panel.GetCom("(Sprite)sp_border_left") as CSprite);
        this.sp_border_right = (this.panel.GetCom("(Sprite)sp_border_right") as CSprite);
        this.sp_bg_left = (this.panel.GetCom("(Sprite)sp_bg_left") as CSprite);
        this.sp_bg_right = (this.panel.GetCom("(Sprite)sp_bg_right") as CSprite);
        this.sp_corner_left = (this.panel.GetCom("(Sprite)sp_corner_left") as CSprite);
        this.sp_corner_right = (this.panel.GetCom("(Sprite)sp_corner_right") as CSprite);
        this.btn_general_team = (this.panel.GetCom("(Button)btn_general_team") as CButton);
        this.go_general_lock = this.panel.GetCom("(GameObject)go_general_lock");
        this.lbl_general_lock = (this.panel.GetCom("(Label)lbl_general_lock") as CLabel);
        this.go_general_empty = this.panel.GetCom("(GameObject)go_general_empty");
        this.go_general_info = this.panel.GetCom("(GameObject)go_general_info");
        this.sp_general_border_left = (this.panel.GetCom("(Sprite)sp_general_border_left") as CSprite);
        this.sp_general_border_right = (this.panel.GetCom("(Sprite)sp_general_border_right") as CSprite);
        this.sp_general_bg_left = (this.panel.GetCom("(Sprite)sp_general_bg_left") as CSprite);
        this.sp_general_bg_right = (this.panel.GetCom("(Sprite)sp_general_bg_right") as CSprite);
        this.sp_namebg_left = (this.panel.GetCom("(Sprite)sp_namebg_left") as CSprite);
        this.sp_namebg_right = (this.panel.GetCom("(Sprite)sp_namebg_right") as CSprite);
        this.sp_general_image = (this.panel.GetCom("(Texture)sp_general_image") as CTexture);
        this.textureHandle = this.sp_general_image.Go.GetComponent<TextureHandle>();
        this.sp_general_corner_left = (this.panel.GetCom("(Sprite)sp_general_corner_left") as CSprite);
        this.sp_general_corner_right = (this.panel.GetCom("(Sprite)sp_general_corner_right") as CSprite);
        this.sp_general_name_bg = (this.panel.GetCom("(Sprite)sp_general_name_bg") as CSprite);
        this.sp_general_grant_border = (this.panel.GetCom("(Sprite)sp_general_grant_border") as CSprite);
        this.sp_general_job = (this.panel.GetCom("(Sprite)sp_general_job") as CSprite);
        this.lbl_general_name = (this.panel.GetCom("(Label)lbl_general_name") as CLabel);
        this.grid_general_star = (this.panel.GetCom("(Grid)grid_general_star") as CGrid);
        this.sp_general_star_01 = (this.panel.GetCom("(Sprite)sp_general_star_01") as CSprite);
        this.sp_general_star_02 = (this.panel.GetCom("(Sprite)sp_general_star_02") as CSprite);
        this.sp_general_star_03 = (this.panel.GetCom("(Sprite)sp_general_star_03") as CSprite);
        this.grid_general_team = (this.panel.GetCom("(Grid)grid_general_team") as CGrid);
        this.btn_general_loyal = (this.panel.GetCom("(Button)btn_general_loyal") as CButton);
        this.sp_general_loyal = (this.panel.GetCom("(Sprite)sp_general_loyal") as CSprite);
        this.lbl_general_loyal = (this.panel.GetCom("(Label)lbl_general_loyal") as CLabel);
        this.sp_redpoint_btn_general_loyal = (this.panel.GetCom("(Sprite)sp_redpoint_btn_general_loyal") as CSprite);
        this.btn_general_gem = (this.panel.GetCom("(Button)btn_general_gem") as CButton);
        this.sp_general_gem = (this.panel.GetCom("(Sprite)sp_general_gem") as CSprite);
        this.go_gem_star = this.panel.GetCom("(GameObject)go_gem_star");
        this.lbl_gem_lv = (this.panel.GetCom("(Label)lbl_gem_lv") as CLabel);
        this.sp_redpoint_btn_general_gem = (this.panel.GetCom("(Sprite)sp_redpoint_btn_general_gem") as CSprite);
        this.sp_redpoint_btn_general_team = (this.panel.GetCom("(Sprite)sp_redpoint_btn_general_team") as CSprite);
        this.lbl_d_lock = (this.panel.GetCom("(Label)lbl_d_lock") as CLabel);
	}

	/// <summary>
	/// The drag item is read from the team button and must exist there, because UpdateGeneral
	/// toggles it. The drop container is created when the slot root lacks one.
	/// </summary>
	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.InitDefault();
        this.starArr[0] = this.sp_general_star_01;
        this.starArr[1] = this.sp_general_star_02;
        this.starArr[2] = this.sp_general_star_03;
		this.dropContainer = this.go.GetComponent<UIDragDropContainer>();
		this.dragItem = this.btn_general_team.Go.GetComponent<GeneralUIDragDropItem>();
		//the item prefab's drop container: the slot (its root) is one
		if (this.dropContainer == null)
		{
			this.dropContainer = this.go.AddComponent<UIDragDropContainer>();
		}
		this.btn_general_team.SetEnableDelegate(null);
        this.btn_general_loyal.SetClickDelegate(new ClickDelegate(this.LoyalBtnClick));
        this.btn_general_gem.SetClickDelegate(new ClickDelegate(this.GemBtnClick));
	}

	private void InitDefault()
	{
		this.lbl_d_lock.Text = Language.GetTextByLanguageId(756);
	}

	/// <summary>
	/// Ignored on an empty slot. Otherwise it opens the general's info on the loyalty tab and lets
	/// the assistant check its loyalty step; GemBtnClick does the same for the gem tab.
	/// </summary>
	private void LoyalBtnClick(CButton source)
	{
		if (this.generalVo != null)
		{
			MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Open();
			MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowGeneral(this.generalVo.type, EGeneralInfoTab.loyal);
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralLoyal, 0f);
		}
	}

	private void GemBtnClick(CButton source)
	{
		if (this.generalVo != null)
		{
			MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Open();
			MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowGeneral(this.generalVo.type, EGeneralInfoTab.gem);
			AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralTeamFirstGem, 0f);
		}
	}

	/// <summary>
	/// Every call first resets the slot to its defaults, so nothing from a previous general
	/// survives: overlays hidden, base rarity colours, gem and loyalty buttons hidden with
	/// placeholder values, and drag and drop off. The branches below then turn on only what
	/// applies.
	/// </summary>
	public void UpdateGeneral()
	{
		this.go_general_lock.SetActive(false);
		this.go_general_empty.SetActive(false);
		this.go_general_info.SetActive(false);
		this.SetRareColor(ERare.bai);
		this.btn_general_gem.SetActive(false);
		this.sp_general_gem.SetSpriteName("icon_dj_0000_01");
		this.sp_general_gem.SetSpriteAlpha(0.25f);
		this.go_gem_star.SetActive(false);
		this.lbl_gem_lv.Text = "0";
		this.btn_general_loyal.SetActive(false);
		this.lbl_general_loyal.Text = string.Empty;
		this.sp_general_loyal.SetSpriteColor(Color.gray);
		this.dropContainer.enabled = false;
		this.btn_general_team.SetEnable(false);
		this.dragItem.enabled = false;
		// A locked slot returns here with drop, the button and dragging still disabled, and
		// grid_general_team is not repositioned. Only indexes 3 and 4 get a level text; any other
		// index keeps the label as it was.
		if (!GeneralData.Ins.IsTeamLocationUnlock(this.index))
		{
			this.go_general_lock.SetActive(true);
			if (this.index == 3)
			{
				this.lbl_general_lock.Text = Singleton<CurConfigManager>.Ins.FourthGeneralOpenLevel.ToString();
			}
			else if (this.index == 4)
			{
				this.lbl_general_lock.Text = Singleton<CurConfigManager>.Ins.FifthGeneralOpenLevel.ToString();
			}
			return;
		}
		this.dropContainer.enabled = true;
		this.btn_general_team.SetEnable(true);
		// An unlocked slot accepts drops even when empty, but only a filled slot can be dragged
		// out. The empty case also frees the portrait texture.
		if (this.generalVo == null)
		{
			this.go_general_empty.SetActive(true);
			this.textureHandle.UnLoadTexture();
		}
		else
		{
			this.textureHandle.TexSpriteName = "wujiang_" + this.generalVo.configVo.headsculpture;
			this.go_general_info.SetActive(true);
			this.dragItem.enabled = true;
			this.lbl_general_name.Text = this.generalVo.configVo.name;
			GeneralData.Ins.SetStar(this.starArr, this.grid_general_star, this.generalVo.configVo.advancedLevel);
			this.SetRareColor(this.generalVo.configVo.eGeneralRare);
			// The name background sprite ends in the rarity's numeric value; for example, value 4
			// gives border_wj_0003_04.
			this.sp_general_name_bg.SetSpriteName("border_wj_0003_0" + (int)this.generalVo.configVo.eGeneralRare);
			this.sp_general_job.SetSpriteName(this.generalVo.configVo.armyIcon);
			// Grant state 2 picks the second border sprite; every other value picks the first.
			if (this.generalVo.messageVo.grantState == 2)
			{
				this.sp_general_grant_border.SetSpriteName("border_wj_0005_02");
			}
			else
			{
				this.sp_general_grant_border.SetSpriteName("border_wj_0005_01");
			}
			// The gem button needs a current role at or above GemOpenPlayerLevel. When there is no
			// config for gemId, the button keeps the placeholder icon at 0.25 alpha and level 0.
			if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
			{
				this.btn_general_gem.SetActive(true);
				GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(this.generalVo.messageVo.gemId);
				if (gemConfigVo != null)
				{
					this.sp_general_gem.SetSpriteName(gemConfigVo.gemicon);
					this.sp_general_gem.SetSpriteAlpha(1f);
					this.go_gem_star.SetActive(true);
					this.lbl_gem_lv.Text = gemConfigVo.gemlevel.ToString();
				}
			}
			// Loyalty unlocks by the general's advancedLevel, not the player's level. A loyalty of
			// 0 or less leaves the label empty and the icon grey.
			if (this.generalVo.configVo.advancedLevel >= Singleton<CurConfigManager>.Ins.GeneralLoyalOpenGeneralLevel)
			{
				this.btn_general_loyal.SetActive(true);
				if (this.generalVo.messageVo.loyal > 0)
				{
					this.lbl_general_loyal.Text = this.generalVo.messageVo.loyal.ToString();
					this.sp_general_loyal.SetSpriteColor(Color.white);
				}
			}
		}
		// Runs after the gem and loyalty buttons have been shown or hidden, so the grid is laid
		// out with their new visibility.
		this.grid_general_team.Reposition();
	}

	/// <summary>
	/// Borders and corners take the rarity's border colour; the slot and name backgrounds take its
	/// background colour.
	/// </summary>
	private void SetRareColor(ERare rare)
	{
		Color teamBorderColor = Const.GetTeamBorderColor(rare);
		Color teamBgColor = Const.GetTeamBgColor(rare);
		this.sp_general_border_left.SetSpriteColor(teamBorderColor);
		this.sp_general_border_right.SetSpriteColor(teamBorderColor);
		this.sp_general_corner_left.SetSpriteColor(teamBorderColor);
		this.sp_general_corner_right.SetSpriteColor(teamBorderColor);
		this.sp_general_bg_left.SetSpriteColor(teamBgColor);
		this.sp_general_bg_right.SetSpriteColor(teamBgColor);
		this.sp_namebg_left.SetSpriteColor(teamBgColor);
		this.sp_namebg_right.SetSpriteColor(teamBgColor);
	}

	public void StartDrag()
	{
		this.sp_general_image.SetTextureColor(Color.gray);
	}

	public void EndDrag()
	{
		this.sp_general_image.SetTextureColor(Color.white);
	}

	/// <summary>
	/// Gray while hovered and white otherwise, set as both ends of each gradient. The name
	/// backgrounds are not included.
	/// </summary>
	public void OnHover(bool isHover)
	{
		Color white = Color.white;
		if (isHover)
		{
			white = Color.gray;
		}
		this.sp_border_left.SetGradientColor(white, white);
		this.sp_border_right.SetGradientColor(white, white);
		this.sp_corner_left.SetGradientColor(white, white);
		this.sp_corner_right.SetGradientColor(white, white);
		this.sp_bg_left.SetGradientColor(white, white);
		this.sp_bg_right.SetGradientColor(white, white);
		this.sp_general_border_left.SetGradientColor(white, white);
		this.sp_general_border_right.SetGradientColor(white, white);
		this.sp_general_corner_left.SetGradientColor(white, white);
		this.sp_general_corner_right.SetGradientColor(white, white);
		this.sp_general_bg_left.SetGradientColor(white, white);
		this.sp_general_bg_right.SetGradientColor(white, white);
		this.sp_general_image.SetGradientColor(white, white);
	}

	/// <summary>
	/// These read the active state that UpdateGeneral set, so they reflect the last refresh. The
	/// transform getters below hand the same buttons' transforms to callers.
	/// </summary>
	public bool IsLoyalUnLocked()
	{
		return this.btn_general_loyal.GetActive();
	}

	public Transform GetBtnLoyalTrans()
	{
		return this.btn_general_loyal.tf;
	}

	public bool IsGemUnLocked()
	{
		return this.btn_general_gem.GetActive();
	}

	public Transform GetBtnGemTrans()
	{
		return this.btn_general_gem.tf;
	}
}
