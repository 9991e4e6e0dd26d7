// Token: 0x02000B17 RID: 2839
public class CheerRespMessageVo : BaseMessageVo
{
	// Token: 0x04003B5F RID: 15199
	[MessageMember(1)]
	public int sceneid;

	// Token: 0x04003B60 RID: 15200
	[MessageMember(2)]
	public int cdlefttime;

	// Token: 0x04003B61 RID: 15201
	[MessageMember(3)]
	public int addtiontype;

	/// <summary>
	/// Member numbers fix each field's place in the message, so keep them stable.
	/// </summary>
	[MessageMember(4)]
	public float addtion;
}
