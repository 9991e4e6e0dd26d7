/*
 * Binds the army type sprite and army count label after the base Init runs; nothing here sets
 * their content.
 */
using UnityEngine;

public class ComponentBattleNumView : BaseComponentView
{
    public CSprite sp_army_num_type;
    public CLabel lbl_army_num_num;
    public ComponentBattleNumView()
	{
	}
	
	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.sp_army_num_type = (this.panel.GetCom("(Sprite)sp_army_num_type") as CSprite);
		this.lbl_army_num_num = (this.panel.GetCom("(Label)lbl_army_num_num") as CLabel);
    }
}
