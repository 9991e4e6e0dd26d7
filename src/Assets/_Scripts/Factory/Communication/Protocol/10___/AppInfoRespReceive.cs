/// <summary>
/// Handles the app-info reply. It stores the wrapped AppInfoMessageVo in StartData and then calls
/// StartMediator.OnAppInfo, so the data is in place before the callback runs.
/// </summary>
public class AppInfoRespReceive : BaseReceive
{
    public AppInfoRespReceive() : base()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AppInfoRespMessageVo recieve = baseMessageVo as AppInfoRespMessageVo;
        StartData.Ins.appInfoMessageVo = recieve.vo;
        MediatorManager.Ins.GetBaseMediator<StartMediator>().OnAppInfo();
    }
}
