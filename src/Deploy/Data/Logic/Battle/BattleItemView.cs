/*
 * Drives one battle item button and its cooldown display. GetCom binds the widgets, and Init
 * attaches two looping UI effects to the cooldown and ready anchors. InitData sets the cooldown
 * length for a slot index, and Update advances curItemCDTime each frame to redraw the progress
 * bar, effects and countdown. ShowItem binds an item id and count. BtnClickBattleItem checks the
 * cooldown and item-specific conditions before sending a use request. Long press and release open
 * and close the item info panel once the guide is complete.
 */
using System;
using UnityEngine;

public class ComponentBattleItemView : BaseComponentView
{
    public CButton btn_battle_item;
    public CSprite sp_battle_item_image;
    public CLabel lbl_battle_item_num;
    public CLabel lbl_battle_item_name;
    public CProgressBar pb_skill_cd;
    public CSprite sp_skill_cd_mask;
    public CGameObject go_skill_cd_effect;
    public CGameObject go_skill_complete_effect;
    public CLabel lbl_countDown_time;

    /// <summary>
    /// Set only by ShowItem; every click handler looks up config and decides behaviour from this
    /// id.
    /// </summary>
    private int curItemId;
    /// <summary>
    /// Elapsed cooldown in seconds; the item is ready once this reaches ItemTimeLimitCDTime.
    /// </summary>
    public float curItemCDTime = 0f;
    /// <summary>
    /// Full cooldown length; at 0 Update never counts, because the elapsed time can't be below it.
    /// </summary>
    public float ItemTimeLimitCDTime = 0f;

    public ComponentBattleItemView()
	{
	}
	
