/// <summary>
/// 阵营旗色, 即 camp 的取值 (同 ENationCamp: 1魏 蓝旗, 2蜀 绿旗, 3吴 红旗)
/// </summary>
public enum RoleCamp
{
    blue = 1,
    green = 2,
    red = 3,
}
