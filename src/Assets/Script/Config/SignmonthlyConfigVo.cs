/*
 * Holds one daily monthly-sign config row, fetched by MonthLoginVo with an encoded month-and-day
 * id; Init does nothing.
 */
using UnityEngine;

public class SignmonthlyConfigVo : BaseConfigVo
{
    public int month;
    public int signday;
    public int signreward;
    public int numbers;
    public int doublereward;
    public string doubleview;
    public int viprequeirement;
    public int complementcost;
    
    public override void Init()
    {
    }
}
