/// <summary>
/// 城墙配置
/// </summary>
public class CityWallConfigVo : CreatureConfigVo
{
    public string dead_effect;          //死亡特效
    public override void Init()
    {
        base.Init();
        // Assigned after base.Init, so this value stands even if base sets one.
        eArmyType = EArmyType.chengqiang;
    }
}
