public class AttConfigVo : BaseConfigVo
{
    public string att_txt;     //属性文本
    public string Remarks;
    public string att_txtEnglish;
    public string att_txtKorean;
    public string att_txtTw;
    public int numtype;//百分比还是数值

    /// <summary>
    /// Resolves one of the four localized texts through GetStrByType on every read; nothing is
    /// cached.
    /// </summary>
    public string txt
    {
        get
        {
            return GetStrByType(att_txt, att_txtEnglish, att_txtKorean, att_txtTw);
        }
    }
    public override void Init()
    {
    }
}
