using UnityEngine;
using System.Collections.Generic;

//推送城池信息

public class CityDataPushMsgMessageVo : BaseMessageVo
{
    //广播城池数据
    [MessageMember(1)]
    public List<TownMessageVo> citys = new List<TownMessageVo>();
}
