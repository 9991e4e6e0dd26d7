/// <summary>
/// 推送军功领取的结果: 一个可以领取的军功任务及已达成的数量 (399029)
/// </summary>
public class MilitaryMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int id;
    /// <summary>
    /// 已达成的数量
    /// </summary>
    [MessageMember(2)]
    public int num;
    /// <summary>
    /// 需要达成的数量
    /// </summary>
    [MessageMember(3)]
    public int needNum;
    /// <summary>
    /// 领取可得铜币
    /// </summary>
    [MessageMember(4)]
    public int coin;
}