	protected override void GetCom()
	{
		this.btn_battle_item = (this.panel.GetCom("(Button)btn_battle_item") as CButton);
		this.sp_battle_item_image = (this.panel.GetCom("(Sprite)sp_battle_item_image") as CSprite);
		this.lbl_battle_item_num = (this.panel.GetCom("(Label)lbl_battle_item_num") as CLabel);
		this.lbl_battle_item_name = (this.panel.GetCom("(Label)lbl_battle_item_name") as CLabel);
		this.pb_skill_cd = (this.panel.GetCom("(ProgressBar)pb_skill_cd") as CProgressBar);
		this.sp_skill_cd_mask = (this.panel.GetCom("(Sprite)sp_skill_cd_mask") as CSprite);
		this.go_skill_cd_effect = this.panel.GetCom("(GameObject)go_skill_cd_effect");
		this.go_skill_complete_effect = this.panel.GetCom("(GameObject)go_skill_complete_effect");
		this.lbl_countDown_time = (this.panel.GetCom("(Label)lbl_countDown_time") as CLabel);
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Both effects are attached once here and afterwards only toggled by Update. This needs
        // the effect anchors and the item image bound before this line.
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanshulengque_01", this.go_skill_cd_effect.tf, this.sp_battle_item_image.GetWidget(), 0, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanshulengque", this.go_skill_complete_effect.tf, this.sp_battle_item_image.GetWidget(), 0, true);
    }

    /// <summary>
    /// Smaller font sizes for the three labels in the Korean layout.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        this.lbl_battle_item_num.FontSize = 16;
        this.lbl_battle_item_name.FontSize = 14;
        this.lbl_countDown_time.FontSize = 18;
    }

    public void InitData(int index)
	{
		// Cases 0 and 5 to 9 read param4 from an item config as the cooldown. They start the
		// elapsed time at the limit so the item is ready at once. float.Parse throws if param4 is
		// not a number.
		switch (index)
		{
		    case 0:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1010101).param4); // 战场中怒气的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
		    case 1:
                // Slots 1 to 4 have no cooldown.
                ItemTimeLimitCDTime = 0.0f;
                this.curItemCDTime = 0.0f;
                break;
		    case 2:
                ItemTimeLimitCDTime = 0.0f;
                this.curItemCDTime = 0.0f;
                break;
		    case 3:
                ItemTimeLimitCDTime = 0.0f;
                this.curItemCDTime = 0.0f;
                break;
		    case 4:
                ItemTimeLimitCDTime = 0.0f;
                this.curItemCDTime = 0.0f;
                break;
		    case 5:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1020401).param4); // 战场中丕才战法的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
		    case 6:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1020402).param4);  // 战场中超勇战法的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
		    case 7:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1020403).param4);  // 战场中贸玑战法的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
		    case 8:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1020404).param4);  // 战场中固勇战法的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
		    case 9:
                ItemTimeLimitCDTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1020405).param4);  // 战场中库里战法的CD时间
                this.curItemCDTime = ItemTimeLimitCDTime;
                break;
            default:
                // An unknown index is only logged; both cooldown values keep their previous state.
                LogUtil.LogError_sys("战场没有该道具的标号index:" + index, false);
                break;
        }	
	}

	public override void Update(float deltaTime)
	{
        base.Update(deltaTime);

        // In simulated battles the cooldown stays frozen.
        if (Game.Ins.isSim)// 模拟战斗不倒计时
        {
            return;
        }

		// 缓存道具的cd
		if (this.curItemCDTime < ItemTimeLimitCDTime && this.go.activeSelf)
		{
			// Only a visible item below its limit counts; the clamp keeps a large deltaTime from
			// overshooting.
			this.curItemCDTime += deltaTime;
			if (this.curItemCDTime > ItemTimeLimitCDTime)
			{
                this.curItemCDTime = ItemTimeLimitCDTime;
			}
			// Fraction of the cooldown still left: with a limit of 30 and 12 seconds elapsed it is
			// 0.6. It reaches 0 exactly when the clamp hits the limit.
			float num = (ItemTimeLimitCDTime - this.curItemCDTime) / ItemTimeLimitCDTime;
			if (num <= 0f)
			{
				this.go_skill_complete_effect.SetActive(true);
                this.go_skill_cd_effect.SetActive(false);
            }
			else
			{
                this.go_skill_complete_effect.SetActive(false);
                this.go_skill_cd_effect.SetActive(true);
            }
			
            this.pb_skill_cd.SetActive(true);
            this.pb_skill_cd.SetValue(num);
            // Elapsed time is truncated before subtracting: a limit of 30 and 12.7 elapsed shows
            // "18".
            this.lbl_countDown_time.Text = (ItemTimeLimitCDTime - (int)this.curItemCDTime).ToString();
			// Hides the countdown once whole elapsed seconds reach the limit.
			if (ItemTimeLimitCDTime <= (int)this.curItemCDTime)
			{
                this.lbl_countDown_time.SetActive(false);
			}else
			{
                this.lbl_countDown_time.SetActive(true);
            }
        }
		
	}

	public void BtnClickBattleItem(CButton resource)
	{
		// 战斗类道具
		ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(this.curItemId);
		// A missing config makes the click do nothing.
		if (itemConfigVo != null)
		{
			// This item is ignored while cooling. Until the battle guide is complete, a click
			// sends a guide operation instead of using the item.
			if (this.curItemId == 1010101)
			{
				if (this.curItemCDTime >= ItemTimeLimitCDTime)
				{
					if (!GuideMgr.Ins.IsGuideBattleComplete())
					{
						GuideMgr.Ins.SendGuildOpt(5, 0, 0, 0);
                    }
					else
					{
                        ItemVo item = ItemData.Ins.GetItem(this.curItemId);
						int num = 0;
						if (RoleData.Ins.GetCurRole() != null)
						{
                            // Number of the current role's leaders on the battlefield; it stays 0
                            // if there is no current role.
                            num = Battlefield.Ins.GetPlayerLeaderListByRoleId(RoleData.Ins.GetCurRole().roleid).Count;
						}
						if (item != null && num != 0)
						{
							// One held item is needed per leader: 3 leaders need itemNum of at
							// least 3, otherwise tip 602 opens. No leaders or no held item gives
							// tip 603.
							if (num <= item.messageVo.itemNum)
							{
								BattleData.Ins.SendPlayerFightItemReq(this.curItemId, 0);
							}
							else
							{
								MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(602));
							}
						}
						else
						{
							MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(603));
						}
					}
				}
			}
			else if (this.curItemId == 1020401 || this.curItemId == 1020402 || this.curItemId == 1020403 || this.curItemId == 1020404 || this.curItemId == 1020405)
			{
				// 1020401 needs the role to have a leader on the field, and 1020402 needs a leader
				// with job 4. Failing shows a tip and stops. The other three ids go straight to
				// the cooldown check.
				if (this.curItemId == 1020401)
				{
					if (Battlefield.Ins.GetPlayerLeaderListByRoleId(RoleData.Ins.GetCurRoleID()).Count <= 0)
					{
						MediatorManager.Ins.OpenTipsMediator(630);
						return;
                    }
                }
                else if (this.curItemId == 1020402)
                {
                    if (Battlefield.Ins.GetPlayerLeaderListByJob(4).Count <= 0)
                    {
						MediatorManager.Ins.OpenTipsMediator(631);
						return;
					}
                }
                
                // Clicks during cooldown are dropped without a tip.
                if(this.curItemCDTime >= ItemTimeLimitCDTime)
                {
                    BattleData.Ins.SendPlayerFightItemReq(this.curItemId, 0);
                }
				
			}
			else if (this.curItemId == 1010201)
			{
				// This id sends no request; it only switches on the lighting state and hides the
				// extended item grid.
				BattleData.Ins.IsLightingState = true;
				MediatorManager.Ins.GetBaseMediator<BattleMediator>().battleItemView.SetGridItemExtendShow(false);
            }
			else
			{
				// Any other item is sent immediately, with no cooldown check.
				BattleData.Ins.SendPlayerFightItemReq(this.curItemId, 0);
            }
		}
	}

    public void BtnLongPressBattleItem(CButton resource)
	{
		if (GuideMgr.Ins.IsGuideComplete())
		{
			MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(this.curItemId);
        }
    }

	public void BtnUpBattleItem(CButton resource)
	{
		if (GuideMgr.Ins.IsGuideComplete())
		{
			MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().Close(null);
        }
    }

	/// <summary>
	/// Setting 0 restarts the cooldown from the beginning; Update counts up from the given value.
	/// </summary>
	public void SetCurItemCDTime(float time)
	{
		this.curItemCDTime = time;
    }

	public void ShowItem(int itemId, int itemNum = 0, float scale = 1f)
	{
		this.curItemId = itemId;
		// A count of 0 hides the whole item, though curItemId is still replaced.
		if (itemNum == 0)
		{
            this.go.SetActive(false);
            return;
		}
		this.go.SetActive(true);
		// Scales the button's parent, so the whole item scales.
		this.btn_battle_item.tf.parent.localScale = Vector3.one * scale;
		BaseConfigVo configVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
		// Non-item configs leave the previous visuals unchanged.
		if (configVo is ItemConfigVo)
		{
			ItemConfigVo itemConfigVo = configVo as ItemConfigVo;
            this.btn_battle_item.SetSpriteName("border_ty_0001_0" + (int)itemConfigVo.eItemRare);
			if (itemConfigVo != null)
			{
                this.sp_battle_item_image.SetSpriteName(itemConfigVo.icon);
                this.lbl_battle_item_num.Text = itemNum.ToString();
                this.lbl_battle_item_name.Text = itemConfigVo.name;
            }
        }
    }
}
