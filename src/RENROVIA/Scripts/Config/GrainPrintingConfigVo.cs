/*
 * Holds one row of grain printing config: a localized name picked by GetStrByType from four
 * language columns, an icon, type, level, quality, costs and a next id. Init converts the numeric
 * type into GrainPrintingType and parses the propertynum string into propertyAddDic, so Init must
 * run before either of those is read.
 */
using System.Collections.Generic;

public class GrainPrintingConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string name { get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); } }
    public string wenyinicon;

    public int wenyintype;
    public GrainPrintingType grainPrintingType;

    public int wenyinlevel;

    public int wenyinquality;

    public string propertynum;

    public Dictionary<int, float> propertyAddDic = new Dictionary<int, float>();

    public int maxquantity;

    public int coinExpend;
    public int expend;
    public int nextid;

    public override void Init()
    {
        grainPrintingType = (GrainPrintingType)wenyintype;
        propertyAddDic.Clear();
        // The format is "id|value" pairs joined by ';'. For example, "3|0.05;7|120" gives {3:
        // 0.05, 7: 120}. If an id repeats, the first value is kept and the repeat is only logged
        // as an error.
        string[] proArray = propertynum.Split(';');
        for (int i = 0; i < proArray.Length; i++)
        {
            string[] oneProArray = proArray[i].Split('|');
            if (!propertyAddDic.ContainsKey(GameUtil.IntParse(oneProArray[0])))
            {
                propertyAddDic.Add(GameUtil.IntParse(oneProArray[0]), GameUtil.FloatParse(oneProArray[1]));
            }
            else
            {
                LogUtil.LogError_sys("纹印属性加成配置重复的ID : " + oneProArray[0], false);
            }
        }
    }
}
