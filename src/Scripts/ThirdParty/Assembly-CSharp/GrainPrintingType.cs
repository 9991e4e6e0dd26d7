/// <summary>
/// Five elements fixed at 1 to 5; zero names no member.
/// </summary>
public enum GrainPrintingType
{
    Gold = 1,
    Wood = 2,
    Water = 3,
    Fire = 4,
    Soil = 5,
}
