/// <summary>
/// Per-general recruit slot state. ComponentRecruitView draws costCoin / needCoin as the progress
/// bar and shows the owner row only when ownerName is non-empty.
/// </summary>
public class RecruitGeneralInfoMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public long id;//开启Id
    [MessageMemberAttribute(2)]
    public int leaderId;//武将模板ID
    [MessageMemberAttribute(3)]
    public string ownerName;//主公姓名
    [MessageMemberAttribute(4)]
    public int ownerCamp;//主公阵营
    [MessageMemberAttribute(5)]
    public int costCoin;//已消耗铜钱
    [MessageMemberAttribute(6)]
    public int needCoin;//需要消耗铜钱
    [MessageMemberAttribute(7)]
    public int[] indexArr;//武将开放格子索引数组
}
