
/// <summary>
/// Sends every answer of one activity as a single string.
/// </summary>
public class SubmitQuestionReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int activity;  //问卷数据-活动ID 
    [MessageMemberAttribute(2)]
    public string question; //问题 (答案1|答案2|..) Other) 
}
