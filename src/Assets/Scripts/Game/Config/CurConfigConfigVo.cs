/// <summary>
/// One row of settings keyed by id; parameter holds the raw value that CurConfigManager parses into
/// numbers, lists and text.
/// </summary>
public class CurConfigConfigVo : BaseConfigVo
{
    public string parameterChinese;
    public string parameterEnglish;
    public string parameterKorean;
    public string parameterTw;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;

    public string desc
    {
        get { return GetStrByType(descChinese, descEnglish, descKorean, descTw); }
    }

    /// <summary>
    /// Goes through GetStrByType, so a numeric row is parsed from whichever language column is
    /// selected.
    /// </summary>
    public string parameter
    {
        get { return GetStrByType(parameterChinese, parameterEnglish, parameterKorean, parameterTw); }
    }

    public override void Init()
    {
    }

}
