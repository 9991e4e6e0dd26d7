/// <summary>
/// Holds one achievement-point reward row: a title picked from four language fields by
/// GetStrByType, the point total required, and a reward string that Init splits into rewardsList,
/// e.g. "101|5;102|1" gives ids 101 and 102 with counts 5 and 1.
/// </summary>
public class AchievePointConfigVo : BaseConfigVo
{
    public string icon;

    public string titlec;
    public string titlee;
    public string titlek;
    public string titleTw;
    public string title
    {
        get
        {
            return GetStrByType(titlec, titlee, titlek, titleTw);
        }
    }
    public int require;


    public string reward;

    public ItemSimpleInfo[] rewardsList;

    public override void Init()
    {
        var temp = this.reward.Trim().Split(';');
        rewardsList = new ItemSimpleInfo[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            var detail = temp[i].Split('|');
            if (detail.Length >= 2)
            {
                rewardsList[i].id = int.Parse(detail[0]);
                rewardsList[i].num = int.Parse(detail[1]);
            }
        }
    }
}
