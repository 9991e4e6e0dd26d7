/// <summary>
/// 放弃军功领取 (309011)
/// </summary>
public class MilitarysGiveUpSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int id;
}
