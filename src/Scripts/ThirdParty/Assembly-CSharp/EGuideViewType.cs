/// <summary>
/// wait at 0 is the default; three guide views follow at 1 to 3.
/// </summary>
public enum EGuideViewType
{
	wait,
	operationGuide,
	dialogGuide,
	introduceGuide,
}
