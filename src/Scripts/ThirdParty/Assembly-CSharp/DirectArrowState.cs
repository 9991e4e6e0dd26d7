/// <summary>
/// None at 0 is the default; the four arrow targets are fixed at 1 to 4.
/// </summary>
public enum DirectArrowState
{
    None = 0,
    CityDirect = 1,
    BussinessDirect = 2,
    AffairDirect = 3,
    AtkCityReward = 4,
}
