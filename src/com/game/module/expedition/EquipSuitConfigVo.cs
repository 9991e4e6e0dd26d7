/// <summary>
/// Holds one equipment suit config row. Init converts the numeric quality into eRare, and desc
/// picks one of the four localized descriptions.
/// </summary>
public class EquipSuitConfigVo : BaseConfigVo
{
    public int method;
    public int level;
    public int quality;
    public int star_level;
    public int reinforce_level;
    public int number;
    public int atk;
    public int def;
    public int hp;
    public string contestup;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;
    public int nextid;
    public ERare eRare;
    /// <summary>
    /// Resolved on every read through GetStrByType.
    /// </summary>
    public string desc
    {
        get
        {
            return this.GetStrByType(this.descChinese, this.descEnglish, this.descKorean, this.descTw);
        }
    }
    public override void Init()
    {
        // This is a plain cast, so a quality with no matching ERare member still keeps its numeric
        // value.
        this.eRare = (ERare)this.quality;
    }
}
