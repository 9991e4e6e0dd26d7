/*
 * Fills the detail panel for the selected army flag. GetCom resolves the widgets, and Init then
 * writes the fixed localized captions. ShowSelectFlagUI moves the selection highlight and then
 * picks one of three layouts from the config's ui_type. Those layouts cover strengthening (type
 * 1), a get/intro panel (type 2), and daily-accumulate levelling (type 3). Values come from the
 * selected FlagVo's config row and server message, plus FlagData's current state id.
 * RefreshTipShow, UpdateProgressValue and UpdateStrengthConsumItemsUI can also be called on their
 * own to refresh the tip line, the progress bar and the cost list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComponentSelectedFlagDetailsView : BaseComponentView
{
	protected override void GetCom()
	{
		// Each lookup uses a "(Type)name" key, and the result is cast with `as`, so a key whose
		// widget has a different type leaves the field null rather than throwing here.
		this.go_type0 = this.panel.GetCom("(GameObject)go_type0");
		this.lbl_flag_name = (this.panel.GetCom("(Label)lbl_flag_name") as CLabel);
		this.sp_curAttact_icon = (this.panel.GetCom("(Sprite)sp_curAttact_icon") as CSprite);
		this.lbl_curAttact_num = (this.panel.GetCom("(Label)lbl_curAttact_num") as CLabel);
		this.sp_curDef_icon = (this.panel.GetCom("(Sprite)sp_curDef_icon") as CSprite);
		this.lbl_curDef_num = (this.panel.GetCom("(Label)lbl_curDef_num") as CLabel);
		this.sp_curHp_icon = (this.panel.GetCom("(Sprite)sp_curHp_icon") as CSprite);
		this.lbl_curHp_num = (this.panel.GetCom("(Label)lbl_curHp_num") as CLabel);
		this.sp_nextAttact_icon = (this.panel.GetCom("(Sprite)sp_nextAttact_icon") as CSprite);
		this.lbl_nextAttact_num = (this.panel.GetCom("(Label)lbl_nextAttact_num") as CLabel);
		this.sp_nextDef_icon = (this.panel.GetCom("(Sprite)sp_nextDef_icon") as CSprite);
		this.lbl_nextDef_num = (this.panel.GetCom("(Label)lbl_nextDef_num") as CLabel);
		this.sp_nextHp_icon = (this.panel.GetCom("(Sprite)sp_nextHp_icon") as CSprite);
		this.lbl_nextHp_num = (this.panel.GetCom("(Label)lbl_nextHp_num") as CLabel);
		this.sp_flagSkill_icon = (this.panel.GetCom("(Sprite)sp_flagSkill_icon") as CSprite);
		this.lbl_flagSkill_tip = (this.panel.GetCom("(Label)lbl_flagSkill_tip") as CLabel);
		this.lbl_flagSkill_content = (this.panel.GetCom("(Label)lbl_flagSkill_content") as CLabel);
		this.go_type1 = this.panel.GetCom("(GameObject)go_type1");
		this.go_strength_tip = this.panel.GetCom("(GameObject)go_strength_tip");
		this.lbl_strength_max = (this.panel.GetCom("(Label)lbl_strength_max") as CLabel);
		this.spl_strength_items = (this.panel.GetCom("(ScrollPanel)spl_strength_items") as CScrollPanel);
		this.lbl_success_value = (this.panel.GetCom("(Label)lbl_success_value") as CLabel);
		this.btn_strength = (this.panel.GetCom("(Button)btn_strength") as CButton);
		this.go_type2 = this.panel.GetCom("(GameObject)go_type2");
		this.lbl_get = (this.panel.GetCom("(Label)lbl_get") as CLabel);
		this.btn_get = (this.panel.GetCom("(Button)btn_get") as CButton);
		this.lbl_btnGet = (this.panel.GetCom("(Label)lbl_btnGet") as CLabel);
		this.go_type3 = this.panel.GetCom("(GameObject)go_type3");
		this.lbl_flag_intro = (this.panel.GetCom("(Label)lbl_flag_intro") as CLabel);
		this.go_type4 = this.panel.GetCom("(GameObject)go_type4");
		this.go_noMax = this.panel.GetCom("(GameObject)go_noMax");
		this.lbl_upLevel_max = (this.panel.GetCom("(Label)lbl_upLevel_max") as CLabel);
		this.lbl_upLevel = (this.panel.GetCom("(Label)lbl_upLevel") as CLabel);
		this.lbl_day_accumulate = (this.panel.GetCom("(Label)lbl_day_accumulate") as CLabel);
		this.btn_addUpLevel = (this.panel.GetCom("(Button)btn_addUpLevel") as CButton);
		this.pb_progress = (this.panel.GetCom("(ProgressBar)pb_progress") as CProgressBar);
		this.lbl_progressValue = (this.panel.GetCom("(Label)lbl_progressValue") as CLabel);
		this.go_next_attribute = this.panel.GetCom("(GameObject)go_next_attribute");
		this.lbl_state = (this.panel.GetCom("(Label)lbl_state") as CLabel);
		this.lbl_state_progress = (this.panel.GetCom("(Label)lbl_state_progress") as CLabel);
		this.state_title = (this.panel.GetCom("(Label)state_title") as CLabel);
		this.cur_attribute = (this.panel.GetCom("(Label)cur_attribute") as CLabel);
		this.lbl_curAttact = (this.panel.GetCom("(Label)lbl_curAttact") as CLabel);
		this.lbl_curDef = (this.panel.GetCom("(Label)lbl_curDef") as CLabel);
		this.lbl_curHp = (this.panel.GetCom("(Label)lbl_curHp") as CLabel);
		this.lbl_nextAttact = (this.panel.GetCom("(Label)lbl_nextAttact") as CLabel);
		this.lbl_nextDef = (this.panel.GetCom("(Label)lbl_nextDef") as CLabel);
		this.lbl_nextHp = (this.panel.GetCom("(Label)lbl_nextHp") as CLabel);
		this.lbl_success_tip = (this.panel.GetCom("(Label)lbl_success_tip") as CLabel);
		this.label_strength = (this.panel.GetCom("(Label)label_strength") as CLabel);
		this.lbl_get_tip = (this.panel.GetCom("(Label)lbl_get_tip") as CLabel);
		this.lbl_flag_intro_title = (this.panel.GetCom("(Label)lbl_flag_intro_title") as CLabel);
		this.lbl_upLevel_tip = (this.panel.GetCom("(Label)lbl_upLevel_tip") as CLabel);
		this.lbl_accumulate_tip = (this.panel.GetCom("(Label)lbl_accumulate_tip") as CLabel);
		this.lbl_level_tip = (this.panel.GetCom("(Label)lbl_level_tip") as CLabel);
		this.label_addUpLevel = (this.panel.GetCom("(Label)label_addUpLevel") as CLabel);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		// InitDefaultLabel reads fields that GetCom fills; if they are still null when it runs, it
		// throws.
		this.InitDefaultLabel();
	}

	public override void InitFontSettingKorea()
	{
		// Overrides the default layout with smaller attribute caption fonts, a different
		// get-button font, and a new position for lbl_upLevel.
		this.lbl_curAttact.FontSize = 0x11;
		this.lbl_curDef.FontSize = 0x11;
		this.lbl_curHp.FontSize = 0x11;
		this.lbl_nextAttact.FontSize = 0x11;
		this.lbl_nextDef.FontSize = 0x11;
		this.lbl_nextHp.FontSize = 0x11;
		this.lbl_btnGet.FontSize = 0x17;
		this.lbl_upLevel.tf.localPosition = new Vector3(110f, 10f, 0f);
	}

	private void InitDefaultLabel()
	{
		this.state_title.Text = Language.GetTextByLanguageId(0x5EA);
		this.cur_attribute.Text = Language.GetTextByLanguageId(0x29E);
		this.lbl_curAttact.Text = Language.GetTextByLanguageId(0x5EB);
		this.lbl_curDef.Text = Language.GetTextByLanguageId(0x5EC);
		this.lbl_curHp.Text = Language.GetTextByLanguageId(0x5ED);
		this.lbl_nextAttact.Text = Language.GetTextByLanguageId(0x5EB);
		this.lbl_nextDef.Text = Language.GetTextByLanguageId(0x5EC);
		this.lbl_nextHp.Text = Language.GetTextByLanguageId(0x5ED);
		this.lbl_success_tip.Text = Language.GetTextByLanguageId(0x5EE);
		this.label_strength.Text = Language.GetTextByLanguageId(0x5EF);
		this.lbl_get_tip.Text = Language.GetTextByLanguageId(0x5F0);
		this.lbl_flag_intro_title.Text = Language.GetTextByLanguageId(0x5F1);
		this.lbl_upLevel_tip.Text = Language.GetTextByLanguageId(0x5F2);
		this.lbl_accumulate_tip.Text = Language.GetTextByLanguageId(0x5F3);
		this.lbl_level_tip.Text = Language.GetTextByLanguageId(0x5F4);
		this.label_addUpLevel.Text = Language.GetTextByLanguageId(0x1F6);
		// These two are GameObjects, so the text goes through their UILabel component; if either
		// object lacks one, GetComponent returns null and the assignment throws.
		this.go_next_attribute.Go.GetComponent<UILabel>().text = Language.GetTextByLanguageId(0x2A2);
		this.go_strength_tip.Go.GetComponent<UILabel>().text = Language.GetTextByLanguageId(0x5F5);
	}

	private void GetFlagTips(FlagType selectFlagType, ref TipsConfigVo tipsConfigVo, ref TipsConfigVo tipsLevelConfigVo)
	{
		// Tortoise and Bird get only a general tip, Tiger and Dragon also get a level tip, and any
		// other type leaves both ref arguments as the caller passed them.
		int? tipsConfigId = null;
		int? tipsLevelConfigId = null;
		switch (selectFlagType)
		{
		case FlagType.TortoiseType:
			tipsConfigId = new int?(120);
			break;
		case FlagType.BirdType:
			tipsConfigId = new int?(121);
			break;
		case FlagType.TigerType:
			tipsConfigId = new int?(122);
			tipsLevelConfigId = new int?(124);
			break;
		case FlagType.DragonType:
			tipsConfigId = new int?(123);
			tipsLevelConfigId = new int?(125);
			break;
		}
		if (tipsConfigId != null)
		{
			tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(tipsConfigId.Value);
		}
		if (tipsLevelConfigId != null)
		{
			tipsLevelConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(tipsLevelConfigId.Value);
		}
	}

	private void UpdateLabelText(int selectFlagId, FlagVo flagVo)
	{
		this.lbl_flag_name.Text = flagVo.configVo.name;
		this.lbl_flag_name.SetColor(Const.GetRareColor((ERare)flagVo.configVo.quality));
		TipsConfigVo configVo = null;
		TipsConfigVo levelTipConfigVo = null;
		// selectFlagId is cast straight to FlagType, so it must equal one of the enum values for a
		// tip to be found. The name colour comes from the config's quality read as ERare.
		this.GetFlagTips((FlagType)selectFlagId, ref configVo, ref levelTipConfigVo);
		if (configVo != null)
		{
			this.lbl_get.Text = configVo.text;
		}
		if (levelTipConfigVo != null)
		{
			this.lbl_upLevel.Text = levelTipConfigVo.text;
		}
	}

	private void ActiveGoTypeGameObjectByUIType(FlagVo flagVo)
	{
		// ui_type 1 shows the strengthening layout (groups 0 and 1). A next_level of 0 marks the
		// top level, so the tip is hidden, the button disabled and the max label shown.
		if (flagVo.configVo.ui_type == 1)
		{
			this.go_type0.SetActive(true);
			this.go_type1.SetActive(true);
			this.go_type2.SetActive(false);
			this.go_type3.SetActive(false);
			this.go_type4.SetActive(false);
			bool? flag2 = (flagVo.configVo.next_level == 0) ? new bool?(true) : new bool?(false);
			if (flag2 != null)
			{
				this.go_strength_tip.SetActive(!flag2.Value);
				this.btn_strength.SetEnable(!flag2.Value);
				this.lbl_strength_max.SetActive(flag2.Value);
			}
			// Runs after the next_level check and can disable the button again when the flag is
			// not in the current state.
			this.ControlBtnStrengthShow();
			this.lbl_state.Text = Language.GetTextByLanguageId(0x60, new object[]
			{
				Language.NumChangeToChinese(FlagData.Ins.GetStateByFlagConfigId(flagVo.flagConfigId).ToString()),
				FlagData.Ins.GetLevelByFlagConfigId(flagVo.flagConfigId)
			});
			this.sp_flagSkill_icon.SetSpriteName(flagVo.configVo.Streng_icon);
			int num = FlagData.Ins.GetStateByFlagConfigId(flagVo.flagConfigId);
			// The skill tip and skill text are only written for a nonzero state; at state 0 they
			// keep whatever a previous selection left.
			if (num != 0)
			{
				if (flagVo.configVo.Streng_level >= flagVo.configVo.Str_skill_level)
				{
					TipsConfigVo configVo = ConfigManager.Ins.Get<TipsConfigVo>(0x83);
					if (configVo != null)
					{
						this.lbl_flagSkill_tip.Text = configVo.text;
					}
				}
				else
				{
					TipsConfigVo configVo2 = ConfigManager.Ins.Get<TipsConfigVo>(0x81);
					if (configVo2 != null)
					{
						string value = Language.NumChangeToChinese(num.ToString());
						string value2 = flagVo.configVo.Str_skill_level.ToString();
						// With Streng_level below Str_skill_level, the tip's "%s1" gets the state
						// number via NumChangeToChinese and "%s2" the required skill level.
						this.lbl_flagSkill_tip.Text = configVo2.text.Replace("%s1", value).Replace("%s2", value2);
					}
				}
				this.lbl_flagSkill_content.Text = flagVo.configVo.Str_skill_txt;
			}
			string[] array = flagVo.configVo.Streng_probab.Split(new char[]
			{
				';'
			});
			// Success rates are stored in hundredths of a percent and shown with integer division.
			// For type 1, a single value "5050" shows "50%". For type 2, the list "8000;6000;4000"
			// is indexed by upgradeTime, so upgradeTime 1 shows "60%". An upgradeTime of 3 is out
			// of range and leaves the label unchanged.
			if (flagVo.configVo.Streng_type == 1)
			{
				if (array.Length == 1)
				{
					this.lbl_success_value.Text = GameUtil.IntParse(flagVo.configVo.Streng_probab) / 100 + "%";
				}
			}
			else if (flagVo.configVo.Streng_type == 2)
			{
				if (flagVo.messageVo.upgradeTime < array.Length && flagVo.messageVo.upgradeTime >= 0)
				{
					this.lbl_success_value.Text = GameUtil.IntParse(array[flagVo.messageVo.upgradeTime]) / 100 + "%";
				}
			}
			else
			{
				this.lbl_success_value.Text = string.Empty;
			}
			this.lbl_curAttact_num.Text = "+" + flagVo.configVo.atk;
			this.lbl_curDef_num.Text = "+" + flagVo.configVo.def;
			this.lbl_curHp_num.Text = "+" + flagVo.configVo.hp;
			// The next-level column is filled from the config row named by next_level. If that row
			// is missing, only an error with the id is logged, and go_next_attribute keeps its
			// previous visibility and numbers.
			if (flagVo.configVo.next_level != 0)
			{
				FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(flagVo.configVo.next_level);
				if (flagConfigVo != null)
				{
					this.go_next_attribute.SetActive(true);
					this.lbl_nextAttact_num.Text = "+" + flagConfigVo.atk;
					this.lbl_nextDef_num.Text = "+" + flagConfigVo.def;
					this.lbl_nextHp_num.Text = "+" + flagConfigVo.hp;
				}
				else
				{
					LogUtil.LogError_sys("找不到军旗表ID:" + flagVo.configVo.next_level, false);
				}
			}
			else
			{
				this.go_next_attribute.SetActive(false);
			}
		}
		else if (flagVo.configVo.ui_type == 2)
		{
			this.go_type0.SetActive(false);
			this.go_type1.SetActive(false);
			this.go_type2.SetActive(true);
			this.go_type3.SetActive(true);
			this.go_type4.SetActive(false);
			// ui_type 2 is the get panel: the button is enabled only while the flag is not yet
			// open, and its caption switches between two language texts on isOpen.
			this.btn_get.SetEnable(!flagVo.messageVo.isOpen);
			this.lbl_btnGet.Text = Language.GetTextByLanguageId((!flagVo.messageVo.isOpen) ? 0x64 : 0x63);
			this.lbl_flag_intro.Text = Language.AddLineBreak(flagVo.configVo.Explain);
		}
		else if (flagVo.configVo.ui_type == 3)
		{
			// ui_type 3 is the levelling layout. go_type2 (get) and go_type4 (level-up) are
			// toggled by isOpen, and this branch hides the max label unless next_level is 0.
			this.go_type0.SetActive(true);
			this.go_type1.SetActive(false);
			this.go_type3.SetActive(false);
			bool? flag3 = (flagVo.configVo.next_level == 0) ? new bool?(true) : new bool?(false);
			if (flag3 != null)
			{
				this.btn_addUpLevel.SetEnable(!flag3.Value);
				this.go_noMax.SetActive(!flag3.Value);
				this.lbl_upLevel_max.SetActive(flag3.Value);
			}
			this.lbl_state.Text = FlagData.Ins.GetLevelByFlagConfigId(flagVo.flagConfigId) + Language.GetTextByLanguageId(0x61);
			if (flagVo.messageVo.isOpen)
			{
				this.go_type2.SetActive(false);
				this.go_type4.SetActive(true);
			}
			else
			{
				this.go_type2.SetActive(true);
				this.go_type4.SetActive(false);
				this.btn_get.SetEnable(true);
				this.lbl_btnGet.Text = Language.GetTextByLanguageId(0x64);
			}
			this.sp_flagSkill_icon.SetSpriteName(flagVo.configVo.Streng_icon);
			if (flagVo.configVo.Streng_level >= flagVo.configVo.Str_skill_level)
			{
				TipsConfigVo configVo3 = ConfigManager.Ins.Get<TipsConfigVo>(0x83);
				if (configVo3 != null)
				{
					this.lbl_flagSkill_tip.Text = configVo3.text;
				}
			}
			else
			{
				TipsConfigVo configVo4 = ConfigManager.Ins.Get<TipsConfigVo>(0x82);
				if (configVo4 != null)
				{
					string value3 = flagVo.configVo.Str_skill_level.ToString();
					// This tip uses a single "%s" placeholder for the required skill level. Unlike
					// the type-1 branch, the skill text here is written regardless of state.
					this.lbl_flagSkill_tip.Text = configVo4.text.Replace("%s", value3);
				}
			}
			this.lbl_flagSkill_content.Text = flagVo.configVo.Str_skill_txt;
			this.lbl_curAttact_num.Text = "+" + flagVo.configVo.atk;
			this.lbl_curDef_num.Text = "+" + flagVo.configVo.def;
			this.lbl_curHp_num.Text = "+" + flagVo.configVo.hp;
			if (flagVo.configVo.next_level != 0)
			{
				FlagConfigVo flagConfigVo2 = ConfigManager.Ins.Get<FlagConfigVo>(flagVo.configVo.next_level);
				if (flagConfigVo2 != null)
				{
					this.go_next_attribute.SetActive(true);
					this.lbl_nextAttact_num.Text = "+" + flagConfigVo2.atk;
					this.lbl_nextDef_num.Text = "+" + flagConfigVo2.def;
					this.lbl_nextHp_num.Text = "+" + flagConfigVo2.hp;
				}
				else
				{
					LogUtil.LogError_sys("找不到军旗表ID:" + flagVo.configVo.next_level, false);
				}
			}
			else
			{
				this.go_next_attribute.SetActive(false);
			}
			// Type-3 flags refresh their progress only when their Streng_type equals 4, because
			// UpdateProgressValue ignores other strength types.
			this.UpdateProgressValue(4);
		}
	}

	public void ShowSelectFlagUI(int selectFlagId, int curSelectId, FlagVo flagVo, ref Dictionary<int, ComponentFlagView> dicFlagItems)
	{
		// Does nothing until FlagData has a current selection. Both ids must be keys of
		// dicFlagItems, or the indexer throws before the layout is switched.
		if (FlagData.Ins.curSelectFlagVo != null)
		{
			this.UpdateLabelText(selectFlagId, flagVo);
			dicFlagItems[curSelectId].ControlSelectShow(false);
			dicFlagItems[selectFlagId].ControlSelectShow(true);
			this.ActiveGoTypeGameObjectByUIType(flagVo);
		}
	}

	public void ControlBtnStrengthShow()
	{
		FlagVo curSelectFlagVo = FlagData.Ins.curSelectFlagVo;
		if (curSelectFlagVo != null && curSelectFlagVo.configVo != null)
		{
			// curStateId % 100 is compared with the flag's own state; for example, curStateId 701
			// gives 1. On a mismatch strengthening is blocked, and otherwise it is allowed only
			// below the top level.
			if (FlagData.Ins.curStateId % 100 != FlagData.Ins.GetStateByFlagConfigId(curSelectFlagVo.configVo.id))
			{
				this.btn_strength.SetEnable(false);
			}
			else
			{
				this.btn_strength.SetEnable(curSelectFlagVo.configVo.next_level != 0);
			}
		}
	}

	public void UpdateProgressValue(int strengthType)
	{
		FlagVo curSelectFlagVo = FlagData.Ins.curSelectFlagVo;
		// All conditions must hold, including exactly three Streng_param values; otherwise the
		// labels and bar keep their previous values.
		if (curSelectFlagVo != null && curSelectFlagVo.configVo != null && curSelectFlagVo.messageVo != null && curSelectFlagVo.messageVo.isOpen && curSelectFlagVo.configVo.ui_type == 3 && curSelectFlagVo.configVo.Streng_type == strengthType && curSelectFlagVo.configVo.Streng_paramList.Count == 3)
		{
			// The pending accumulateNum is added to both the daily and the level experience. For
			// example, levelexp 30, accumulateNum 20 and Streng_up 200 give bar value 0.25 and
			// text "50/200". The daily cap is the third Streng_param value.
			int num = curSelectFlagVo.messageVo.dayexp + curSelectFlagVo.accumulateNum;
			int num2 = curSelectFlagVo.messageVo.levelexp + curSelectFlagVo.accumulateNum;
			int num3 = curSelectFlagVo.configVo.Streng_paramList[2];
			this.lbl_day_accumulate.Text = num + "/" + num3;
			float num4 = (float)num2 / (float)curSelectFlagVo.configVo.Streng_up;
			this.pb_progress.SetValue(num4);
			this.lbl_progressValue.Text = string.Concat(new object[]
			{
				num2,
				"/",
				curSelectFlagVo.configVo.Streng_up
			});
		}
	}

	public void RefreshTipShow(FlagVo flagVo, FlagConfigVo curFlagConfigVo, ref CLabel lbl_flag_tip1)
	{
		if (flagVo.configVo.ui_type == 1)
		{
			CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(8205);
			if (curConfigConfigVo != null)
			{
				// The last decimal digit of flagId selects an entry (1-based) from the
				// ';'-separated parameter of config 8205. Digit 0, or a digit beyond the list
				// length, writes no tip.
				int num = flagVo.flagId % 10;
				string[] array = curConfigConfigVo.parameter.Split(new char[]
				{
					';'
				});
				// flagConfigId / 100 gives the flag's state id; for example, 70103 gives 701. An
				// equal curStateId means this is the current state, a larger one means it is
				// already passed, and a smaller one means it lies ahead.
				if (FlagData.Ins.curStateId == flagVo.flagConfigId / 100)
				{
					if (num <= array.Length && num > 0)
					{
						int num2 = GameUtil.IntParse(array[num - 1]);
						this.lbl_state_progress.SetActive(false);
						// The name sits at x 308 when the state-progress label is hidden and at x
						// 376 when it is shown.
						this.lbl_flag_name.tf.localPosition = new Vector3(308f, 226f, 0f);
						// When the parameter entry matches curStateId % 100, a fixed tip is shown;
						// otherwise the tip points at the next state.
						if (FlagData.Ins.curStateId % 100 == num2)
						{
							TipsConfigVo configVo = ConfigManager.Ins.Get<TipsConfigVo>(0x7F);
							if (configVo != null)
							{
								lbl_flag_tip1.Text = configVo.text;
							}
						}
						else
						{
							this.SetNextStepFlagTips(curFlagConfigVo, ref lbl_flag_tip1);
						}
					}
				}
				else if (FlagData.Ins.curStateId > flagVo.flagConfigId / 100)
				{
					this.lbl_state_progress.SetActive(true);
					this.lbl_flag_name.tf.localPosition = new Vector3(376f, 226f, 0f);
					TipsConfigVo configVo2 = ConfigManager.Ins.Get<TipsConfigVo>(0x80);
					if (configVo2 != null)
					{
						// The "%s" is filled with one less than the current state's last two
						// digits, converted by NumChangeToChinese; for example, curStateId 703
						// gives 2.
						int num3 = FlagData.Ins.curStateId % 100 - 1;
						string value = Language.NumChangeToChinese(num3.ToString());
						lbl_flag_tip1.Text = configVo2.text.Replace("%s", value);
					}
				}
				else
				{
					this.SetNextStepFlagTips(curFlagConfigVo, ref lbl_flag_tip1);
					this.lbl_state_progress.SetActive(true);
					this.lbl_flag_name.tf.localPosition = new Vector3(376f, 226f, 0f);
				}
			}
		}
		else if (flagVo.configVo.ui_type == 2)
		{
			this.lbl_state_progress.SetActive(false);
			this.lbl_flag_name.tf.localPosition = new Vector3(308f, 226f, 0f);
			lbl_flag_tip1.Text = flagVo.configVo.desc;
		}
		else if (flagVo.configVo.ui_type == 3)
		{
			this.lbl_state_progress.SetActive(false);
			this.lbl_flag_name.tf.localPosition = new Vector3(308f, 226f, 0f);
			lbl_flag_tip1.Text = flagVo.configVo.desc;
		}
		else
		{
			LogUtil.LogError_sys("没有该军旗ui类型", false);
		}
	}

	private void SetNextStepFlagTips(FlagConfigVo curFlagConfigVo, ref CLabel lbl_flag_tip1)
	{
		TipsConfigVo configVo = ConfigManager.Ins.Get<TipsConfigVo>(0x7E);
		if (configVo != null)
		{
			string value = Language.NumChangeToChinese((FlagData.Ins.curStateId % 100).ToString());
			if (curFlagConfigVo != null)
			{
				// The next state's base config id is (curStateId + 1) * 100; for example, 701
				// gives 70200. curFlagConfigVo is only null-checked. If either config is missing,
				// the label keeps its old text.
				int num = (FlagData.Ins.curStateId + 1) * 100;
				FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(num);
				if (flagConfigVo != null)
				{
					string value2 = flagConfigVo.name;
					lbl_flag_tip1.Text = configVo.text.Replace("%s1", value).Replace("%s2", value2);
				}
			}
		}
	}

	public void RefreshConsumItemNum(ComponentItemView itemView, int itemId, int number)
	{
		ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
		if (itemConfigVo != null)
		{
			int num = 0;
			// For non-normal items the owned count comes from ItemManager, except that for one
			// specific item id the required number itself is shown as owned. Normal items are read
			// from the bag, and the count stays 0 when the item is absent.
			if (itemConfigVo.useType != (int)BagItemResourceType.NormalType)
			{
				int itemNum = (int)ItemManager.Ins.GetItemNum(itemId);
				num = ((itemId != 0xF4242) ? itemNum : number);
			}
			else
			{
				ItemVo item = ItemData.Ins.GetItem(itemId);
				if (item != null && item.messageVo != null)
				{
					num = item.messageVo.itemNum;
				}
			}
			itemView.ShowItem(itemId, num, 0.7f, string.Empty, number);
		}
	}

	public void UpdateStrengthConsumItemsUI(ref Dictionary<int, ComponentItemView> dicConsumeItems)
	{
		// Rebuilds the cost list from the first flag's Streng_consume, formatted
		// "id|count;id|count"; "1001|5;1002|3" gives two entries. An entry that does not split
		// into exactly two parts still adds an empty item view but no dictionary key. A repeated
		// item id makes Dictionary.Add throw.
		dicConsumeItems.Clear();
		this.spl_strength_items.ClearItem();
		FlagVo firstFlagVo = FlagData.Ins.GetFirstFlagVo();
		if (firstFlagVo != null && firstFlagVo.configVo != null)
		{
			string[] array = firstFlagVo.configVo.Streng_consume.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < array.Length; i++)
			{
				ComponentItemView componentItemView = this.spl_strength_items.AddItem<ComponentItemView>();
				string[] array2 = array[i].Split(new char[]
				{
					'|'
				});
				if (array2.Length == 2)
				{
					int num = GameUtil.IntParse(array2[0]);
					int number = GameUtil.IntParse(array2[1]);
					dicConsumeItems.Add(num, componentItemView);
					this.RefreshConsumItemNum(componentItemView, num, number);
				}
			}
			this.spl_strength_items.Reposition(true);
		}
	}

	/// <summary>
	/// The go_type groups are the layout sections that ActiveGoTypeGameObjectByUIType switches on
	/// and off per ui_type.
	/// </summary>
	public CGameObject go_type0;

	public CLabel lbl_flag_name;

	public CLabel lbl_state;

	public CLabel lbl_state_progress;

	private CLabel state_title;

	private CLabel cur_attribute;

	private CLabel lbl_curAttact;

	public CSprite sp_curAttact_icon;

	public CLabel lbl_curAttact_num;

	private CLabel lbl_curDef;

	public CSprite sp_curDef_icon;

	public CLabel lbl_curDef_num;

	private CLabel lbl_curHp;

	public CSprite sp_curHp_icon;

	public CLabel lbl_curHp_num;

	public CGameObject go_next_attribute;

	private CLabel lbl_nextAttact;

	public CSprite sp_nextAttact_icon;

	public CLabel lbl_nextAttact_num;

	private CLabel lbl_nextDef;

	public CSprite sp_nextDef_icon;

	public CLabel lbl_nextDef_num;

	private CLabel lbl_nextHp;

	public CSprite sp_nextHp_icon;

	public CLabel lbl_nextHp_num;

	public CSprite sp_flagSkill_icon;

	public CLabel lbl_flagSkill_tip;

	public CLabel lbl_flagSkill_content;

	public CGameObject go_type1;

	public CGameObject go_strength_tip;

	public CLabel lbl_strength_max;

	public CScrollPanel spl_strength_items;

	private CLabel lbl_success_tip;

	public CLabel lbl_success_value;

	private CLabel label_strength;

	public CButton btn_strength;

	public CGameObject go_type2;

	private CLabel lbl_get_tip;

	public CLabel lbl_get;

	public CButton btn_get;

	public CLabel lbl_btnGet;

	public CGameObject go_type3;

	private CLabel lbl_flag_intro_title;

	public CLabel lbl_flag_intro;

	public CGameObject go_type4;

	public CGameObject go_noMax;

	public CLabel lbl_upLevel_max;

	private CLabel lbl_upLevel_tip;

	public CLabel lbl_upLevel;

	private CLabel lbl_accumulate_tip;

	public CLabel lbl_day_accumulate;

	private CLabel lbl_level_tip;

	private CLabel label_addUpLevel;

	public CButton btn_addUpLevel;

	public CProgressBar pb_progress;

	public CLabel lbl_progressValue;
}
