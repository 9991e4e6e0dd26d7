using UnityEngine;


/// <summary>
/// 获取某个城池信息
/// </summary>
public class GetCityInfoSendVo : BaseSendVo
{

    //城池ID
    [MessageMember(1)]
    public int cityId;
}
