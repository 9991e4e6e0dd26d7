/// <summary>
/// Applies the reply's ids to the military technology data, which notifies listeners, then closes
/// BuildingInfoMediator and opens BuildingTechnologyMediator, so the technology panel opens with
/// the levels just received.
/// </summary>
public class GetTechnologyListReceive : BaseReceive {

    public GetTechnologyListReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetTechnologyListMessageVo messageVo = baseMessageVo as GetTechnologyListMessageVo;
        BuildingTechnologyData.Ins.UpdateMilitaryTechnology(messageVo.techIds);

        MediatorManager.Ins.GetBaseMediator<BuildingInfoMediator>().Close();
        MediatorManager.Ins.GetBaseMediator<BuildingTechnologyMediator>().Open();
    }
}
