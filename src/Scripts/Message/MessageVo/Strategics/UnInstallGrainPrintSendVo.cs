/// <summary>
/// Request to uninstall from one slot of a wheel disc type, built by SendUnInstallGrainPrint.
/// </summary>
public class UnInstallGrainPrintSendVo : BaseSendVo
{
    //纹印盘类型
    [MessageMember(1)]
    public int wheelDiscType;
    //操作类型
    [MessageMember(2)]
    public int optionType;
    //纹印槽位ID
    [MessageMember(3)]
    public int slotId;
}
