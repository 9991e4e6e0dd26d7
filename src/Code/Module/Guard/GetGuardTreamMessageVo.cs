/*
 * Server message carrying a list of GuardMessageVo entries as member 1.
 */
using System.Collections.Generic;
public class GetGuardTreamMessageVo:BaseMessageVo
{
    [MessageMember(1)]
    public List<GuardMessageVo> team = new List<GuardMessageVo>();
}
