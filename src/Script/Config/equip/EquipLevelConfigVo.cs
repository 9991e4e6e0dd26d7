/*
 * Describes one equipment level row; Init maps quality to an ERare and parses cost1 into the
 * item-id-to-count map that star-up checks read.
 */
using System.Collections.Generic;

public class EquipLevelConfigVo : BaseConfigVo
{
    //装备品质
    public int quality;
    //星级
    public int star_level;
    //数值加成系数
    public float value;
    //强化材料id和数量
    public string cost1;
    //强化贯币
    public int cost2;

    public Dictionary<int, int> dicCostItemId_Num = new Dictionary<int, int>();

    public ERare eEquipRare;

    public EquipLevelConfigVo()
    {
    }

    public override void Init()
    {
        this.eEquipRare = (ERare)quality;

        // cost1 holds ';'-separated "id|count" pairs: "101|3;102|5" yields {101:3, 102:5}. Pieces
        // without exactly two parts are skipped, and a repeated id makes Add throw.
        string[] costItemList = cost1.Split(';');
        foreach (string costStr in costItemList)
        {
            string[] costItem = costStr.Split('|');
            if (costItem.Length == 2)
            {
                int itemId = GameUtil.IntParse(costItem[0]);
                int num = GameUtil.IntParse(costItem[1]);
                dicCostItemId_Num.Add(itemId, num);
            }
        }
    }
}
