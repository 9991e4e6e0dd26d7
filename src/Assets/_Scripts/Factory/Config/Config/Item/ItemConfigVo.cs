/// <summary>
/// 道具配置Vo
/// </summary>
public class ItemConfigVo : BaseConfigVo
{
    /// <summary>
    /// Language variants of the name; the name and desc properties choose among these variants
    /// through GetStrByType.
    /// </summary>
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;
    public int quality;
    public string icon;
    public int type;
    public int subType;
    public int useType;
    public string param1;
    public string param2;
    public string param3;
    public string param4;
    public int max;
    public int priority;
    public int eff_control;

    /// <summary>
    /// Filled by Init from quality and type; until Init runs, both keep their enum defaults.
    /// </summary>
    public ERare eItemRare;
    public ItemTopType eItemTopType;

    public ItemConfigVo()
    {
    }

    public string name { get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); } }
    public string desc { get { return GetStrByType(descChinese, descEnglish, descKorean, descTw); } }

    /// <summary>
    /// Plain casts with no range check: a quality with no matching ERare member still becomes that
    /// number as an ERare.
    /// </summary>
    public override void Init()
    {
        eItemRare = (ERare)quality;
        eItemTopType = (ItemTopType)type;
    }
}
