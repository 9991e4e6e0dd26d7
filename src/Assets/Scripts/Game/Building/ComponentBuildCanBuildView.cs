/*
 * Fills one build-menu entry. GetCom looks up the button, the name label, the cost sprite and the
 * cost label in the panel, and UpdateData later writes buildingVo into them. UpdateData does
 * nothing while buildingVo is null, so set buildingVo before calling it.
 */
using UnityEngine;

public class ComponentBuildCanBuildView : BaseComponentView
{
    public CButton btn_build_can_build;

    public CLabel lbl_building_name;

    public CSprite sp_cost_icon;

    public CLabel lbl_cost;

    public BuildingVo buildingVo;

    public ComponentBuildCanBuildView()
    {

    }

    protected override void GetCom()
    {
        btn_build_can_build = panel.GetCom("(Button)btn_build_can_build") as CButton;
        lbl_building_name = panel.GetCom("(Label)lbl_building_name") as CLabel;
        sp_cost_icon = panel.GetCom("(Sprite)sp_cost_icon") as CSprite;
        lbl_cost = panel.GetCom("(Label)lbl_cost") as CLabel;
    }

    public override void UpdateData()
    {
        if (buildingVo != null)
        {
            if (buildingVo.state == EBuildingUIState.canBuild)
            {
                // In the canBuild state, the text for language id 548 is put in front of the
                // building name, each part in its own colour.
                lbl_building_name.Text = Const.GetColorString(Language.GetTextByLanguageId(548), "2af00f") + Const.GetColorString(buildingVo.configVo.name, "bebeb7");
            }
            else
            {
                lbl_building_name.Text = Const.GetColorString(buildingVo.configVo.name, "bebeb7");
            }

            if (buildingVo.nextSubConfigVo!=null)
            {
                // Silver comes first: if both costs are positive, only silver is shown. If neither
                // is positive, the sprite and the label keep what they held before.
                if (buildingVo.nextSubConfigVo.need_silver>0)
                {
                    sp_cost_icon.SetSpriteName("icon_ty_0001_01");
                    lbl_cost.Text = buildingVo.nextSubConfigVo.need_silver.ToString();
                }
                else if (buildingVo.nextSubConfigVo.need_marble>0)
                {
                    sp_cost_icon.SetSpriteName("icon_ty_0003_01");
                    lbl_cost.Text = buildingVo.nextSubConfigVo.need_marble.ToString();
                }
            }  
        }
    }

}
