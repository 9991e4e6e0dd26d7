/// <summary>
/// 主城建筑事件
/// </summary>
public class BuildEventConfigVo : BaseConfigVo
{
    /// <summary>
    /// 发生事件的建筑id
    /// </summary>
    public int buildid;
    /// <summary>
    /// 事件类型 (排序用)
    /// </summary>
    public int eventtype;
    /// <summary>
    /// 事件持续时间 (秒)
    /// </summary>
    public int eventtime;
    /// <summary>
    /// 处理事件后完成所需时间 (秒), 0 为立即完成
    /// </summary>
    public int eventdonetime;
    /// <summary>
    /// 事件显示类型 1 增益 2 减益 3 其它
    /// </summary>
    public int eventview;
    /// <summary>
    /// 触发概率
    /// </summary>
    public string eventnumber = string.Empty;
    public string eventicon = string.Empty;
    public string buildpic = string.Empty;
    public string begineffect = string.Empty;
    public string doneeffect = string.Empty;

    public string eventnameChinese;
    public string eventnameEnglish;
    public string eventnameKorean;
    public string eventnameTw;
    public string textChinese;
    public string textEnglish;
    public string textKorean;
    public string textTw;
    public string tipsChinese;
    public string tipsEnglish;
    public string tipsKorean;
    public string tipsTw;

    /// <summary>
    /// 事件名
    /// </summary>
    public string eventname
    {
        get { return GetStrByType(eventnameChinese, eventnameEnglish, eventnameKorean, eventnameTw); }
    }

    /// <summary>
    /// 事件描述
    /// </summary>
    public string text
    {
        get { return GetStrByType(textChinese, textEnglish, textKorean, textTw); }
    }

    /// <summary>
    /// 取消事件时的提示
    /// </summary>
    public string tips
    {
        get { return GetStrByType(tipsChinese, tipsEnglish, tipsKorean, tipsTw); }
    }
}
