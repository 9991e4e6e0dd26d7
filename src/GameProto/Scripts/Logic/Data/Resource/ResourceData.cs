/// <summary>
/// Splits a combined resource message across the data stores. Each non-null part goes to its own
/// update call: the role to RoleData, then gems, items, equips, generals and grain printings to
/// their data classes, in that order. A null message is only logged and null parts are skipped, so
/// one message can update some stores and leave the rest as they were.
/// </summary>
public class ResourceData : BaseData
{
    public static ResourceData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ResourceData>();
        }
    }

    public void UpdateResource(ResourceMessageVo resourceMessageVo)
    {
        if(resourceMessageVo == null)
        {
            LogUtil.Log_sl("ResourceData UpdateResource resourceMessageVo = null");
            return;
        }
        if(resourceMessageVo.role != null)
        {
            RoleData.Ins.UpdateCurRole(resourceMessageVo.role);
        }
        if(resourceMessageVo.gems != null)
        {
            GemData.Ins.UpdateGem(resourceMessageVo.gems);
        }
        if(resourceMessageVo.items != null)
        {
            ItemData.Ins.UpdateItem(resourceMessageVo.items);
        }
        if(resourceMessageVo.equips != null)
        {
            EquipData.Ins.UpdateEquip(resourceMessageVo.equips);
        }
        if(resourceMessageVo.generals != null)
        {
             GeneralData.Ins.UpdateGeneral(resourceMessageVo.generals);
        }
        if(resourceMessageVo.grainPrintings != null)
        {
            GrainPrintingData.Ins.UpdateGrainPrintings(resourceMessageVo.grainPrintings);
        }
    }
}
