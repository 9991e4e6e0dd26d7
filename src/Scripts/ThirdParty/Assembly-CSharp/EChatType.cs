/// <summary>
/// None is 0; System is 1, and the list runs up to Private at 4.
/// </summary>
public enum EChatType
{
    None,
    System,                    //系统频道
    World,                     //世界频道
    Country,                   //国家频道
    Private,                   //私聊频道
}
