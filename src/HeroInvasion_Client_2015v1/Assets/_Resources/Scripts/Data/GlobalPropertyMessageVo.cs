/*
 * Defines the message holding one type's set of global property bonuses and the push message
 * carrying a list of them. It also defines the receiver that hands that list to
 * StrategicsData.UpdateGlobalProperty. Each field carries a MessageMemberAttribute number that
 * identifies it within its message.
 */
using System.Collections.Generic;

public class GlobalPropertyMessageVo:BaseMessageVo
{

	// 见2.jx_global_property里的聚义堂好友类型表
	[MessageMemberAttribute(1)]
	public int type;
	// 国士酬劳增加百分比
	[MessageMemberAttribute(2)]
	public int wine_bonuses;
	// 怒气回复增加百分比
	[MessageMemberAttribute(3)]
	public int angerRemission_bonuses;
	// 带兵数增加百分比
	[MessageMemberAttribute(4)]
	public int troops_capacity;
	// 攻击增加非百分比，数值
	[MessageMemberAttribute(5)]
	public int atkAdd;
	// 生命增加非百分比，数值
	[MessageMemberAttribute(6)]
	public int hpAdd;
	// 防御增加非百分比，数值
	[MessageMemberAttribute(7)]
	public int defAdd;
	// 统率增加非百分比，数值
	[MessageMemberAttribute(8)]
	public int commanderAdd;
	// 武力增加非百分比，数值
	[MessageMemberAttribute(9)]
	public int courageAdd;
	// 忠诚上限增加非百分比，数值
	[MessageMemberAttribute(10)]
	public int loyalLimitAdd;
	
	public GlobalPropertyMessageVo ()
	{
		
	}


}

public class PushGlobalPropertyMessageVo:BaseMessageVo
{

	[MessageMemberAttribute(1)]
	public List<GlobalPropertyMessageVo> props = new List<GlobalPropertyMessageVo>();

	
	public PushGlobalPropertyMessageVo ()
	{

	}
}

public class PushGlobalPropertyReceive : BaseReceive
{
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		// The as cast gives null for any other message type, and reading props then throws.
		PushGlobalPropertyMessageVo pushGlobalPropertyMessageVo = baseMessageVo as PushGlobalPropertyMessageVo;
		StrategicsData.Ins.UpdateGlobalProperty(pushGlobalPropertyMessageVo.props);
	}
}
