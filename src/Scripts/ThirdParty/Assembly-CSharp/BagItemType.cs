/// <summary>
/// None at 0 is the default; PropType and MaterialType are fixed at 1 and 2.
/// </summary>
public enum BagItemType
{
    None = 0,
    PropType = 1,
    MaterialType = 2,
}
