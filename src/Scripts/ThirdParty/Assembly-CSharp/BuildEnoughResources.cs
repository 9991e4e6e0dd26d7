/// <summary>
/// LackFoodAndIron is 3, which equals LackFood (1) combined bitwise with LackIron (2); Enough is 0.
/// </summary>
public enum BuildEnoughResources
{
    Enough = 0,
    LackFood = 1,
    LackIron = 2,
    LackFoodAndIron = 3,
}
