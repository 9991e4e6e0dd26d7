//可招募武将列表
public class GeneralSeniorRecruitSendVo : BaseSendVo
{
	//武将类型
	[MessageMemberAttribute(1)]
	public int generalType;

	//卡位索引
	[MessageMemberAttribute(2)]
	public int index;
	public GeneralSeniorRecruitSendVo()
	{
	}
}

/// <summary>
/// Response to the senior recruit request that RecruitAdvancedMediator sends with a general type
/// and slot index.
/// </summary>
public class GeneralSeniorRecruitMessageVo : BaseMessageVo
{
	[MessageMemberAttribute(1)]
	public RecruitGeneralInfoMessageVo recruitGeneralInfo;

	//金银霸气铜钱
	[MessageMemberAttribute(2)]
	public ResourceMessageVo resource;
}

public class GeneralSeniorRecruitReceive : BaseReceive
{
	public GeneralSeniorRecruitReceive()
	{
	}

	/// <summary>
	/// Stores resources and slot info, then only refreshes the recruit panel. No general update or
	/// popup happens here.
	/// </summary>
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		GeneralSeniorRecruitMessageVo generalSeniorRecruitMessageVo = baseMessageVo as GeneralSeniorRecruitMessageVo;

		//玩家金银霸气数据
		ResourceData.Ins.UpdateResource(generalSeniorRecruitMessageVo.resource);
		//更新求贤信息数据
		RecruitData.Ins.UpdateRecruitGeneralInfo(generalSeniorRecruitMessageVo.recruitGeneralInfo);

		MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
	}
}
