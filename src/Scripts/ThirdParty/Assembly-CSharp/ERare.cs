/// <summary>
/// Runs from none at 0 through hong at 6, with no gaps.
/// </summary>
public enum ERare {
	none    = 0,
	bai,
	lv,
	lan,
	zi
    ,cheng,
    hong,
}
