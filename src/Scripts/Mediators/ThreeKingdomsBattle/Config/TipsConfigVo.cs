using UnityEngine;
using System;

public class TipsConfigVo : BaseConfigVo
{
    /// <summary>
    /// 中文提示
    /// </summary>
    public string textChinese;
    /// <summary>
    /// 英文提示
    /// </summary>
    public string textEnglish;
    /// <summary>
    /// 韩文提示
    /// </summary>
    public string textKorean;
    public string textTw;
    /// <summary>
    /// 提示|分割
    /// </summary>
    public string[] txt;

    public string text
    {
        get
        {
            // Returns whichever of the four localized texts GetStrByType selects.
            return GetStrByType(textChinese, textEnglish, textKorean, textTw);
        }
    }

    public override void Init()
    {
        // Splits once at Init, so "a|b" gives {"a","b"}. Later reads of text are not re-split.
        txt = text.Split('|');
    }
}
