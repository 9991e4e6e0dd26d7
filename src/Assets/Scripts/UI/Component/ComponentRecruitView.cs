/// <summary>
/// Drives the display of one recruit slot. UpdateInfo fills the general card, item card and
/// floating acquire label from recruitItemInfo by its itemType. StateUpdate, given elapsed time,
/// moves a state machine from appear through acquire to complete. Both share timer,
/// eRecruitViewState and recruitItemInfo, so a caller sets recruitItemInfo, calls UpdateInfo with a
/// start state, then keeps calling StateUpdate with the elapsed time. A separate countdown started
/// by GeneralSay and ticked by GeneralSayUpdate shows a speech bubble for one second. At complete,
/// a type 2 slot keeps its card visible, while any other type is hidden and its info dropped.
/// </summary>
public class ComponentRecruitView : BaseComponentView
{
	public CButton btn_advanced_recruit;

	public CGameObject go_item;
	public CSprite sp_item_border;
	public CSprite sp_item_image;
	public CLabel lbl_item_name;

	public CGameObject go_general;
	public CCheckbox cb_recruit;
	public CSprite sp_general_bg;
	public CTexture sp_general_image;
	public TextureHandle textureHandle;
	public CProgressBar pb_general_progress;
	public CSprite sp_general_border;
	public CSprite sp_general_grant_border;
	public CSprite sp_general_army_type;
	public CLabel lbl_general_name;
	public CButton btn_general_close;
	public CGameObject go_general_loyal;
	public CSprite sp_general_say;
	public CLabel lbl_general_say;
	public CGameObject go_general_owner;
	public CLabel lbl_general_owner_name;
	public CSprite sp_camp;

	public CSprite sp_acquire;
	public CSprite sp_acquire_icon;
	public CLabel lbl_acquire;

	public CLabel label_advanced_recruit;

    public ERecruitViewState eRecruitViewState = ERecruitViewState.complete;//状态
	public RecruitItemInfoMessageVo recruitItemInfo = null;//招募到的物品信息

	/// <summary>
	/// Seconds the general or item card stays up in the appear state.
	/// </summary>
	private const float APPEAR_TIME = 1;//出现时间
	/// <summary>
	/// Seconds the acquire label takes to rise and fade out.
	/// </summary>
	private const float ACQUIRE_TIME = 5;//获得停留时间
	
	/// <summary>
	/// Elapsed seconds in the current state. It is reset by UpdateInfo, on leaving appear, and on
	/// entering complete.
	/// </summary>
	private float timer = 0;
	/// <summary>
	/// Remaining seconds for the speech bubble: set to 1 by GeneralSay and counted down by
	/// GeneralSayUpdate.
	/// </summary>
	private float generalSayTimer = 0;
	
	/// <summary>
	/// Each lookup string holds the widget kind in parentheses followed by its prefab name, so
	/// renaming a prefab object means changing the matching string here.
	/// </summary>
	protected override void GetCom()
	{
		btn_advanced_recruit = panel.GetCom("(Button)btn_advanced_recruit") as CButton;

		go_item = panel.GetCom("(GameObject)go_item");
		sp_item_border = panel.GetCom("(Sprite)sp_item_border") as CSprite;
		sp_item_image = panel.GetCom("(Sprite)sp_item_image") as CSprite;
		lbl_item_name = panel.GetCom("(Label)lbl_item_name") as CLabel;

		go_general = panel.GetCom("(GameObject)go_general");
		cb_recruit = panel.GetCom("(Checkbox)cb_recruit") as CCheckbox;
		sp_general_bg = panel.GetCom("(Sprite)sp_general_bg") as CSprite;
		sp_general_image = panel.GetCom("(Texture)sp_general_image") as CTexture;
		// The TextureHandle is taken from the portrait's own GameObject, and UpdateInfo sets the
		// general portrait through it.
		textureHandle = sp_general_image.Go.GetComponent<TextureHandle>();
		pb_general_progress = panel.GetCom("(ProgressBar)pb_general_progress") as CProgressBar;
		sp_general_border = panel.GetCom("(Sprite)sp_general_border") as CSprite;
		sp_general_grant_border = panel.GetCom("(Sprite)sp_general_grant_border") as CSprite;
		sp_general_army_type = panel.GetCom("(Sprite)sp_general_army_type") as CSprite;
		lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
		btn_general_close = panel.GetCom("(Button)btn_general_close") as CButton;
		go_general_loyal = panel.GetCom("(GameObject)go_general_loyal");
		sp_general_say = panel.GetCom("(Sprite)sp_general_say") as CSprite;
		lbl_general_say = panel.GetCom("(Label)lbl_general_say") as CLabel;
		go_general_owner = panel.GetCom("(GameObject)go_general_owner");
		lbl_general_owner_name = panel.GetCom("(Label)lbl_general_owner_name") as CLabel;
		sp_camp = panel.GetCom("(Sprite)sp_camp") as CSprite;

		sp_acquire = panel.GetCom("(Sprite)sp_acquire") as CSprite;
		sp_acquire_icon = panel.GetCom("(Sprite)sp_acquire_icon") as CSprite;
		lbl_acquire = panel.GetCom("(Label)lbl_acquire") as CLabel;
		label_advanced_recruit = panel.GetCom("(Label)label_advanced_recruit") as CLabel;

    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

		label_advanced_recruit.Text = Language.GetTextByLanguageId(618);
    }

