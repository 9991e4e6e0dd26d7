/// <summary>
/// Defines the equipment reinforce reply and its handler. The handler updates resources, merges the
/// equipment into EquipData, passes the success flag to EquipMediator and refreshes team fighting
/// power.
/// </summary>
public class EquipLevelUpMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public bool success;
    [MessageMember(2)]
    public EquipMessageVo equip;
    [MessageMember(3)]
    public ResourceMessageVo resource;
}

public class EquipLevelUpReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        EquipLevelUpMessageVo equipLevelUpMessageVo = baseMessageVo as EquipLevelUpMessageVo;

        ResourceData.Ins.UpdateResource(equipLevelUpMessageVo.resource);
        EquipData.Ins.UpdateEquip(equipLevelUpMessageVo.equip);
        MediatorManager.Ins.GetBaseMediator<EquipMediator>().EquipReinforceSuccess(equipLevelUpMessageVo.equip, equipLevelUpMessageVo.success);
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
