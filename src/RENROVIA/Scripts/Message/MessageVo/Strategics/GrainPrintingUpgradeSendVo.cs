/// <summary>
/// Upgrade request built by SendUpGradeGrainPrint.
/// </summary>
public class GrainPrintingUpgradeSendVo : BaseSendVo
{
    //① 升级纹印ID
    [MessageMember(1)]
    public int grainPrintingId;
    //② 升级个数
    [MessageMember(2)]
    public int count;
}
