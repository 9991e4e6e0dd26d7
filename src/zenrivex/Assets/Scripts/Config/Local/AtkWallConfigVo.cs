/*
 * A reward-table row: Init splits the semicolon-separated award_id and award_num strings into two
 * integer lists that the reward views index together. The comment property picks one of the four
 * language variants through GetStrByType.
 */
using System.Collections.Generic;

public class AtkWallConfigVo : BaseConfigVo
{
    public int ID;
    public int type;
    public int para;
    public string award_id;
    public string award_num;
    public string commentc;
    public string commente;
    public string commentk;
    public string commentTw;
    public List<int> rewardIdList;
    public List<int> rewardNumList;

    public string comment
    {
        get
        {
            return GetStrByType(commentc, commente, commentk, commentTw);
        }
    }

    public override void Init()
    {
        rewardIdList = new List<int>();
        var strlist = award_id.Split(';');
        for (int i = 0; i < strlist.Length; i++)
        {
            rewardIdList.Add(GameUtil.IntParse(strlist[i]));
        }

        rewardNumList = new List<int>();
        var strlist2 = award_num.Split(';');
        for (int i = 0; i < strlist2.Length; i++)
        {
            // Rows of type 7 keep only the part before '|', so award_num "100|2;50|3" gives [100,
            // 50]. Other types parse each piece whole.
            if (type == 7)
            {
                rewardNumList.Add(GameUtil.IntParse(strlist2[i].Split('|')[0]));
            }
            else
            {
                rewardNumList.Add(GameUtil.IntParse(strlist2[i]));
            }
        }
    }
}
