// 套装类型
public enum EEquipSuitType
{
	/// <summary>
	/// Values start at 1; no member is 0.
	/// </summary>
	quality		= 1,	// 品质套装
	reinforce	= 2,	// 强化套装
}
