/*
 * Shows one strategics entry as a command button. Its sprite is white with a visible effect when
 * the StrategicsVo is unlocked, and grey with the effect hidden otherwise. Init attaches the
 * effect under go_unlock_effect, and UpdateData only toggles its visibility. UpdateData logs an
 * error when no StrategicsVo has been assigned.
 */
using UnityEngine;

public class ComponentStrategicsCommandView : BaseStrategicView
{
	public CButton btn_command;
	public CSprite sp_command;
	public CGameObject go_unlock_effect;

	protected override void GetCom ()
	{
		btn_command = panel.GetCom ("(Button)btn_command") as CButton;
		sp_command = panel.GetCom ("(Sprite)sp_command") as CSprite;
		go_unlock_effect = panel.GetCom ("(GameObject)go_unlock_effect");
	}

	public override void Init (CPanel panel)
	{
		base.Init (panel);
		Singleton<EffectManager>.Ins.AddUiEffect ("tong_01", go_unlock_effect.tf, sp_command.GetWidget ());
	}

	public override void UpdateData ()
	{
		if (strategicsVo != null) {
			if (strategicsVo.GetUnlock ()) {
				sp_command.SetSpriteColor (Color.white);
				go_unlock_effect.SetActive (true);
			} else {
				sp_command.SetSpriteColor (Color.grey);
				go_unlock_effect.SetActive (false);
			}
		} else {
			LogUtil.LogError_sys ("ComponentStrategicsCommandView UpdateData StrategicsVo = null");
		}
	}
}
