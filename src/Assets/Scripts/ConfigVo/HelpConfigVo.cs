/*
 * Holds one help entry with a title and body text in four languages, plus an int size. The title
 * and text properties each pick one language variant through the base class's GetStrByType, and
 * Init does no extra parsing.
 */
using UnityEngine;

public class HelpConfigVo : BaseConfigVo
{
    public string titleChinese;
    public string titleEnglish;
    public string titleKorean;
    public string titleTw;
    public string textChinese;
    public string textEnglish;
    public string textKorean;
    public string textTw;
    public int size;

    public HelpConfigVo() : base()
    {
    }

    public string text
    {
        get { return GetStrByType(textChinese, textEnglish, textKorean, textTw); }
    }

    public string title
    {
        get { return GetStrByType(titleChinese, titleEnglish, titleKorean, titleTw); }
    }

    public override void Init()
    {
    }
}
