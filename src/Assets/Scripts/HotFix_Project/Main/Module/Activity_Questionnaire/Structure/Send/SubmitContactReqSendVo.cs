

/// <summary>
/// Request that sends a message, phone number, QQ number and device details for one activity.
/// </summary>
public class SubmitContactReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int activityid;  //问卷数据-活动ID 
    [MessageMemberAttribute(2)]
    public string suggest;  //留言内容
    [MessageMemberAttribute(3)]
    public string phone;    //电话号码
    [MessageMemberAttribute(4)]
    public string qq;   //QQ号
    [MessageMemberAttribute(5)]
    public string equipment;    //设备信息
}
