/// <summary>
/// 军衔 (id = 军衔等级)
/// </summary>
public class MilitaryConfigVo : BaseConfigVo
{
    /// <summary>
    /// 军衔系数: 本级军功上限 = number * PlayersLevelConfigVo.military
    /// </summary>
    public float number;
}
