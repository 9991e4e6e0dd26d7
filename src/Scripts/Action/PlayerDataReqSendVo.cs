/*
 * Request with no fields, so only its message id carries meaning.
 */
using UnityEngine;

[MessageClassDefindAttribute(10203)]
public class PlayerDataReqSendVo : BaseSendVo {
    public PlayerDataReqSendVo() {
    }

}
