/*
 * A town marker on the alliance map: AliianceMediator sets its id, state and attack effect, while
 * GetCom only finds the icon sprite.
 */
using UnityEngine;

public class ComponentCityRemarkView : BaseComponentView
{
    //图标
    public CSprite sp_item_icon;
    //城池id
    public int curCityId;
    //记录当点亮city时候的effect
    public GameObject obj_attack_effect;
    //记录当前城池的状态state
    public RealState curCityState;

    protected override void GetCom()
    {
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
    }
}
