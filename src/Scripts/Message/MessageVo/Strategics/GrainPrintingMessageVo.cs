/// <summary>
/// Id and count of one grain printing; GrainPrintingData keys its store by this id.
/// </summary>
public class GrainPrintingMessageVo : BaseMessageVo
{
    //纹印ID
    [MessageMember(1)]
    public int grainPrintingId;
    //纹印个数
    [MessageMember(2)]
    public int grainPrintingCount;
}
