/*
 * Holds one stage of a handbook reward chain and parses its requirement and reward strings in
 * Init. nextid links to the following stage, and the desc property passes the four language
 * variants to GetStrByType.
 */
using System;
using System.Collections.Generic;
 
public class HandbookConfigVo : BaseConfigVo
{
    public string require;
    public string reward;
    public int decrease;
    public int loyalty;
    public int reputation;
    public int nextid;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;

    public string desc
    {
        get { return GetStrByType(descChinese, descEnglish, descKorean, descTw); }
    }

    public ERare requireGeneralRare;
    public int requireGeneralNum;
    public Dictionary<int, int> dicItemId_Num = new Dictionary<int, int>();

    public override void Init()
    {
        // require must read "rarity|count", e.g. "3|10" gives rarity (ERare)3 and a count of 10; a
        // string without '|' throws IndexOutOfRangeException.
        string[] require01 = require.Split('|');
        requireGeneralRare = (ERare)GameUtil.IntParse(require01[0]);
        requireGeneralNum = GameUtil.IntParse(require01[1]);

        // reward is "itemId|num" pairs joined by ';', e.g. "501|2;502|1;" gives {501: 2, 502: 1}.
        // Empty pieces such as the trailing one are skipped, and a repeated item id makes
        // Dictionary.Add throw.
        string[] reward01 = reward.Split(';');
        foreach (string str in reward01)
        {
            if (str != string.Empty)
            {
                string[] arg = str.Split('|');
                int itemId = GameUtil.IntParse(arg[0]);
                int num = GameUtil.IntParse(arg[1]);
                dicItemId_Num.Add(itemId, num);
            }
        }
    }
}
