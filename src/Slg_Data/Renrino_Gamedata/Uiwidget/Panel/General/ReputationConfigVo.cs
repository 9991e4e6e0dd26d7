//战功
public class ReputationConfigVo : BaseConfigVo
{
    public int level; //等级
    public int gem; //消耗武将碎片数
    public int strategics; //消耗玉璧
    public int material; //消耗材料数

    public ReputationConfigVo()
    { 

    }

    /// <summary>
    /// There is nothing to derive; all fields are plain values.
    /// </summary>
    public override void Init()
    {
    }
}
