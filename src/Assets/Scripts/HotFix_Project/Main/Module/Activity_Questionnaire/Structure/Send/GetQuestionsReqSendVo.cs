
/// <summary>
/// Request for one activity's questionnaire data, by activity ID.
/// </summary>
public class GetQuestionsReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int activityid;  //问卷数据-活动ID 
}
