/// <summary>
/// 怪物配置
/// </summary>
public class MonsterConfigVo : CreatureConfigVo
{
    /// <summary>
    /// The field default is active.
    /// </summary>
    public EAggressivity eAggressivity = EAggressivity.active;  //攻击标识，主动进攻、被动进攻
    public string descChinese;                  //简介-中文
    public string descEnglish;                 //简介-英文
    public string descKorean;                  //简介-韩文
    public string descTw;                       //简介-繁体中文
    public int mapId;                           //地图id
    public string icon;                         //sprite
    public int elite;                           //是否精英
    /// <summary>
    /// Defaults to empty, not null.
    /// </summary>
    public string hit_effect = string.Empty;    //击击中的特效
    /// <summary>
    /// Passes the four texts in the order Chinese, English, Korean, traditional Chinese;
    /// GetStrByType selects one.
    /// </summary>
    public string desc
    {
        get
        {
            return GetStrByType(descChinese, descEnglish, descKorean, descTw);
        }
    }
}
