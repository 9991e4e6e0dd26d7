/// <summary>
/// tavern is 1 and banquet is 2; zero names no member.
/// </summary>
public enum ERecruitType
{
    tavern      = 1,
    banquet     = 2,
}
