// Token: 0x02000B1E RID: 2846
public class OpenDecisiveFightMessageVo : BaseMessageVo
{
	// Token: 0x04003B6D RID: 15213
	[MessageMember(1)]
	public int sceneid;
}
