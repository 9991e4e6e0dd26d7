
/// <summary>
/// Upgrade request naming the strategics type to upgrade.
/// </summary>
public class StrategicsUpgradeSendVo:BaseSendVo
{

	// 升级兵法类型1，2，3
	[MessageMemberAttribute(1)]
	public int strategicsType;

	public StrategicsUpgradeSendVo ()
	{

	}
}
