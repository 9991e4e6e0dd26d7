public enum EBuildingUIState
{
	empty,
	tip,
	canBuild,
	building,
	buildComplete,
	upgrading,
}