    /// <summary>
    /// Resets the clock and hides every sub-panel before filling widgets for the current item, so
    /// panels from a previous item are hidden. A null item, or an itemType without a case, leaves
    /// everything hidden.
    /// </summary>
    public void UpdateInfo(ERecruitViewState state)
	{
		timer = 0;
        eRecruitViewState = state;
		btn_general_close.SetActive(true);
		go_general_loyal.SetActive(false);
		go_general.SetActive(false);
		pb_general_progress.SetActive(false);
		go_item.SetActive(false);
		sp_acquire.SetActive(false);
		go_general_owner.SetActive(false);

		if (recruitItemInfo != null)
		{
			switch (recruitItemInfo.itemType)
            {
				case 7:
					{
						// Type 7 finds its leader through general.leaderId, whereas type 2 below
						// uses itemId.
						var leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(recruitItemInfo.general.leaderId);
						if (leaderConfigVo != null)
						{
							textureHandle.TexSpriteName = "wujiang_" + leaderConfigVo.headsculpture;
							// The rarity enum's integer value is appended to pick the frame
							// sprite. For example, a value of 3 yields border_ty_0008_03.
							sp_general_bg.SetSpriteName("border_ty_0008_0" + (int)leaderConfigVo.eGeneralRare);
							sp_general_border.SetSpriteColor(Const.GetBorderColor(leaderConfigVo.eGeneralRare));
							sp_general_army_type.SetSpriteName(leaderConfigVo.armyIcon);
							lbl_general_name.Text = Language.GetTextByLanguageId(450) + leaderConfigVo.name;

							// The acquire label is a language text followed by the drawn count.
							lbl_acquire.Text = Language.GetTextByLanguageId(451) + recruitItemInfo.itemNum;
							sp_acquire_icon.SetSpriteName("pic_dj_0005_01");
						}
					}
					break;
				case 2:
                    {
						var leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(recruitItemInfo.itemId);
						if (leaderConfigVo != null)
						{
							textureHandle.TexSpriteName = "wujiang_" + leaderConfigVo.headsculpture;
							sp_general_bg.SetSpriteName("border_ty_0008_0" + (int)leaderConfigVo.eGeneralRare);
							sp_general_border.SetSpriteColor(Const.GetBorderColor(leaderConfigVo.eGeneralRare));
							sp_general_army_type.SetSpriteName(leaderConfigVo.armyIcon);
							lbl_general_name.Text = leaderConfigVo.name;
						}

						//更新武将招募信息
						var generalinfo = RecruitData.Ins.GetRecruitGeneralInfo(recruitItemInfo.itemId);
						if (generalinfo != null)
						{
                            // Multiplying by 1.0f makes the division floating point: costCoin 300
                            // and needCoin 1200 give 0.25, where integer division would give 0.
                            float percent = generalinfo.costCoin *1.0f/ generalinfo.needCoin;
                            pb_general_progress.SetValue(percent);
							// The owner row appears only for a non-empty ownerName. Camp values
							// other than 1, 2 and 3 leave sp_camp with whatever sprite it had
							// before.
							if (!string.IsNullOrEmpty(generalinfo.ownerName))
							{
								go_general_owner.SetActive(true);
								int camp = generalinfo.ownerCamp;
								if (camp == 1)
								{
									sp_camp.SetSpriteName("word_ty_0001_01");
								}
								else if (camp == 2)
								{
									sp_camp.SetSpriteName("word_ty_0001_02");
								}
								else if (camp == 3)
								{
									sp_camp.SetSpriteName("word_ty_0001_03");
								}
								lbl_general_owner_name.Text = generalinfo.ownerName;
							}
						}
					}
					break;
				case 4:
					{
						var gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(recruitItemInfo.itemId);
						if (gemConfigVo != null)
						{
							sp_item_border.SetSpriteName("border_ty_0008_0" + (int)gemConfigVo.eGemRare);
							sp_item_image.SetSpriteName("pic_dj_0001_06");
							sp_item_image.Snap();
							lbl_item_name.Text = Language.GetTextByLanguageId(452);

							lbl_acquire.Text = gemConfigVo.gemname + " +" + recruitItemInfo.itemNum;
							sp_acquire_icon.SetSpriteName(gemConfigVo.gemicon);
						}
					}
					break;
				case 1:
					{
						var itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(recruitItemInfo.itemId);
						if (itemConfigVo != null)
						{
							sp_item_border.SetSpriteName("border_ty_0008_0" + (int)itemConfigVo.eItemRare);
							// A few fixed item ids get a dedicated language text and card sprite.
							// Ids 1030101 and 1040201 to 1040203 share one sprite but use
							// different texts, and any other item shows its configured name and
							// icon.
							if (itemConfigVo.id == 1000003)
							{
								lbl_item_name.Text = Language.GetTextByLanguageId(453);
								sp_item_image.SetSpriteName("pic_dj_0001_01");
							}
							else if (itemConfigVo.id == 1000006)
							{
								lbl_item_name.Text = Language.GetTextByLanguageId(454);
								sp_item_image.SetSpriteName("pic_dj_0001_02");
							}
							else if (itemConfigVo.id == 1010101)
							{
								lbl_item_name.Text = Language.GetTextByLanguageId(455);
								sp_item_image.SetSpriteName("pic_dj_0001_03");
							}
							else if (itemConfigVo.id == 1030101)
							{
								lbl_item_name.Text = Language.GetTextByLanguageId(456);
								sp_item_image.SetSpriteName("pic_dj_0001_04");
							}
							else if (itemConfigVo.id == 1040201 || itemConfigVo.id == 1040202
                                || itemConfigVo.id == 1040203)
							{
								lbl_item_name.Text = Language.GetTextByLanguageId(457);
								sp_item_image.SetSpriteName("pic_dj_0001_04");
							}
							else
							{
								lbl_item_name.Text = itemConfigVo.name;
								sp_item_image.SetSpriteName(itemConfigVo.icon);
							}
							sp_item_image.Snap();

							// The acquire label always uses the configured name and icon, even
							// where the card shows a dedicated text.
							lbl_acquire.Text = itemConfigVo.name + " +" + recruitItemInfo.itemNum;
							sp_acquire_icon.SetSpriteName(itemConfigVo.icon);
						}
					}
					break;
			}
		}
        // Runs the state machine once with zero elapsed time, so the requested state's visibility
        // applies at once. With state complete and a non-type-2 item, this already clears
        // recruitItemInfo.
        StateUpdate();
	}

