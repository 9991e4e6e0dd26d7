/// <summary>
/// 领取军功 (309014)
/// </summary>
public class MilitarysReceiveMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int id;
    /// <summary>
    /// May be null; the receiver then shows no coin gain.
    /// </summary>
    [MessageMember(2)]
    public CoinAddMessageVo coinAdd;
}
