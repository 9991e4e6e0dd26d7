/// <summary>
/// Two states; noAppear at 0 is the default, and appear is 1.
/// </summary>
public enum ECoinAddViewState
{
	noAppear,
	appear,
}
