/// <summary>
/// Starts at 1 with qibing and ends with chengqiang at 6; zero names no member.
/// </summary>
public enum EArmyType
{
    qibing = 1,
    bubing,
    gongbing,
    che,
    teshu,
    chengqiang,
}
