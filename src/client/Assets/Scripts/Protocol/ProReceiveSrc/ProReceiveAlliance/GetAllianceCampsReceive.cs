/// <summary>
/// 查询势力站位信息
/// </summary>
public class GetAllianceCampsReceive : BaseReceive
{
    public GetAllianceCampsReceive() : base()
    {
    }

    /// <summary>
    /// 处理查询势力站位信息返回
    /// </summary>
    /// <param name="baseMessageVo"></param>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        // If the message is another type, the as cast yields null and UpdateAlliance returns null
        // without touching state or calling UpdateAllianceDelegate.
        GetAllianceCampsMessageVo getAllianceCampsMessageVo = baseMessageVo as GetAllianceCampsMessageVo;
        //整个拿到AllianceData去处理
        AllianceData.Ins.UpdateAlliance(getAllianceCampsMessageVo);
    }
}
