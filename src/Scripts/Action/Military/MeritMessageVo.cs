/// <summary>
/// 推送军功内容: 玩家的军功 (399013)
/// </summary>
public class MeritMessageVo : BaseMessageVo
{
    /// <summary>
    /// 军功等级 (MilitaryConfigVo id)
    /// </summary>
    [MessageMember(1)]
    public int meritLevel;
    /// <summary>
    /// 本级已获得的军功
    /// </summary>
    [MessageMember(2)]
    public int levelMerirt;
    /// <summary>
    /// 是否可以领取军功 (KS)
    /// </summary>
    [MessageMember(3)]
    public bool canClaimCredit;
}
