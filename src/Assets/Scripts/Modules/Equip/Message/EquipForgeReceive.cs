/*
 * Applies a forge reply in order: resources first, then the equipment record into EquipData, and
 * finally EquipMediator is notified with the same record.
 */
using UnityEngine;

public class EquipForgeReceive : BaseReceive
{
    public EquipForgeReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        EquipForgeMessageVo equipForgeMessageVo = baseMessageVo as EquipForgeMessageVo;

        ResourceData.Ins.UpdateResource(equipForgeMessageVo.resource);
        EquipData.Ins.UpdateEquip(equipForgeMessageVo.equip);
        MediatorManager.Ins.GetBaseMediator<EquipMediator>().EquipCreateSuccess(equipForgeMessageVo.equip);
    }
}
