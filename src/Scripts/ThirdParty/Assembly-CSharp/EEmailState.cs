/// <summary>
/// Values start at 1; no member is 0, so default(EEmailState) matches no name.
/// </summary>
public enum EEmailState
{
    read	= 1,	// 已读取
    notRead	= 2,	// 未读取
    itemGet	= 3,	// 已提取
}
