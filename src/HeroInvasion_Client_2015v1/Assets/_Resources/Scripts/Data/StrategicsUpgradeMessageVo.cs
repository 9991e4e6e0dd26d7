/*
 * Reply to a strategics upgrade: the updated entry, the resources left, the event id that
 * StrategicsUpgradeReceive passes to the detail view's effects, and property sets passed on to
 * StrategicsData.UpdateGlobalProperty.
 */
using System.Collections.Generic;

public class StrategicsUpgradeMessageVo:BaseMessageVo
{

	[MessageMemberAttribute(1)]
	public StrategicsMessageVo strategics;
	// 升级排序消耗后剩余资源
	[MessageMemberAttribute(2)]
	public ResourceMessageVo resource;
	// 升级兵法的事件ID ，-1升级不成功，如果升级成功或其他放回对应的事件ID
	[MessageMemberAttribute(3)]
	public int eventId;
	// 如果升级成功且是1类属性升级，要重新计算属性
	[MessageMemberAttribute(4)]
	public List<GlobalPropertyMessageVo> strategicsProps = new List<GlobalPropertyMessageVo>();
	
	public StrategicsUpgradeMessageVo ()
	{

	}
}
