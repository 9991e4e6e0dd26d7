using UnityEngine;

/// <summary>
/// 马甲(渠道包)相关 资源路径 登录地址 充值 版号
/// </summary>
public class VestMgr : Singleton<VestMgr>
{
    //玩家上次在启动界面输入的登录地址 按服务器类型保存
    private const string KEY_LOGIN_SERVER_IP = "login_server_ip_";

    /// <summary>
    /// 是否为安卓渠道母包(接入了渠道SDK)
    /// </summary>
    public bool IsRenrovoAndroidMother()
    {
        return Application.platform == RuntimePlatform.Android && !Game.Ins.isNoSdk && Game.Ins.eChannel != EChannel.none;
    }

    /// <summary>
    /// 启动界面登录地址输入框的初始内容: 玩家上次用的地址 没有时为空 由玩家输入
    /// </summary>
    public string GetLoginServerIp(EServerID eServerID)
    {
        return PlayerPrefs.GetString(KEY_LOGIN_SERVER_IP + eServerID);
    }

    /// <summary>
    /// 资源地址中渠道的一段 不接渠道时为空
    /// </summary>
    public string GetPathChannel()
    {
        if (Game.Ins.eChannel == EChannel.none)
        {
            return string.Empty;
        }
        return "_" + (int)Game.Ins.eChannel;
    }

    /// <summary>
    /// 登录界面显示的版号信息 本包没有版号文字
    /// </summary>
    public string GetISBN()
    {
        return string.Empty;
    }

    /// <summary>
    /// 服务器下单成功后 交给渠道SDK支付 支付结果由SDK回调
    /// </summary>
    public void Recharge(RechargeConfigVo rechargeConfigVo, GetOrderRespMessageVo orderRespMessageVo)
    {
        ChannelMgr.Ins.orderid = orderRespMessageVo.orderId;
        string customParams = orderRespMessageVo.orderId + SdkMgr.GAP
            + rechargeConfigVo.id + SdkMgr.GAP
            + rechargeConfigVo.money + SdkMgr.GAP
            + rechargeConfigVo.get_gold + SdkMgr.GAP
            + orderRespMessageVo.sign;
        LogUtil.Log_sys("Recharge " + customParams);
        SdkMgr.Ins.Pay(customParams);
    }
}
