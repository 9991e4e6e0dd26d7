//子视图基类: 界面的一部分, 与所在界面共用同一个CPanel
public class BaseView
{
    public CPanel panel;

    /// <summary>
    /// Stores the shared panel before GetCom, so overrides can look up their controls from it.
    /// </summary>
    public virtual void Init(CPanel panel)
    {
        this.panel = panel;
        GetCom();
    }

    protected virtual void GetCom()
    {
    }
}
