// Stand-in for the native channel SDK (Android com.xlib.landetor.sys.N2AHelp, iOS U2I) that SdkMgr calls: on a platform
// without it SdkMgr calls this. It answers the way the native SDK does, by a message to SdkMono (UnitySendMessage):
// sign-in succeeds at once with a local account; every payment answers OnPayFailed (unpaid), unless a test has called
// AnswerNextPaymentPaid(); exit answers OnGameExit.
using UnityEngine;

public class SdkStandIn
{
    public static readonly SdkStandIn Ins = new SdkStandIn();

    //本机账号
    public const string LOCAL_USERID = "local";

    private GameObject goSdk;
    private bool payNextPaid;

    public void Login(string customParams)
    {
        Answer(SdkMono.ESdkRecvType.OnLoginSuccess, "{\"userid\":\"" + LOCAL_USERID + "\",\"token\":\"" + LOCAL_USERID + "\",\"channelid\":\"" + (int)Game.Ins.eChannel + "\"}");
    }

    //customParams: orderId$rechargeId$money$gold$sign (VestMgr.Recharge)
    public void Pay(string customParams)
    {
        string orderid = customParams.Split(SdkMgr.GAP[0])[0];
        if (payNextPaid)
        {
            payNextPaid = false;
            Answer(SdkMono.ESdkRecvType.OnPaySuccess, orderid);
        }
        else
        {
            Answer(SdkMono.ESdkRecvType.OnPayFailed, orderid);
        }
    }

    public void Exit()
    {
        Answer(SdkMono.ESdkRecvType.OnGameExit, string.Empty);
    }

    /// <summary>
    /// Tests only: the next payment answers paid
    /// </summary>
    public void AnswerNextPaymentPaid()
    {
        payNextPaid = true;
    }

    private void Answer(SdkMono.ESdkRecvType type, string arg)
    {
        if (goSdk == null)
        {
            goSdk = new GameObject("SdkMono");
            goSdk.AddComponent<SdkMono>();
            Object.DontDestroyOnLoad(goSdk);
        }
        LogUtil.Log_sys("SdkStandIn -> SdkMono." + type + "(" + arg + ")");
        goSdk.SendMessage(type.ToString(), arg);
    }
}
