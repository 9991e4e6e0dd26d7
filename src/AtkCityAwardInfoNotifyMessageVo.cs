/// <summary>
/// Notification message carrying one attack-city award record in member slot 1.
/// </summary>
public class AtkCityAwardInfoNotifyMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public AtkCityAwardInfoMessageVo info;
}
