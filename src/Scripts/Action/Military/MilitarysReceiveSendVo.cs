/// <summary>
/// 领取军功 (309013): 领取一个已达成的军功任务
/// </summary>
public class MilitarysReceiveSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int id;
}
