/// <summary>
/// chongfeng is fixed at 0; later members count on through immune at 6.
/// </summary>
public enum ESkillText {
	chongfeng = 0,
	fangwei,
	fuji,
	huoshi,
	jixing,
	qishe,
	immune,
}
