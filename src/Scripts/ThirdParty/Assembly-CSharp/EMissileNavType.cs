/// <summary>
/// None is 0; SingleLockParabolaTime is 7.
/// </summary>
public enum EMissileNavType
{
	None,
	SingleLockParabola,	// Missile-单体锁定抛物线飞行
	Direct,				// Missile-直线飞行
	SingleLockLine,		// Missile-单体锁定直线飞行
	AoeLine,			// Missile-矩形AOE飞行
	SingleLockLineSwitch,	// Missile-单体锁定直线群发,目标转移
	Scatter,		// Missile-扇形AOE飞行
	SingleLockParabolaTime,// Missile-单体锁定抛物线飞行,受时间影响
}
