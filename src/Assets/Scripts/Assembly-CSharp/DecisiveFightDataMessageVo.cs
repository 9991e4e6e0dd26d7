using System;

// Token: 0x02000B1A RID: 2842
public class DecisiveFightDataMessageVo : BaseMessageVo
{
	// Token: 0x04003B63 RID: 15203
	[MessageMember(1)]
	public int sceneid;

	// Token: 0x04003B64 RID: 15204
	[MessageMember(2)]
	public DateTime endTime;

	// Token: 0x04003B65 RID: 15205
	[MessageMember(3)]
	public bool decisive;

	// Token: 0x04003B66 RID: 15206
	[MessageMember(4)]
	public float atkcheer_atkadd;

	// Token: 0x04003B67 RID: 15207
	[MessageMember(5)]
	public float defcheer_atkadd;

	// Token: 0x04003B68 RID: 15208
	[MessageMember(6)]
	public float atkcheer_dgereduction;

	// Token: 0x04003B69 RID: 15209
	[MessageMember(7)]
	public float defcheer_degreduction;

	// Token: 0x04003B6A RID: 15210
	[MessageMember(8)]
	public int cheer_leftcdtime;
}
