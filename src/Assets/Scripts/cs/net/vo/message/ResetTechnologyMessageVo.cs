/*
 * Reset reply payload: technology ids plus updated resources, which the receiver applies before
 * clearing military levels.
 */
using System.Collections.Generic;

public class ResetTechnologyMessageVo : BaseMessageVo {
    [MessageMember(1)]
    public List<int> techIds = new List<int>();

    [MessageMember(2)]
    public ResourceMessageVo resource;

    public ResetTechnologyMessageVo()
    {

    }
}
