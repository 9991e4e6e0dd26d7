/// <summary>
/// kill is fixed at 0; the rest count on through thorns at 6.
/// </summary>
public enum EHitText {
	kill = 0,
	crit,
	double_attack,
	miss,
	parry,
	immue,
	thorns,
}
