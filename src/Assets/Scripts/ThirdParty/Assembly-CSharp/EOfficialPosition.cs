/// <summary>
/// Declared from monarch at 1 down to civilians at 6; none is 0.
/// </summary>
public enum EOfficialPosition
{
	none				= 0,
	monarch             = 1,	//君主
	firstClassMinister  = 2,	//一品大臣
	secondClassMinister = 3,	// 二品大臣
	duke                = 4,	// 刺史
	deputyDuke          = 5,	// 副刺史
	civilians			= 6,	// 平民
}
