/// <summary>
/// 放弃军功领取 (309012)
/// </summary>
public class MilitarysGiveUpMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int id;
}
