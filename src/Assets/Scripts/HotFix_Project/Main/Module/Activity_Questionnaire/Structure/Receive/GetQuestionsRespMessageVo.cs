
/// <summary>
/// Server reply that carries an activity ID and the player's answer string.
/// </summary>
public class GetQuestionsRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int activityid;   //活动ID
    [MessageMemberAttribute(2)]
    public string answer;//玩家针对问题的回答（答案ID1|答案ID2|..）（-1表示玩家暂未答案任意问题）
}
