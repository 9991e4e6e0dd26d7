using System.Collections.Generic;

/// <summary>
/// 主公等级 (id = 等级)
/// </summary>
public class PlayersLevelConfigVo : BaseConfigVo
{
    /// <summary>
    /// 升到下一级所需经验
    /// </summary>
    public long exp;
    /// <summary>
    /// 该等级给武将的攻击加成
    /// </summary>
    public int atk;
    /// <summary>
    /// 该等级给武将的防御加成
    /// </summary>
    public int def;
    /// <summary>
    /// 军功基数 (乘以军衔系数 MilitaryConfigVo.number)
    /// </summary>
    public int military;
    /// <summary>
    /// 驻防经验系数
    /// </summary>
    public float exp_guarp;
    /// <summary>
    /// 升级奖励物品id, ;分隔
    /// </summary>
    public string reward = string.Empty;
    /// <summary>
    /// 升级奖励数量, ;分隔 (与 reward 一一对应)
    /// </summary>
    public string reward_num = string.Empty;

    public List<int> rewardIdList = new List<int>();
    public List<int> numList = new List<int>();

    public override void Init()
    {
        rewardIdList = SplitInt(reward);
        numList = SplitInt(reward_num);
    }

    private static List<int> SplitInt(string str)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        foreach (string s in str.Split(';'))
        {
            if (s.Trim().Length > 0)
            {
                list.Add(GameUtil.IntParse(s.Trim()));
            }
        }
        return list;
    }
}
