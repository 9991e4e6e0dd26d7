//获取app信息

public class AppInfoRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// Wraps the app record; AppInfoRespReceive stores this reference in StartData.
    /// </summary>
    [MessageMember(1)]
    public AppInfoMessageVo vo;

    /// <summary>
    /// construct
    /// </summary>
    public AppInfoRespMessageVo()
        : base()
    {

    }
}