    /// <summary>
    /// deltaTime defaults to 0, so the call from UpdateInfo advances no timer.
    /// </summary>
    public void StateUpdate(float deltaTime = 0)
    {
        if (recruitItemInfo == null)
        {
            return;
        }
        if (eRecruitViewState == ERecruitViewState.appear)
        {
            timer += deltaTime;
            switch (recruitItemInfo.itemType)
            {
				// Type 0 has nothing to animate and goes straight to complete.
				case 0:
					eRecruitViewState = ERecruitViewState.complete;
					break;
				// Shows the general card with the loyal overlay and hides the close button for
				// APPEAR_TIME seconds, then restores them and switches to acquire.
				case 7:
                    {
                        go_general.SetActive(true);
						go_general_loyal.SetActive(true);
						btn_general_close.SetActive(false);
						if (timer > APPEAR_TIME)
						{
							go_general.SetActive(false);
							go_general_loyal.SetActive(false);
							btn_general_close.SetActive(true);
                            eRecruitViewState = ERecruitViewState.acquire;
							timer = 0;
						}
						break;
                    }
				// Type 2 skips the timed animation. When a general is attached, recruitItemInfo is
				// cleared and UpdateInfo reruns, hiding all widgets; its inner StateUpdate returns
				// at the null check, and the complete block below then takes its else branch.
				case 2:
                    {
						eRecruitViewState = ERecruitViewState.complete;

						//更新武将招募信息
						if (recruitItemInfo.general != null)
						{
							recruitItemInfo = null;
							UpdateInfo(ERecruitViewState.complete);
							MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
						}
						break;
                    }
				// Types 4 and 1 share the item card, which is shown for APPEAR_TIME seconds before
				// the acquire label.
				case 4:
				case 1:
					{
						go_item.SetActive(true);
						if (timer > APPEAR_TIME)
						{
							go_item.SetActive(false);

							eRecruitViewState = ERecruitViewState.acquire;
							timer = 0;
						}
						break;
					}
			}
		}
		// This is a separate if rather than else, so an item that just switched to acquire above
		// advances its label in the same call: timer restarts at 0 and then adds this delta.
		if (eRecruitViewState == ERecruitViewState.acquire)
		{
			timer += deltaTime;

			// Over ACQUIRE_TIME the label rises from y = -25 to y = 25 and fades from alpha 1 to
			// 0. At timer 2.5 it sits at y = 0 with alpha 0.5.
			sp_acquire.Position = new UnityEngine.Vector2(0, -25 + 50 * timer / ACQUIRE_TIME);
			sp_acquire.SetSpriteAlpha(1 - timer / ACQUIRE_TIME);
			sp_acquire.SetActive(true);
			if (timer > ACQUIRE_TIME)
			{
				eRecruitViewState = ERecruitViewState.complete;
			}
		}
		// Also sequential, so a switch to complete made earlier in this call takes effect
		// immediately.
		if (eRecruitViewState == ERecruitViewState.complete)
		{
			timer = 0;

			// Type 2 slots stay on screen with the card and coin progress. Every other type is
			// hidden and its info dropped, so later StateUpdate calls return at the null check.
			if (recruitItemInfo != null && recruitItemInfo.itemType == 2)
			{
				go_general.SetActive(true);
				pb_general_progress.SetActive(true);
			}
            else
            {
				btn_general_close.SetActive(true);
				go_general_loyal.SetActive(false);
				go_general.SetActive(false);
				pb_general_progress.SetActive(false);
				go_item.SetActive(false);
				sp_acquire.SetActive(false);
				recruitItemInfo = null;
			}
		}
	}

