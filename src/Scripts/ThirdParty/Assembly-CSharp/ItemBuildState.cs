/// <summary>
/// NoBuilding at 0 is the default; Building, FinishBuild and Lock follow.
/// </summary>
public enum ItemBuildState
{
    NoBuilding,
    Building,
    FinishBuild,
    Lock,
}
