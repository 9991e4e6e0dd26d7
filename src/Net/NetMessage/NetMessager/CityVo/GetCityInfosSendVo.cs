/*
 * Request message with no fields of its own, asking for every city's info.
 */
using UnityEngine;


public class GetCityInfosSendVo : BaseSendVo {
   
}
