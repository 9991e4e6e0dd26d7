/// <summary>
/// A config row for one instance type. The name, reward description and instance description are
/// each stored in four language columns, and each property picks one column through GetStrByType.
/// The row also carries the raw icon, list, day_number and openlevel values; Init does nothing.
/// </summary>
public class InstanceTypeConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;

    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string descRewardChinese;
    public string descRewardEnglish;
    public string descRewardKorean;
    public string descRewardTw;

    public string descReward
    {
        get
        {
            return GetStrByType(descRewardChinese, descRewardEnglish, descRewardKorean, descRewardTw);
        }
    }

    public string descInstanceChinese;
    public string descInstanceEnglish;
    public string descInstanceKorean;
    public string descInstanceTw;

    public string descInstance {
        get
        {
            return GetStrByType(descInstanceChinese, descInstanceEnglish, descInstanceKorean, descInstanceTw);
        }
    }

    public string icon;

    public int list;
    public int day_number;

    public int openlevel;

    public override void Init()
    {
    }
}
