/// <summary>
/// center is an alias of finger at 0; the four sides follow at 1 to 4.
/// </summary>
public enum EGuideArrowDirection
{
	finger,
	top,
	bottom,
	left,
	right,
	center = finger,   //手指(居中)
}
