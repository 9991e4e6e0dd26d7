/// <summary>
/// Updates resources first, then raises military levels from the reply's ids;
/// UpdateMilitaryTechnology notifies listeners and refreshes the role's experience rate.
/// </summary>
public class UpgradeTechnologyReceive : BaseReceive {

    public UpgradeTechnologyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UpgradeTechnologyMessageVo messageVo = baseMessageVo as UpgradeTechnologyMessageVo;
        ResourceData.Ins.UpdateResource(messageVo.resource);
        BuildingTechnologyData.Ins.UpdateMilitaryTechnology(messageVo.techIds);
    }
}
