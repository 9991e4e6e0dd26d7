/*
 * Server push listing privilege ids to mark open, applied by PrivilegeUpdateNotifyReceive.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrivilegeUpdateNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<int> privilege = new List<int>();
}
