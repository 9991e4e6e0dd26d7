/// <summary>
/// Protocol receive type for player skill level-up that declares nothing beyond BaseReceive.
/// </summary>
public class PlayerSkillLevelUpReceive : BaseReceive
{
}
