
/// <summary>
/// 获取指定类型排行榜信息请求
/// </summary>
public class GetRankReqSendVo:BaseSendVo
{
   /// <summary>
   /// 排行榜类型
   /// </summary>
   [MessageMemberAttribute(1)]
   public int type;
   /// <summary>
   /// 开始的索引
   /// </summary>
   [MessageMemberAttribute(2)]
   public int start;
   /// <summary>
   /// 结束的索引包括
   /// </summary>
   [MessageMemberAttribute(3)]
   public int end;
    /// <summary>
    /// 活动id
    /// </summary>
    [MessageMemberAttribute(4)]
    public int activityId;
}
