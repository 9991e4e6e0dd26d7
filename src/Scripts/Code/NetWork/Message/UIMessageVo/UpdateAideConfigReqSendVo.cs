/*
 * Request that sets an assistant switch list of a given type, built by SendUpdateAideConfigReq.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateAideConfigReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int type;
    [MessageMemberAttribute(2)]
    public List<int> switchs = new List<int>();
}
