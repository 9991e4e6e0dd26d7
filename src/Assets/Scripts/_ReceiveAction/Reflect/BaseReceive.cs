/*
 * Base handler for incoming protocols. ProcessData drops packs whose message failed to decode, and
 * copies curTime into Game's server clock when the message has that field. It shows the error tip
 * for a nonzero ret, and only then hands the message to the overridable ProcessDataSuccess.
 */
using System;

/// <summary>
/// 协议接收处理的基类：ReceiveManager 按协议号找到它，解码后的消息交给 ProcessDataSuccess
/// </summary>
public class BaseReceive
{
    //注册时由 ReceiveManager.AddReceive 填入
    public int protocol;

    public BaseReceive()
    {
    }

    public virtual void ProcessData(SocketNetPack pack)
    {
        BaseMessageVo baseMessageVo = pack.baseMessageVo;
        if (baseMessageVo == null)
        {
            LogUtil.LogError_sys("协议解码失败，不处理 protocol:" + protocol, false);
            return;
        }

        //服务器时间
        if (baseMessageVo.ContainFieldInfo("curTime"))
        {
            // The clock is resynced before the ret check, so even replies that carry an error code
            // update serverTime.
            Game.Ins.serverTime = baseMessageVo.curTime;
        }

        //错误码
        if (baseMessageVo.ret != 0)
        {
            LogUtil.Log_sys("protocol:" + protocol + " ret:" + baseMessageVo.ret);
            MediatorManager.Ins.ShowErrorTips(baseMessageVo.ret);
            return;
        }

        ProcessDataSuccess(baseMessageVo);
    }

    protected virtual void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
    }
}
