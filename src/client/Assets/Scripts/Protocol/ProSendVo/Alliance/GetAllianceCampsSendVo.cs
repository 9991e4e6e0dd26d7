/// <summary>
/// 查询势力站位信息请求
/// </summary>
public class GetAllianceCampsSendVo : BaseSendVo
{
    /// <summary>
    /// The request has no fields; the message type alone is the query.
    /// </summary>
    public GetAllianceCampsSendVo() : base()
    {
    }
}
