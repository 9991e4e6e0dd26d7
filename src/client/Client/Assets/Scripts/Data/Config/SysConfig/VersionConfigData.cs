/// <summary>
/// version配置文件信息--版本公告
/// </summary>
class VersionConfigVo : BaseConfigVo
{
    /// <summary>
    /// Both fields default to empty, so a row that lacks them still yields non-null strings.
    /// </summary>
    public string version = string.Empty; //version
    public string desc = string.Empty; //描述内容

    public VersionConfigVo()
    {

    }
}
