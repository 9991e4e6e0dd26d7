
/// <summary>
/// Carries one strategics entry's type, its current strategics id and its progress.
/// </summary>
public class StrategicsMessageVo:BaseMessageVo
{
	// 类型1，2，3
	[MessageMemberAttribute(1)]
	public int type;
	// 兵法ID
	[MessageMemberAttribute(2)]
	public int strategicsId;
	// 兵法进度
	[MessageMemberAttribute(3)]
	public int progress;
	
	public StrategicsMessageVo ()
	{

	}

}
