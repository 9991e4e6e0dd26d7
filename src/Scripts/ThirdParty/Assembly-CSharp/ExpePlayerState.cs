/// <summary>
/// NormalState at 0 is the default; GrayState and CountDownState follow.
/// </summary>
public enum ExpePlayerState
{
	NormalState,
	GrayState,
	CountDownState,
}
