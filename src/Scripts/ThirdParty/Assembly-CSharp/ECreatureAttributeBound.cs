/// <summary>
/// Min, Value and Max are fixed at 0, 1 and 2, in that order.
/// </summary>
public enum ECreatureAttributeBound
{
    Min = 0,
    Value = 1,
    Max = 2,
}
