/*
 * Fills the detail pane for the type held in currentSelectStrategicsType, looking its StrategicsVo
 * up in StrategicsData on each UpdateData. It shows icon, name, description and experience, plus
 * the current and next attribute text. It also shows the fast level-up rate and the level-up cost
 * against the held count of item 1030101. The level-up button is enabled only when the entry is
 * unlocked, below max level and affordable. UpgradeResult plays sound and icon effects for an
 * upgrade reply, and for some event ids a floating word sprite. Init sets fixed label texts from
 * language ids.
 */
using UnityEngine;

public class ComponentStrategicsDetailsView : BaseComponentView
{
	//左边详情
	public CSprite sp_strategic_info_icon;
	public CLabel lbl_strategic_info_name;
	public CLabel lbl_strategic_info_desc;
	public CProgressBar pb_strategics_exp;
	public CLabel lbl_strategics_exp;

	//召集令属性显示
	public CLabel lbl_current_attribute;
	public CGameObject go_fast_lvlup_rate;
	public CLabel lbl_fast_lvlup_rate;
	public CLabel lbl_next_attribute;

	public CButton btn_lvlup;
	public CGameObject go_lvlup_cost;
	public CLabel lbl_lvlup_cost;
	public CLabel label_current_effect;
	public CLabel fast_lvlup_rate;
	public CLabel label_nextLevel_effect;
	public CLabel label_lvlUp;
	/// <summary>
	/// Type number chosen by the owning panel; UpdateData and UpgradeResult both key on it, so it
	/// must be set before UpdateData runs.
	/// </summary>
	public int currentSelectStrategicsType;

	protected override void GetCom ()
	{
		sp_strategic_info_icon = panel.GetCom ("(Sprite)sp_strategic_info_icon") as CSprite;
		lbl_strategic_info_name = panel.GetCom ("(Label)lbl_strategic_info_name") as CLabel;
		lbl_strategic_info_desc = panel.GetCom ("(Label)lbl_strategic_info_desc") as CLabel;
		pb_strategics_exp = panel.GetCom ("(ProgressBar)pb_strategics_exp") as CProgressBar;
		lbl_strategics_exp = panel.GetCom ("(Label)lbl_strategics_exp") as CLabel;
		lbl_current_attribute = panel.GetCom ("(Label)lbl_current_attribute") as CLabel;
		go_fast_lvlup_rate = panel.GetCom("(GameObject)go_fast_lvlup_rate");
		lbl_fast_lvlup_rate = panel.GetCom ("(Label)lbl_fast_lvlup_rate") as CLabel;
		lbl_next_attribute = panel.GetCom ("(Label)lbl_next_attribute") as CLabel;
		btn_lvlup = panel.GetCom ("(Button)btn_lvlup") as CButton;
		go_lvlup_cost = panel.GetCom ("(GameObject)go_lvlup_cost");
		lbl_lvlup_cost = panel.GetCom ("(Label)lbl_lvlup_cost") as CLabel;
		label_current_effect = panel.GetCom ("(Label)label_current_effect") as CLabel;
		fast_lvlup_rate = panel.GetCom ("(Label)fast_lvlup_rate") as CLabel;
		label_nextLevel_effect = panel.GetCom ("(Label)label_nextLevel_effect") as CLabel;
		label_lvlUp = panel.GetCom ("(Label)label_lvlUp") as CLabel;
	}


	public override void Init (CPanel panel)
	{
		base.Init (panel);
		InitDefaultLabel ();
	}

	/// <summary>
	/// Shrinks these three labels to font size 18.
	/// </summary>
	public override void InitFontSettingKorea ()
	{
		lbl_next_attribute.FontSize = 18;
		lbl_current_attribute.FontSize = 18;
		lbl_strategics_exp.FontSize = 18;
	}

	private void InitDefaultLabel ()
	{
		label_current_effect.Text = Language.GetTextByLanguageId (714);
		fast_lvlup_rate.Text = Language.GetTextByLanguageId (1526);
		label_nextLevel_effect.Text = Language.GetTextByLanguageId (715);
		label_lvlUp.Text = Language.GetTextByLanguageId (1527);
	}


