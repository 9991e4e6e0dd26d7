/*
 * Config row for one equipment type. Init runs after the raw fields are filled and turns army,
 * type, quality and cost into typed values. The name property picks among the four localized names
 * through GetStrByType.
 */
using System.Collections.Generic;

public class EquipConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string icon;
    public string army;
    public int type;
    public int quality;
    public int star_level;
    public string cost;
    public int atk;
    public int def;
    public int hp;
    public int nextid;

    public EEquipType eEquipType;
    public ERare eEquipRare;

    public List<EArmyType> eArmyTypeList = new List<EArmyType>();

    public int costItemId;
    public int costItemNum;

    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public override void Init()
    {
        // army holds numbers separated by ';', so "1;3" appends two army types to the list.
        string[] armyArr = army.Split(';');
        foreach (string item in armyArr)
        {
            eArmyTypeList.Add((EArmyType)GameUtil.IntParse(item));
        }

        eEquipType = (EEquipType)type;
        eEquipRare = (ERare)quality;

        // cost is in the form 'id|count', so "2001|50" sets id 2001 and count 50; any other shape
        // leaves both fields unchanged.
        string[] costArr = cost.Split('|');

        if (costArr.Length == 2)
        {
            costItemId = GameUtil.IntParse(costArr[0]);
            costItemNum = GameUtil.IntParse(costArr[1]);
        }
    }
}
