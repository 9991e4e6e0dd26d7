using UnityEngine;
using ProtoBuf;

[MessageClassDefindAttribute(10252)]
public class GetRecommendCampSendVo : BaseSendVo {

}
