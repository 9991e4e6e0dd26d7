/*
 * Reward cell added to the camp window's grid. GetCom finds its icon sprite and count label, which
 * CampSelectMediator then fills.
 */
using UnityEngine;

public class ComponentCampAwardView : BaseComponentView
{
    public CSprite sp_camp_award_icon;
    public CLabel lbl_camp_award_num;
    public ComponentCampAwardView()
        : base()
    {
    }


    protected override void GetCom()
    {
        sp_camp_award_icon = panel.GetCom("(Sprite)sp_camp_award_icon") as CSprite;
        lbl_camp_award_num = panel.GetCom("(Label)lbl_camp_award_num") as CLabel;
    }


}
