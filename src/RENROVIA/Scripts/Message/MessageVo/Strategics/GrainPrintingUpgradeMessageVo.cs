/*
 * Upgrade reply carrying the source grain printing and its upgraded result, the new resource
 * balance and the global properties. UpgradeGrainPrintingReceive applies all four.
 */
using System.Collections.Generic;

public class GrainPrintingUpgradeMessageVo : BaseMessageVo
{
    //升级纹印
    [MessageMember(1)]
    public GrainPrintingMessageVo grainPrinting;
    //升级后纹印
    [MessageMember(2)]
    public GrainPrintingMessageVo nextGrainPrinting;
    //资源
    [MessageMember(3)]
    public ResourceMessageVo resource;
    //全局属性[GlobalProperty]
    [MessageMember(4)]
    public List<GlobalPropertyMessageVo> grainPrintingProps = new List<GlobalPropertyMessageVo>();
}
