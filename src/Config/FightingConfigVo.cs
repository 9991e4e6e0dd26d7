/*
 * Holds one power-up row for the player-info screen: localized names and descriptions in four
 * languages, an icon, a type that PlayerInfoData groups by, and a denominator used as the progress
 * target.
 */
using UnityEngine;

public class FightingConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;
    public string desc2Chinese;
    public string desc2English;
    public string desc2Korean;
    public string desc2Tw;
    public string icon;
    public int type;
    public int level;
    public int denominator;
    public int parameter1;
    public int parameter2;
    public int follow;

    /// <summary>
    /// GetStrByType selects one of the four language columns, and describe and describe2 follow the
    /// same pattern.
    /// </summary>
    public string name
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }

    public string describe
    {
        get { return GetStrByType(descChinese, descEnglish, descKorean, descTw); }
    }

    public string describe2
    {
        get { return GetStrByType(desc2Chinese, desc2English, desc2Korean, desc2Tw); }
    }

    public override void Init()
    {
    }
}
