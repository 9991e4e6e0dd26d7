/// <summary>
/// 单例基类 第一次访问Ins时创建
/// 子类也可以直接用 子类名.Ins 访问
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T ins;

    public static T Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new T();
            }
            return ins;
        }
    }
}
