/// <summary>
/// Operate request built by SendSetGrainPrint; print and slot ids default to 0.
/// </summary>
public class GrainPrintingOperateAllSendVo : BaseSendVo
{
    /// ①  纹印盘类型
    [MessageMember(1)]
    public int lunPanType;
    ///②  操作类型
    [MessageMember(2)]
    public int operateType;
    ///③  纹印id
    [MessageMember(3)]
    public int grainPrintsId;
    /// ④  纹印槽id
    [MessageMember(4)]
    public int slotId;
}
