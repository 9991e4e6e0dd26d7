/*
 * Reply carrying the camp list and state that AllianceData.UpdateAlliance reads; MessageMember
 * tags give field numbers.
 */
using System.Collections.Generic;

/// <summary>
/// 查询势力站位信息-返回
/// </summary>
public class GetAllianceCampsMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<int> allianceCamps = new List<int>();	// 势力站位
    [MessageMember(2)]
    public int state;
    public GetAllianceCampsMessageVo() : base()
    {
    }
}
