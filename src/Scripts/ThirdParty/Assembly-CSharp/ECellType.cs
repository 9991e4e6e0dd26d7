/// <summary>
/// unavailable is 0, so default cells read as unavailable; fireOil is last at 8.
/// </summary>
public enum ECellType
{
	unavailable,
	ground,
	water,
	forest,
	wall,
	wallAttack,
	wall2,
	wallAttack2,
	fireOil,
}
