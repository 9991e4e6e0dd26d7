/*
 * Request with no fields, so its message id is its whole content.
 */
using UnityEngine;

[MessageClassDefindAttribute(10252)]
public class GetRecommendCampSendVo : BaseSendVo {

}
