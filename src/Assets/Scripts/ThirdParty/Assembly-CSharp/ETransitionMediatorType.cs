/// <summary>
/// None is 0 and the default; black, curtain_open and curtain_close follow at 1 to 3.
/// </summary>
public enum ETransitionMediatorType {
	None,
	black
	,curtain_open
	,curtain_close
}
