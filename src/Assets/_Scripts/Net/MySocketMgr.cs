/*
 * Owns one login, one game and one chat socket through a single shared instance. It pumps their
 * Update each frame in game, chat, login order and routes each outgoing pack by its destination
 * module.
 */
using System.Net.Sockets;
using UnityEngine;

namespace LANDETOR.Net
{
    public class SocketManager
    {
        public static readonly SocketManager Ins = new SocketManager();
        public MySocketLogin socketLogin = new MySocketLogin();
        public MySocketGame socketGame = new MySocketGame();
        public MySocketChat socketChat = new MySocketChat();
        public SocketManager()
        {
		
        }
        public void Update()
        {
            socketGame.Update();
            socketChat.Update();
            socketLogin.Update();
        }
        internal void Dispose()
        {
            LogUtil.Log_sys("Dispose");
            socketGame.Dispose();
            socketChat.Dispose();
            socketLogin.Dispose();
        }

        internal void Send(SocketNetPack pack)
        {
            var module = pack.GetDestModule();
            // Only 1 goes to login and 6 to chat; every other module value, including 0 and 2,
            // goes to the game socket. Example: protocol 2301 yields module 0 and is sent on the
            // game socket.
            if (module == 1)
                socketLogin.SendPack(pack);
            else if (module == 6)
                socketChat.SendPack(pack);
            else
                socketGame.SendPack(pack);

        }

        public void ConnectLogin(string url)
        {
            // No Dispose here, but Connect still tears down the old socket through ReConnect's
            // Disconnect, which keeps one pending pack for resend.
            var connectVo = NetManager.Ins.GetConnectVo(url);
            socketLogin.Connect(connectVo.ipAddress, connectVo.port);
        }

        public void ConnectGame(string url)
        {
            //假如之前已经有连接，需要从网络断开，避免断开后接受不到数据，然后以为是已经连接并且没等到适当时机开启
            socketGame.Dispose();
            var connectVo = NetManager.Ins.GetConnectVo(url);
            socketGame.Connect(connectVo.ipAddress, connectVo.port);
        }

        public void ConnectChat(string url)
        {
            socketChat.Dispose();
            var connectVo = NetManager.Ins.GetConnectVo(url);
            socketChat.Connect(connectVo.ipAddress, connectVo.port);
        }
    }
}
