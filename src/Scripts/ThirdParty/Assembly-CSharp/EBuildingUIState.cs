/// <summary>
/// none is an alias of empty at 0; upgrading ends the sequence at 5.
/// </summary>
public enum EBuildingUIState
{
	empty,
	tip,
	canBuild,
	building,
	buildComplete,
	upgrading,
	none = empty,	//空地
}
