// Token: 0x02000B18 RID: 2840
public class CheerReqSendVo : BaseSendVo
{
	// Token: 0x04003B62 RID: 15202
	[MessageMember(1)]
	public int sceneid;
}
