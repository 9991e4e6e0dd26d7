/// <summary>
/// Holds one equipment reinforce config row. Init does nothing, so every field keeps its loaded
/// value.
/// </summary>
public class EquipReinforceConfigVo : BaseConfigVo
{
    public int level;
    public float value;
    public int cost;
    public int probability;
    public int probability1;
    public int probability2;
    public override void Init()
    {
    }
}
