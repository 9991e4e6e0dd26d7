
/// <summary>
/// 获取指定类型排行线面信息请求
/// </summary>
public class GetRankMetaReqSendVo:BaseSendVo
{
   /// <summary>
   /// 排行榜类型
   /// </summary>
   [MessageMemberAttribute(1)]
   public int type;
    /// <summary>
    /// 活动id
    /// </summary>
    [MessageMemberAttribute(2)]
    public int activityId;
}
