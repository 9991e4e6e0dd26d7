/// <summary>
/// 推送活动数据 0905
/// dboInfo 万民同碹活动 type =1    insInfo 跨服活动 type = 2
/// </summary>
public class PushActivityConfigMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public DBOActivityInfoMessageVo dboInfo;
	[MessageMember(2)]
	public InsActivityInfoMessageVo insInfo;
}


public class PushActivityConfigReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		PushActivityConfigMessageVo vo = (PushActivityConfigMessageVo)baseMessageVo;
		// Either part may be null. Each part that is present updates its own store: dboInfo goes
		// to DBOActivityData and insInfo goes to InsideActivityData. Both are applied when both
		// are present.
		if (vo.dboInfo != null)
		{
			DBOActivityData.Ins.UpdateActivityConfig(vo.dboInfo);
		}

		if (vo.insInfo != null)
		{
			InsideActivityData.Ins.UpdateActivityConfig(vo.insInfo);
		}
	}
}
