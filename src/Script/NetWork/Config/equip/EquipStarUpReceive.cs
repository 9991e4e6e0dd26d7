/// <summary>
/// Defines the star-up reply and its handler. The handler updates resources, merges the equipment
/// into EquipData, notifies EquipMediator and then refreshes team fighting power.
/// </summary>
public class EquipStarUpMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public EquipMessageVo equip;
    [MessageMember(2)]
    public ResourceMessageVo resource;
}

public class EquipStarUpReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        EquipStarUpMessageVo equipStarUpMessageVo = baseMessageVo as EquipStarUpMessageVo;

        ResourceData.Ins.UpdateResource(equipStarUpMessageVo.resource);
        EquipData.Ins.UpdateEquip(equipStarUpMessageVo.equip);
        MediatorManager.Ins.GetBaseMediator<EquipMediator>().EquipStarUpSuccess(equipStarUpMessageVo.equip);
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
