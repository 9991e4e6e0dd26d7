// Token: 0x02000B1C RID: 2844
public class DecisiveFightOverMessageVo : BaseMessageVo
{
	// Token: 0x04003B6B RID: 15211
	[MessageMember(1)]
	public int sceneid;

	// Token: 0x04003B6C RID: 15212
	[MessageMember(2)]
	public bool isWin;
}
