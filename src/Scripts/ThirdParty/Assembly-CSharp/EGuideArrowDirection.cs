public enum EGuideArrowDirection
{
	finger,
	top,
	bottom,
	left,
	right,
}
