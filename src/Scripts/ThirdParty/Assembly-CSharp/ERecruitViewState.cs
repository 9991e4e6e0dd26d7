/// <summary>
/// start is 0; appear, acquire and complete follow at 1 to 3.
/// </summary>
public enum ERecruitViewState
{
	start,
	appear,
	acquire,
	complete,
}
