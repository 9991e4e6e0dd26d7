/// <summary>
/// None at 0 is the default; RoleType and NormalType are fixed at 1 and 2.
/// </summary>
public enum BagItemResourceType
{
    None = 0,
    RoleType = 1,
    NormalType = 2,
}
