/// <summary>
/// 整点刷新(劳工召集/采集)事件的状态, 即 GetGAGatherEventMessageVo.state
/// </summary>
public enum GAGatherEventState
{
    startReady = 0,     //未开始(关闭界面)
    callWorker = 1,     //召集民工(补充生产)
    exec = 2,           //已经申请,还在倒计时中(采集)
}
