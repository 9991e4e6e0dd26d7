/*
 * Reply payload: technology ids, applied through UpdateMilitaryTechnology by its receiver.
 */
using System.Collections.Generic;

public class GetTechnologyListMessageVo : BaseMessageVo {
    [MessageMember(1)]
    public List<int> techIds = new List<int>();

    public GetTechnologyListMessageVo()
    {

    }
}
