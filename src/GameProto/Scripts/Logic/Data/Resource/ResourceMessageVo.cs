/*
 * Combined resource payload that ResourceData.UpdateResource splits across the data stores.
 * MessageMember numbers, not field order, tag each part, with role tagged 4. The lists start empty
 * rather than null.
 */
using System.Collections.Generic;

/// <summary>
/// 所有资源
/// </summary>
public class ResourceMessageVo : BaseMessageVo
{
    [MessageMember(4)] public RoleMessageVo role;
    [MessageMember(1)] public List<GemMessageVo> gems = new List<GemMessageVo>();
    [MessageMember(2)] public List<ItemMessageVo> items = new List<ItemMessageVo>();
    [MessageMember(3)] public List<EquipMessageVo> equips = new List<EquipMessageVo>();
    [MessageMember(5)] public List<GeneralMessageVo> generals = new List<GeneralMessageVo>();
    [MessageMember(6)] public List<GrainPrintingMessageVo> grainPrintings = new List<GrainPrintingMessageVo>();
}
