/// <summary>
/// None is 0; Hearsay, CountryEvent and SystemInfo are 1 to 3.
/// </summary>
public enum EChatSystemType
{
    None,
    Hearsay,               //传闻
    CountryEvent,          //VS事件
    SystemInfo,            //系统信息

}
