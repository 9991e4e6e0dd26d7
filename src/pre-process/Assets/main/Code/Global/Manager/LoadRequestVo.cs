//一个资源加载请求(BundleManager的加载队列)
public class LoadRequestVo
{
    public string name;
    public ELoadRequestVoLoadType eLoadType;
    //加载完成回调, 重复请求同一个资源时回调叠加
    public LoadDelegate loadDelegate;
    //必须加载成功(失败重试)
    public bool isMust;
    public int retryNum;

    /// <summary>
    /// Init leaves eLoadType and isMust as they were, so callers set those two fields themselves.
    /// </summary>
    public void Init(string name, LoadDelegate loadDelegate)
    {
        this.name = name;
        this.loadDelegate = loadDelegate;
        retryNum = 0;
    }
}
