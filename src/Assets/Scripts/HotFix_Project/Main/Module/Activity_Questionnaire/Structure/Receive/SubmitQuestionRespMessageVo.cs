
/// <summary>
/// Server reply to an answer submission, identifying the activity.
/// </summary>
public class SubmitQuestionRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int activityid;   //问卷数据-活动ID
}
