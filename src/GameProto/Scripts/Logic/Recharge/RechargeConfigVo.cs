/// <summary>
/// One recharge config row: price, gold granted, first and repeat bonuses, icon and iOS flag.
/// </summary>
public class RechargeConfigVo : BaseConfigVo
{
    public float money;
    public int get_gold;
    public int first_give;
    public int give_gold;
    public string icon;
    public int priority;
    public int ios;
   

    public RechargeConfigVo()
    {
    }

    public override void Init()
    {
    }
}
