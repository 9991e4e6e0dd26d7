/*
 * Reply to a switch update. UpdateAideConfigRespReceive applies type 1 to affairs and type 3 to
 * buildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateAideConfigRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int type;
    [MessageMemberAttribute(2)]
    public List<int> switchs = new List<int>();
}
