/*
 * Reply to choosing a camp, with a reward item list that starts empty and a resource record, both
 * applied by PlayerCampReceive.
 */
using System.Collections.Generic;

[MessageClassDefindAttribute(20253)]
public class PlayerCampMessageVo : BaseMessageVo
{
    /// <summary>
    /// 奖励列表
    /// </summary>
    [MessageMemberAttribute(1)]
    public List<ItemMessageVo> rewards = new List<ItemMessageVo>();

    [MessageMemberAttribute(2)]
	public ResourceMessageVo res;
}
