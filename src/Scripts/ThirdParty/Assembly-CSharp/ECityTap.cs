/// <summary>
/// none at 0 is the default; KING through NORMAL take 1 to 4.
/// </summary>
public enum ECityTap {
	none,
	KING,
	FIRST,
	SECONED,
	NORMAL
}
