/*
 * Request carrying the chosen camp as a single int.
 */
using UnityEngine;

[MessageClassDefindAttribute(10253)]
public class PlayerCampSendVo : BaseSendVo {

	[MessageMemberAttribute(1)]
	public int camp;
}
