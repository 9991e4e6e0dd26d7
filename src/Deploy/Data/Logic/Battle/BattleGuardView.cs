/*
 * Looks up the city guard sprite from its panel in the GetCom override.
 */
using UnityEngine;

public class ComponentBattleGuardView : BaseComponentView
{
    public CSprite sp_city_guard;
    public ComponentBattleGuardView()
	{
	}
	
	protected override void GetCom()
	{
		this.sp_city_guard = (this.panel.GetCom("(Sprite)sp_city_guard") as CSprite);
	}
}
