/// <summary>
/// Renown counters stored by both receivers that call RecruitData.UpdateRecruitRenownInfo.
/// </summary>
public class RecruitRenownInfoMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int gem;//宝石
    [MessageMemberAttribute(2)]
    public int stra;//兵法
    [MessageMemberAttribute(3)]
    public int material;//兵器图谱
    [MessageMemberAttribute(4)]
    public int goldRecruitCount;//武将美人卡位重置次数
}
