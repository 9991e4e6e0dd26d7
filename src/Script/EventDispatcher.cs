/// <summary>
/// 生物的事件分发 生物每帧调用Dispatch
/// src里没有投递事件(IEvent)的代码 所以每帧没有要分发的事件
/// </summary>
public class EventDispatcher
{
    public void Dispatch()
    {
    }
}
