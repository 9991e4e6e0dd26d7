// Token: 0x02000B13 RID: 2835
public class OpenCountryWarMessageVo : BaseMessageVo
{
	// Token: 0x04003B5D RID: 15197
	[MessageMember(1)]
	public int remaingTime;
}
