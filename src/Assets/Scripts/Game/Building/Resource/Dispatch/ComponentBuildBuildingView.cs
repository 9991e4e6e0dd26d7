/*
 * Fills an under-construction entry: it shows the name, the remaining time and the progress taken
 * from buildingVo. Nothing is drawn unless both buildingVo and its messageVo are set.
 */
using UnityEngine;

public class ComponentBuildBuildingView : BaseComponentView
{
    public CButton btn_build_building;

    public CLabel lbl_building_name;

    public CProgressBar pb_time;

    public CLabel lbl_time;

    public BuildingVo buildingVo;

    public ComponentBuildBuildingView()
    {

    }

    protected override void GetCom()
    {
        btn_build_building = panel.GetCom("(Button)btn_build_building") as CButton;
        lbl_building_name = panel.GetCom("(Label)lbl_building_name") as CLabel;
        pb_time = panel.GetCom("(ProgressBar)pb_time") as CProgressBar;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
    }

    public override void UpdateData()
    {
        if (buildingVo != null)
        {
            if (buildingVo.messageVo != null)
            {
                lbl_building_name.Text = Const.GetColorString(buildingVo.configVo.name,"bebeb7");
                // Truncates the float seconds and adds one, so 12.4 shows as 13 and 0.4 shows as 1
                // rather than 0.
                lbl_time.Text = GameUtil.GetTimeString((int)buildingVo.messageVo.finishConstructRemainTime+1);

                if (buildingVo.nextSubConfigVo != null)
                {
                    if (buildingVo.nextSubConfigVo.time > 0)
                    {
                       // Float division: with 30 of 120 seconds left, the value is 1 - 0.25 =
                       // 0.75. The check above keeps time from being zero.
                       float value =  1- (buildingVo.messageVo.finishConstructRemainTime / buildingVo.nextSubConfigVo.time);
                        pb_time.SetValue(value);
                    }
               
                }
            }
        }
    }

}
