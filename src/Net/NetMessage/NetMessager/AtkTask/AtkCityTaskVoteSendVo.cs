using UnityEngine;

//进军
public class AtkCityTaskVoteSendVo : BaseSendVo {

    //进军城池ID
    [MessageMember(1)]               
    public int cityId;             
}