	public override void UpdateData ()
	{
		// Looked up afresh on each call, so the pane reflects the latest StrategicsData; an
		// unknown type logs an error and leaves every widget as it was.
		StrategicsVo strategicsVo = StrategicsData.Ins.GetStrategics (currentSelectStrategicsType);
		if (strategicsVo != null) {
			sp_strategic_info_icon.SetSpriteName (strategicsVo.configVo.icon);
			lbl_strategic_info_name.Text = strategicsVo.configVo.name;
			lbl_strategic_info_desc.Text = strategicsVo.GetDesc ();
			pb_strategics_exp.SetValue (strategicsVo.GetExpRate ());
			lbl_strategics_exp.Text = strategicsVo.GetExpRateDesc ();
			// false asks for the current level's text; the next level's text is asked for below
			// with id + 1 and true.
			string currentAttributeDesc = StrategicsData.Ins.GetStrategicsAttributeDesc (strategicsVo.id, false);
			// Three layouts apply. Empty text shows language text 154 centred at (0, -90). Text
			// equal to language text 359 is shown recoloured and centred. Anything else is shown
			// as is, left-pivoted at (-90, -90).
			if (string.IsNullOrEmpty (currentAttributeDesc)) {
				lbl_current_attribute.Text = Const.GetColorString (Language.GetTextByLanguageId (154), "bebeb7");
				lbl_current_attribute.uiLabel.pivot = UIWidget.Pivot.Center;
				lbl_current_attribute.Position = new Vector2 (0, -90);
			} else if (currentAttributeDesc == Language.GetTextByLanguageId (359)) {
				lbl_current_attribute.Text = Const.GetColorString (Language.GetTextByLanguageId (359), "bebeb7");
				lbl_current_attribute.uiLabel.pivot = UIWidget.Pivot.Center;
				lbl_current_attribute.Position = new Vector2 (0, -90);
				
			} else {
				lbl_current_attribute.Text = currentAttributeDesc;
				lbl_current_attribute.uiLabel.pivot = UIWidget.Pivot.Left;
				lbl_current_attribute.Position = new Vector2 (-90, -90);
			}
			// Same three-way layout as the current attribute, applied to the next level's text.
			string nextAttributeDesc = StrategicsData.Ins.GetStrategicsAttributeDesc (strategicsVo.id + 1, true);
			if (string.IsNullOrEmpty (nextAttributeDesc)) {
				lbl_next_attribute.Text = Const.GetColorString (Language.GetTextByLanguageId (154), "bebeb7");
				lbl_next_attribute.uiLabel.pivot = UIWidget.Pivot.Center;
				lbl_next_attribute.Position = new Vector2 (0, -90);
			} else if (nextAttributeDesc == Language.GetTextByLanguageId (359)) {
				lbl_next_attribute.Text = Const.GetColorString (Language.GetTextByLanguageId (359), "bebeb7");
				lbl_next_attribute.uiLabel.pivot = UIWidget.Pivot.Center;
				lbl_next_attribute.Position = new Vector2 (0, -90);
			} else {
				lbl_next_attribute.Text = nextAttributeDesc;
				lbl_next_attribute.uiLabel.pivot = UIWidget.Pivot.Left;
				lbl_next_attribute.Position = new Vector2 (-90, -90);
			}
			// sudden_learn is divided by 10000 before the percent sign is added; for example, 2500
			// shows as 0.25%.
			lbl_fast_lvlup_rate.Text = "" + (strategicsVo.configVo.sudden_learn / 10000f) + "%";
			int commandCardCount = 0;
			// A missing item or message leaves the count at 0, so the cost reads 0/per_cost and
			// the button stays disabled unless per_cost is 0.
			ItemVo itemVo = ItemData.Ins.GetItem (1030101);
			if (itemVo != null && itemVo.messageVo != null) {
				commandCardCount = itemVo.messageVo.itemNum;
			}
			// Example: holding 3 with per_cost 5 shows the 3 wrapped in colour dd3030, followed by
			// /5, all inside bebeb7; holding 5 or more wraps the whole text in bebeb7 only.
			if (commandCardCount >= strategicsVo.configVo.per_cost) {
				lbl_lvlup_cost.Text = Const.GetColorString (commandCardCount + "/" + strategicsVo.configVo.per_cost, "bebeb7");
			} else {
				lbl_lvlup_cost.Text = Const.GetColorString (Const.GetColorString (commandCardCount.ToString (), "dd3030") + "/" + strategicsVo.configVo.per_cost, "bebeb7");
			}

			// A maxed or locked entry hides the cost and disables the button, however many items
			// are held.
			if (strategicsVo.IsMaxLevel () || !strategicsVo.GetUnlock ()) {
				go_lvlup_cost.SetActive (false);
				btn_lvlup.SetEnable (false);
			} else {
                go_lvlup_cost.SetActive (true);
                if (commandCardCount >= strategicsVo.configVo.per_cost) {
                    btn_lvlup.SetEnable (true);
                } else {
                    btn_lvlup.SetEnable (false);
                }
			}
		} else {
			LogUtil.LogError_sys ("ShowStrategicsInfo StrategicsVo 未找到：currentSelectStrategicsType = " + currentSelectStrategicsType);
		}
	}

	public void UpgradeResult (int strategicsType, int eventId, bool isLevelUp)
	{
		// Replies for a type other than the one shown play nothing.
		if (strategicsType == currentSelectStrategicsType) {
			// eventId -1 gets one sound and effect. Any other id gets a different sound, a larger
			// effect when isLevelUp is true, and for ids 2, 5 and 10 a word sprite at (117, 148).
			if (eventId == -1) {
				SoundManager.Ins.sePlayer.PlaySE("ui_baoshishengji");
				Singleton<EffectManager>.Ins.PlayUiEffect ("bingfashenji_dunwu", sp_strategic_info_icon.tf, sp_strategic_info_icon.GetWidget (),1.8f,true);
			} else {
				SoundManager.Ins.sePlayer.PlaySE("ui_bingfashengji");
				if (isLevelUp) {
					Singleton<EffectManager>.Ins.PlayUiEffect ("bingfashenji_02", sp_strategic_info_icon.tf, sp_strategic_info_icon.GetWidget (),1.2f,true);
				} else {
					Singleton<EffectManager>.Ins.PlayUiEffect ("bingfashenji_01", sp_strategic_info_icon.tf, sp_strategic_info_icon.GetWidget (),1f,true);
				}
				if (eventId == 2) {
					MediatorManager.Ins.OpenTipSpriteMediator("word_cs_0003_01", new Vector3(117,148,0), 1.0f, 0.0f, 0.5f);
				} else if (eventId == 5) {
					MediatorManager.Ins.OpenTipSpriteMediator("word_cs_0003_02", new Vector3(117,148,0), 1.0f, 0.0f, 0.5f);
				} else if (eventId == 10) {
					MediatorManager.Ins.OpenTipSpriteMediator("word_cs_0003_03", new Vector3(117,148,0), 1.0f, 0.0f, 0.5f);
				}
			}
		}
	}
}
