//武将卡位解除(铜钱)
public class GeneralRelieveColumnSendVo : BaseSendVo
{
    //武将求贤卡位类型
    [MessageMemberAttribute(1)]
    public int index;

	//武将类型
	[MessageMemberAttribute(2)]
	public int type;
	public GeneralRelieveColumnSendVo()
    {
    }
}

/// <summary>
/// Carries the slot info plus type and index, which the receiver hands to RelieveView to identify
/// the released slot.
/// </summary>
public class GeneralRelieveColumnMessageVo : BaseMessageVo
{
    //求贤信息列表
    [MessageMemberAttribute(1)]
    public RecruitGeneralInfoMessageVo recruitGeneralInfo;

	//武将类型
	[MessageMemberAttribute(2)]
	public int type;

	//武将卡位
	[MessageMemberAttribute(3)]
	public int index;
}

/// <summary>
/// 武将卡位解除(铜钱)_接收
/// </summary>
public class GeneralRelieveColumnReceive : BaseReceive
{
    public GeneralRelieveColumnReceive()
    {
    }

    /// <summary>
    /// The response has no resource data, so only the slot info is stored. The panel is told which
    /// slot was released before its full Refresh.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralRelieveColumnMessageVo generalRelieveColumnMessageVo = baseMessageVo as GeneralRelieveColumnMessageVo;

        //更新求贤信息数据
        RecruitData.Ins.UpdateRecruitGeneralInfo(generalRelieveColumnMessageVo.recruitGeneralInfo);

		MediatorManager.Ins.GetBaseMediator<RecruitMediator>().RelieveView(generalRelieveColumnMessageVo.type, generalRelieveColumnMessageVo.index);
		MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
	}
}
