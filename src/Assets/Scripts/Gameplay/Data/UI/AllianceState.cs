public enum AllianceState {
    ThreeState = 0,  //没有三国势力
    WeiShu = 1, //魏蜀吴
    WeiWu = 2,  //魏吴
    WuShu = 3,  //吴蜀
    /// <summary>
    /// Default is the same value as ThreeState (0), so the two names compare equal and cannot be
    /// told apart at runtime.
    /// </summary>
    Default = ThreeState,  //没有联盟
}
