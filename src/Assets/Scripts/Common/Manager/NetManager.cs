/*
 * Sends outgoing value objects over one of two paths. SendJson looks up the vo type's send
 * protocol and hands a JSON pack to the HTTP manager. SendSocket stamps the current guide step
 * when the guide asks for it, then hands a socket pack to the socket manager. GetConnectVo turns a
 * "host:port" string into an address and port, and Update drives the socket manager once per
 * frame.
 */
using System;
using System.Net;

public class NetManager
{
    public static readonly NetManager Ins = new NetManager();

    public NetManager()
    {
    }

    public ConnectVo GetConnectVo(string url) {
        ConnectVo vo = new ConnectVo();
        // Only a string with exactly one colon passes. "host:8000" splits into "host" and "8000";
        // a string with no colon or several colons shows the error tip and returns a vo with no
        // address and port 0.
        string[] arr = url.Split(':');
        if (arr.Length != 2) {
            MediatorManager.Ins.OpenTipsMediator("url 拆分错误!");
            return vo;
        }
        // TryParse leaves port at 0 when the text is not a number, and resolution still goes
        // ahead.
        Int32.TryParse(arr[1], out vo.port);
        IPAddress[] addresses = Dns.GetHostAddresses(arr[0]);
        if (addresses.Length <= 0) {
            MediatorManager.Ins.OpenTipsMediator("dns解析错误 url:" + url);
        }
        else {
            // When the host resolves to several addresses, only the first one is kept.
            vo.ipAddress = addresses[0];
        }
        return vo;
    }

    public void Update() {
        LANDETOR.Net.SocketManager.Ins.Update();
    }

    public void SendJson(BaseSendVo vo,string main,string sub) {
        JsonNetPack pack=new JsonNetPack();
        pack.Vo = vo;
        Type t = vo.GetType();
        int protocol = ReceiveManager.Ins.GetSendVoProtocol(t);
        // A vo type with no registered send protocol gets 0, so the request is logged and dropped
        // before any HTTP work is queued.
        if(protocol == 0) {
            LogUtil.LogError_sys("protocol 0 " + t,false);
            return;
        }


        LANDETOR.Net.HttpManager.Ins.Send(pack,main,sub,protocol);
    }
    public void SendSocket(BaseSendVo vo ) {
        //模拟器，断网，不发送
        if (Game.Ins.isSim) {
            return;
        }

        if (GuideMgr.Ins.NeedSendStep(vo)) {
            LogUtil.Log_sl("<color=green>向服务器发送步骤 : " + GuideMgr.Ins.CurGuideStep + "</color>");
            vo.step = GuideMgr.Ins.CurGuideStep;
            MediatorManager.Ins.GetBaseMediator<GuideMediator>().Wait(true);
        }

        SocketNetPack pack = new SocketNetPack();
        pack.Vo = vo;
        LANDETOR.Net.SocketManager.Ins.Send(pack);
    }

    public class ConnectVo {
        public IPAddress ipAddress;
        public Int32 port;
    }
}
