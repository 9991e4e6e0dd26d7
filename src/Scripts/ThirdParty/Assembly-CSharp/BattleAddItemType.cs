/// <summary>
/// None is 0; the rest number implicitly from MainManUpLevel at 1 through WarCraft at 8.
/// </summary>
public enum BattleAddItemType
{
    None = 0,
    MainManUpLevel,
    GeneralRecruit,
    GeneralAdd,
    Gem,
    EquipBuild,
    EquipStrength,
    GeneralFaith,
    WarCraft
}
