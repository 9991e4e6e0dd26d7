/*
 * Shows one strategics entry in a list: icon, name, level number and experience bar, with the icon
 * grey while the entry is locked. UpdateData reads only the assigned StrategicsVo and logs an
 * error when none is set.
 */
using UnityEngine;

public class ComponentStrategicsView : BaseStrategicView
{
	public CCheckbox cb_strategics;
	public CSprite sp_icon;
	public CLabel lbl_name;
	public CLabel lbl_lv;
	public CProgressBar pb_exp;

	protected override void GetCom ()
	{
		cb_strategics = panel.GetCom ("(Checkbox)cb_strategics") as CCheckbox;
		sp_icon = panel.GetCom ("(Sprite)sp_icon") as CSprite;
		lbl_name = panel.GetCom ("(Label)lbl_name") as CLabel;
		lbl_lv = panel.GetCom ("(Label)lbl_lv") as CLabel;
		pb_exp = panel.GetCom ("(ProgressBar)pb_exp") as CProgressBar;
	}

	public override void UpdateData ()
	{
		if (strategicsVo != null) {
			sp_icon.SetSpriteName (strategicsVo.configVo.icon);
			lbl_name.Text = strategicsVo.configVo.name;
			lbl_lv.Text = strategicsVo.GetLevel ().ToString ();
			pb_exp.SetValue (strategicsVo.GetExpRate ());
			if (strategicsVo.GetUnlock ()) {
				sp_icon.SetSpriteColor (Color.white);
			} else {
				sp_icon.SetSpriteColor (Color.grey);
			}
		} else {
			LogUtil.LogError_sys ("ComponentStrategicsView UpdateData StrategicsVo = null");
		}
	}
}
