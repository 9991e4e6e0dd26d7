/// <summary>
/// none is 0 and so the default value; wei, shu and wu take 1 to 3.
/// </summary>
public enum ENationCamp {
	none = 0,
	wei = 1,
	shu = 2,
	wu = 3,
}
