/*
 * Fetches the full recruit state. The request has no fields, and the response's slot info list and
 * renown data are stored in RecruitData without touching any view.
 */
using System.Collections.Generic;

public class GetGeneralRecruitInfosSendVo : BaseSendVo
{
    public GetGeneralRecruitInfosSendVo()
    {
    }
}

public class GetGeneralRecruitInfosMessageVo : BaseMessageVo
{
	[MessageMemberAttribute(1)]
	public List<RecruitGeneralInfoMessageVo> recruitGeneralInfos = new List<RecruitGeneralInfoMessageVo>();
	[MessageMemberAttribute(2)]
	public RecruitRenownInfoMessageVo recruitRenownInfo;
}

public class GetGeneralRecruitInfosReceive : BaseReceive
{
    public GetGeneralRecruitInfosReceive()
    {
    }

    /// <summary>
    /// Like the exchange recruit receiver, this uses the list form of UpdateRecruitGeneralInfo.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetGeneralRecruitInfosMessageVo getGeneralRecruitInfosMessageVo = baseMessageVo as GetGeneralRecruitInfosMessageVo;

		//更新求贤信息数据
		RecruitData.Ins.UpdateRecruitGeneralInfo(getGeneralRecruitInfosMessageVo.recruitGeneralInfos);
		//求贤声望数据
		RecruitData.Ins.UpdateRecruitRenownInfo(getGeneralRecruitInfosMessageVo.recruitRenownInfo);
	}
}
