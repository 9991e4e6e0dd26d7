/// <summary>
/// Four tiers numbered 1 to 4; zero and default values name no member.
/// </summary>
public enum EGemFlagType
{
	普通将旗 = 1,
    大将旗,
    王旗,
    皇旗,
}
