/// <summary>
/// 推送军功数据 (308013)
/// </summary>
public class PushMeritDataMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public MeritMessageVo merit;
}
