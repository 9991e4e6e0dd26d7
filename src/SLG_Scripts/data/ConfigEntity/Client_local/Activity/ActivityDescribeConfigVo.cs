/// <summary>
/// Holds one activity description row with Chinese, English, Korean and Tw columns for three texts;
/// act_des, list_des and list_txt each pass their four columns, in that order, to GetStrByType.
/// act_icon, des_chart and Remarks are plain values, and Init does nothing after loading.
/// </summary>
public class ActivityDescribeConfigVo : BaseConfigVo
{

    public string act_desChinese;
    public string act_desEnglish;
    public string act_desKorean;
    public string act_desTw;

    public string list_desChinese;
    public string list_desEnglish;
    public string list_desKorean;
    public string list_desTw;

    public string list_txtChinese;
    public string list_txtEnglish;
    public string list_txtKorean;
    public string list_txtTw;

    public string act_icon;
    public string des_chart;
    public string Remarks;

    public string act_des
    {
        get
        {
            return GetStrByType(act_desChinese, act_desEnglish, act_desKorean, act_desTw);
        }
    }
    public string list_des
    {
        get
        {
            return GetStrByType(list_desChinese, list_desEnglish, list_desKorean, list_desTw);
        }
    }
    public string list_txt
    {
        get
        {
            return GetStrByType(list_txtChinese, list_txtEnglish, list_txtKorean, list_txtTw);
        }
    }

    public override void Init()
    {

    }
}
