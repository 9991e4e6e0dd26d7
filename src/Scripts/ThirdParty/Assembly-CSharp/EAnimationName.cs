/// <summary>
/// Animation names numbered 0 to 15 from Idle to Hit, with six attack variants at 2 to 7 and four
/// skill variants at 9 to 12.
/// </summary>
public enum EAnimationName
{
    Idle = 0,
    Death = 1,
    Attack01 = 2,
    Attack02 = 3,
    Attack03 = 4,
    Attack04 = 5,
    Attack05 = 6,
    Attack06 = 7,
    Run = 8,
    Skill01 = 9,
    Skill02 = 10,
    Skill03 = 11,
    Skill04 = 12,
    Stun = 13,
    Repulse = 14,
    Hit = 15,
}
