using UnityEngine;
using System.Collections.Generic;

//获取全部城池简要信息
public class GetCityInfosMessageVo : BaseMessageVo {
	
    //城池信息列表
    [MessageMember(1)]
    public List<CityInfoMessageVo> cityInfos = new List<CityInfoMessageVo>();

}
