/// <summary>
/// 成就 (同一 type 的成就按 id 逐级领取)
/// </summary>
public class AchieveConfigVo : BaseConfigVo
{
    /// <summary>
    /// 成就类型 (任务id); 99 = 稳字当先, require 里是要完成的成就id
    /// </summary>
    public int type;
    /// <summary>
    /// 所属页签
    /// </summary>
    public int belong;
    /// <summary>
    /// 成就点数
    /// </summary>
    public int point;
    /// <summary>
    /// 达成条件: 一般是数值; type 99 为 "成就id|成就id|...;..."
    /// </summary>
    public string require = string.Empty;
    /// <summary>
    /// 奖励 "物品id|数量;物品id|数量"
    /// </summary>
    public string reward = string.Empty;

    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string describChinese;
    public string describEnglish;
    public string describKorean;
    public string describTw;

    /// <summary>
    /// 达成条件数值 (require 为数值时)
    /// </summary>
    public long m_require;
    public ItemSimpleInfo[] rewardsList = new ItemSimpleInfo[0];

    public string name
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }

    public string describ
    {
        get { return GetStrByType(describChinese, describEnglish, describKorean, describTw); }
    }

    public override void Init()
    {
        long value;
        m_require = long.TryParse(require.Trim(), out value) ? value : 0;

        string str = reward.Trim();
        if (str.Length == 0)
        {
            rewardsList = new ItemSimpleInfo[0];
            return;
        }
        string[] items = str.Split(';');
        rewardsList = new ItemSimpleInfo[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string[] detail = items[i].Split('|');
            if (detail.Length >= 2)
            {
                rewardsList[i].id = GameUtil.IntParse(detail[0]);
                rewardsList[i].num = GameUtil.IntParse(detail[1]);
            }
        }
    }
}
