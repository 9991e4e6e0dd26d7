
/// <summary>
/// Upgrade request sending only the flag id as member 1.
/// </summary>
public class UpgradeArmyFlagReqSendVo : BaseSendVo
{
	[MessageMember(1)]
	public int flagID;
}
