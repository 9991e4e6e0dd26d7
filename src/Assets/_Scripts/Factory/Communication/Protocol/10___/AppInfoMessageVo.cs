/// <summary>
/// app信息
/// </summary> 
public class AppInfoMessageVo : BaseMessageVo
{
    /// <summary>app配置表id</summary>
    [MessageMember(1)]
    public int id;

    ///<summary>资源版本号。与WebResVersionConfigVo对应</summary>
    [MessageMember(2)]
    public int resVersion;

    ///<summary>最低apk版本号，低于该版本强制升级apk</summary>
    [MessageMember(3)]
    public int minCodeVersion;

    ///<summary>代码apk版本档次，低于该版本则需要升级apk</summary>
    [MessageMember(4)]
    public int codeVersion;

    ///<summary>游戏客户端当前资源更新URL，该资源更新URL与webResVersionConfigVo.resVersionUrl配合使用</summary>
    [MessageMember(5)]
    public string resUrl;

    ///<summary>媒体资源地址</summary>
    [MessageMember(6)]
    public string assetUrl;

    ///<summary>App状态。0维护中；1正常</summary>
    [MessageMember(7)]
    public int status;

    ///<summary>首页文字提示1</summary>
    [MessageMember(8)]
    public string tips1;

    ///<summary>首页文字提示2</summary>
    [MessageMember(9)]
    public string tips2;

    ///<summary>更新apk的Url</summary>
    [MessageMember(10)]
    public string apkUrl;

    ///<summary>充值ip地址</summary>
    [MessageMember(11)]
    public string payUrl;

    ///<summary>false不检测 true检测</summary>
    [MessageMember(12)]
    public bool check;

    /// <summary>
    /// Only chains to BaseMessageVo, so a new instance starts with every field at its default: ints
    /// are 0, strings are null and check is false. In particular, status starts at 0, the value its
    /// comment marks as maintenance, and minCodeVersion and codeVersion stay 0 until the fields are
    /// assigned.
    /// </summary>
    public AppInfoMessageVo()
        : base()
    {

    }
}
