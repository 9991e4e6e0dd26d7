/// <summary>
/// 服务器可屏蔽的模块id, 见 PlayerEnterMessageVo.closeModule
/// </summary>
public enum MonthLoginType
{
    SignNum = 1,    //月登陆签到
}
