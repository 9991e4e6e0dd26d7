/// <summary>
/// Flag kinds use IDs 701 to 705; None is 0, outside that range.
/// </summary>
public enum FlagType {
    None = 0,               //无
    StateType = 701,        //朱雀型将旗
    TortoiseType = 702,     //玄武型将旗
    BirdType = 703,         //白虎型将旗
    TigerType = 704,        //青龙型将旗
    DragonType = 705,       //麒麟型将旗
}
