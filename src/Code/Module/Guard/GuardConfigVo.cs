/// <summary>
/// Config row for guard rewards: military and exp values plus three reward tiers, each given as
/// semicolon-separated item ids and amounts. Init splits prop_idN and prop_numN in parallel into
/// dicItemId_Num_N; for example, "101;102" with "5;1" gives {101: 5, 102: 1}. A pair is skipped
/// when either side is empty, such as after a trailing semicolon. A tier is left empty when its two
/// lists differ in length, and a repeated item id within one tier makes Dictionary.Add throw. The
/// probabilityN strings are not read here. GuardAwardMediator picks one tier by elapsed guard time.
/// </summary>
public class GuardConfigVo :BaseConfigVo
{
    public int military;
    public int exp;

    public string prop_id1;
    public string prop_num1;
    public string probability1;

    public string prop_id2;
    public string prop_num2;
    public string probability2;

    public string prop_id3;
    public string prop_num3;
    public string probability3;

    public System.Collections.Generic.Dictionary<int, int> dicItemId_Num_1 = new System.Collections.Generic.Dictionary<int, int>();
    public System.Collections.Generic.Dictionary<int, int> dicItemId_Num_2 = new System.Collections.Generic.Dictionary<int, int>();
    public System.Collections.Generic.Dictionary<int, int> dicItemId_Num_3 = new System.Collections.Generic.Dictionary<int, int>();

    public override void Init()
    {
        string[] tmpStrArr;
        string[] tmpNumArr;
        int tmpItemId = 0;
        int tmpNum = 0;
        tmpStrArr = prop_id1.Split(new char[] { ';' });
        tmpNumArr = prop_num1.Split(new char[] { ';' });
        if (tmpStrArr.Length == tmpNumArr.Length)
        {
            for (int i = 0; i < tmpStrArr.Length; i++)
            {
                if (tmpStrArr[i] != string.Empty && tmpNumArr[i] != string.Empty)
                {
                    tmpItemId = GameUtil.IntParse(tmpStrArr[i]);
                    tmpNum = GameUtil.IntParse(tmpNumArr[i]);
                    dicItemId_Num_1.Add(tmpItemId, tmpNum);
                }
            }
        }

        tmpStrArr = prop_id2.Split(new char[] { ';' });
        tmpNumArr = prop_num2.Split(new char[] { ';' });
        if (tmpStrArr.Length == tmpNumArr.Length)
        {
            for (int i = 0; i < tmpStrArr.Length; i++)
            {
                if (tmpStrArr[i] != string.Empty && tmpNumArr[i] != string.Empty)
                {
                    tmpItemId = GameUtil.IntParse(tmpStrArr[i]);
                    tmpNum = GameUtil.IntParse(tmpNumArr[i]);
                    dicItemId_Num_2.Add(tmpItemId, tmpNum);
                }
            }
        }

        tmpStrArr = prop_id3.Split(new char[] { ';' });
        tmpNumArr = prop_num3.Split(new char[] { ';' });
        if (tmpStrArr.Length == tmpNumArr.Length)
        {
            for (int i = 0; i < tmpStrArr.Length; i++)
            {
                if (tmpStrArr[i] != string.Empty && tmpNumArr[i] != string.Empty)
                {
                    tmpItemId = GameUtil.IntParse(tmpStrArr[i]);
                    tmpNum = GameUtil.IntParse(tmpNumArr[i]);
                    dicItemId_Num_3.Add(tmpItemId, tmpNum);
                }
            }
        }
    }
}
