/// <summary>
/// 推送军功内容: 领取军功任务所得的铜币 (399031)
/// </summary>
public class CoinAddMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int coin;
}
