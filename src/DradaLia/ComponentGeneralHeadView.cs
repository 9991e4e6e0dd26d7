/*
 * Shows one general's head in a small, scaled-down slot. RefreshHead looks up the leader config
 * for a general type and the player's own general record, then picks the border, portrait, name
 * and tint from them and keeps both for the click handler. A click opens the general intro
 * mediator, using the owned general when there is one and the config otherwise.
 */
using UnityEngine;

public class ComponentGeneralHeadView : BaseComponentView
{
	public CSprite sp_head;

	public CSprite sp_head_border;

	public CLabel lbl_name;

	public CSprite sp_grab;

	private CButton btn_head;

	private GeneralVo generalVo;

	private LeaderConfigVo leaderConfigVo;

	/// <summary>
	/// Both RefreshHead branches apply this scale, so every refreshed head is drawn at 70% size.
	/// </summary>
	private Vector3 headScale = new Vector3(0.7f, 0.7f, 0.7f);


	protected override void GetCom()
	{
        this.sp_head = (this.panel.GetCom("(Sprite)sp_head") as CSprite);
        this.sp_head_border = (this.panel.GetCom("(Sprite)sp_head_border") as CSprite);
        this.lbl_name = (this.panel.GetCom("(Label)lbl_name") as CLabel);
        this.sp_grab = (this.panel.GetCom("(Sprite)sp_grab") as CSprite);
        this.btn_head = (this.panel.GetCom("(Button)btn_head") as CButton);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.btn_head.SetClickDelegate(new ClickDelegate(this.OnItemClicked));
	}

	/// <summary>
	/// The config id is the general type times 100; for example, type 12 looks up 1200. When no
	/// config is found, a fixed placeholder border, portrait and name are shown instead.
	/// </summary>
	public void RefreshHead(int generalType)
	{
		this.leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalType * 100);
		if (this.leaderConfigVo != null)
		{
			this.go.transform.localScale = this.headScale;
			// The border sprite name ends in the rarity's numeric value; for example, value 3
			// gives border_ty_0001_03.
			this.sp_head_border.SetSpriteName("border_ty_0001_0" + (int)this.leaderConfigVo.eGeneralRare);
			this.sp_head.SetSpriteName("touxiang_" + this.leaderConfigVo.headsculpture);
			this.lbl_name.Text = this.leaderConfigVo.name;
		}
		else
		{
			this.go.transform.localScale = this.headScale;
			this.sp_head_border.SetSpriteName("border_ty_0001_01");
			this.sp_head.SetSpriteName("touxiang_wenhao");
			this.lbl_name.Text = "未开放";
		}
		this.generalVo = GeneralData.Ins.MGetGeneral(generalType);
		// A missing record or message greys the head and hides sp_grab. Otherwise the head is
		// white and sp_grab is shown only when messageVo.isExist is false.
		if (this.generalVo == null || this.generalVo.messageVo == null)
		{
			this.sp_head.SetSpriteColor(Color.grey);
			this.sp_head_border.SetSpriteColor(Color.grey);
			this.sp_grab.SetActive(false);
		}
		else
		{
			this.sp_head.SetSpriteColor(Color.white);
			this.sp_head_border.SetSpriteColor(Color.white);
			this.sp_grab.SetActive(!this.generalVo.messageVo.isExist);
		}
	}

	/// <summary>
	/// Does nothing while the intro is already open or when no config was found. An owned general
	/// is preferred over the config, and if the info mediator is open its fetter part is hidden
	/// afterwards.
	/// </summary>
	private void OnItemClicked(CButton btn)
	{
		if (MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().IsOpen)
		{
			return;
		}
		if (this.leaderConfigVo == null)
		{
			return;
		}
		if (this.generalVo != null)
		{
			MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowGeneralFetterInfoOnAnother(this.generalVo);
		}
		else if (this.leaderConfigVo != null)
		{
			MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro(this.leaderConfigVo, true);
		}
		if (MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().IsOpen)
		{
			MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowFetterGo(false);
		}
	}
}
