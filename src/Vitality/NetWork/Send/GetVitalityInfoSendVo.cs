/*
 * Request with no fields, sent by VitalityData.SendGetVitalityInfo.
 */
using UnityEngine;

public class GetVitalityInfoSendVo : BaseSendVo
{

}