	//暴击提示
	public void GeneralSayUpdate(float deltaTime)
	{
		// Called with the elapsed time. The bubble shows while the countdown is positive, and the
		// last subtraction can leave it negative, keeping the bubble hidden until GeneralSay sets
		// it again.
		if (generalSayTimer > 0)
		{
			generalSayTimer -= deltaTime;
			sp_general_say.SetActive(true);
		}
		else
		{
			sp_general_say.SetActive(false);
		}
	}

	public void ShowCoinEffect()
    {
		// Plays the named UI effect anchored to the general portrait's transform and widget.
		Singleton<EffectManager>.Ins.PlayUiEffect("zhaomuguocheng", sp_general_image.tf, sp_general_image.GetWidget(), 0.5f, true);
	}

	public void GeneralSay(int critMultiple)
	{
		// Starts a one-second bubble, counted down by GeneralSayUpdate.
		generalSayTimer = 1;

		// Only multipliers 1, 2, 5 and 10 have their own line, entries 0 to 3 of
		// GiftRecruitGeneralSayList. Any other value falls back to entry 0 and logs an error.
		switch (critMultiple)
		{
			case 1:
				lbl_general_say.Text = Singleton<CurConfigManager>.Ins.GiftRecruitGeneralSayList[0];
				break;
			case 2:
				lbl_general_say.Text = Singleton<CurConfigManager>.Ins.GiftRecruitGeneralSayList[1];
				break;
			case 5:
				lbl_general_say.Text = Singleton<CurConfigManager>.Ins.GiftRecruitGeneralSayList[2];
				break;
			case 10:
				lbl_general_say.Text = Singleton<CurConfigManager>.Ins.GiftRecruitGeneralSayList[3];
				break;
			default:
				lbl_general_say.Text = Singleton<CurConfigManager>.Ins.GiftRecruitGeneralSayList[0];
				LogUtil.LogError_sys("GeneralSay Error : critMultiple = " + critMultiple);
				break;
		}
		// Stretches the bubble to the label's current width while keeping the bubble's own height.
		sp_general_say.Size = new UnityEngine.Vector2(lbl_general_say.Size.x, sp_general_say.Size.y);
	}
}
