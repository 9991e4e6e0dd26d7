/*
 * Reply with x, y and scenceid; only scenceid is compared by the receiver, and x and y are passed
 * on unchanged.
 */
using UnityEngine;

[MessageClassDefindAttribute(21239)]
public class PlayerLightningRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int x;
    [MessageMemberAttribute(2)]
    public int y;
    [MessageMemberAttribute(3)]
    public int scenceid;
}
