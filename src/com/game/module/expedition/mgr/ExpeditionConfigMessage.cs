/*
 * Holds one expedition config row, which the views look up by win or victory count. Init splits
 * the ';'-separated item and number strings into parallel integer lists of item ids and amounts.
 */
using System;
using System.Collections.Generic;

public class ExpeditionConfigVo : BaseConfigVo
{
    public int kill_number;
    public int army_limit;
    public string item;
    public string number;
    public int win_probability;
    public int fight_probability;
    public int loss_probability;
    public int decrease;
    public List<int> itemIdList;
    public List<int> numberList;
    /// <summary>
    /// Example: item "10;20" and number "5;8" give itemIdList [10, 20] and numberList [5, 8]. The
    /// opponent card uses the lists only when both hold exactly two entries.
    /// </summary>
    public override void Init()
    {
        this.itemIdList = new List<int>();
        string[] array = this.item.Split(new char[]
        {
            ';'
        });
        for (int i = 0; i < array.Length; i++)
        {
            this.itemIdList.Add(GameUtil.IntParse(array[i]));
        }
        this.numberList = new List<int>();
        array = this.number.Split(new char[]
        {
            ';'
        });
        for (int j = 0; j < array.Length; j++)
        {
            this.numberList.Add(GameUtil.IntParse(array[j]));
        }
    }
}
