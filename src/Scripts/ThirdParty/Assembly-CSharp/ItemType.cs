/// <summary>
/// Values start at 1 with Item; Gem is 4.
/// </summary>
public enum ItemType
{
    Item    = 1,                //道具
    General = 2,                //武将
    Equip   = 3,                //装备
    Gem     = 4                 //宝石
}
