/*
 * Reward-claim reply carrying the items to show and resource data.
 */
using System.Collections.Generic;

public class GetConquerRewardMsgVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<ShowItemMessageVo> itemMessageVos;
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
