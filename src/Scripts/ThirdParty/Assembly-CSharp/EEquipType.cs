/// <summary>
/// Starts at 1 with wuqi and ends with shipin at 4; zero is unnamed.
/// </summary>
public enum EEquipType {
	wuqi    = 1,
	kuijia,
	zuoqi,
	shipin,
}
