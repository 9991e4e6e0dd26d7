/// <summary>
/// ok at 0 is the default; err_timeout and err_writefile follow.
/// </summary>
public enum ELoadError
{
    ok,
    err_timeout,
    err_writefile,
}
