/// <summary>
/// Create is 0 and is the default, Reinforce is 1 and StarUp is 2.
/// </summary>
public enum EFunctionType {
	
	// 装备涉及
	Create,		// 创建
	Reinforce,	// 强化
	StarUp,		// 升星
	
}
