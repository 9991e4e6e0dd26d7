/*
 * Request to collect a guard position's reward by position, and its reply carrying that position
 * and the reward items.
 */
using System.Collections.Generic;

public class BudgetGuardAwardSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int position;

}

public class BudgetGuardAwardMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int position;
    [MessageMemberAttribute(2)]
    public List<ShowItemMessageVo> awards = new List<ShowItemMessageVo>();

}
