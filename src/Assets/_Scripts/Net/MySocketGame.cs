/*
 * Game connection whose Update turns socket states into UI: a connecting panel while connecting,
 * error popups that offer a restart, and a heartbeat once connected. The heartbeat cycles through
 * three states. StartHeartBeat arms a timer, and CheckHeart sends one HeartBeatSendVo after
 * GAP_SEND. It then waits in request until StartHeartBeat or UpdateHeartBeat is called again. A
 * successful connect also disposes the login socket.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

namespace LANDETOR.Net
{
    public class MySocketGame: MySocket
    {
        protected enum EHeartState
        {
            none, idle, request
        }
        /// <summary>
        /// Minimum RealTime gap between arming the heartbeat and sending it.
        /// </summary>
        private const float GAP_SEND = 10;
        private float timeSend;
        private EHeartState eHeartState;
        public MySocketGame()
        {

        }
        public override void Update()
        {
            base.Update();

            if (eSocketState == ESocketState.connectStart)
            {
                // Moving to connecting at once keeps the panel from opening again on later frames.
                eSocketState = ESocketState.connecting;
                MediatorManager.Ins.OpenConnectMediator(Singleton<Language>.Ins.connectGame_ConnectMediator);
            }
            else if (eSocketState == ESocketState.connectSuccess)
            {
                ProccessOnSuccessDelegate();
                MediatorManager.Ins.CloseConnectMediator();
            }
            else if (eSocketState == ESocketState.connectError)
            {
                // Resetting to disconnect first makes each error show its popup only once.
                eSocketState = ESocketState.disconnect;
                if (eSocketError == ESocketError.timeOut)
                {
                    // A timeout popup has no callback, while read and other errors offer
                    // RestartToServer; a read error leaves the connect panel open.
                    MediatorManager.Ins.OpenSysPopUpMediatorOne(Singleton<Language>.Ins.connectGameError, null, Singleton<Language>.Ins.sure);
                    MediatorManager.Ins.CloseConnectMediator();
                }
                else if (eSocketError == ESocketError.read)
                {
                    MediatorManager.Ins.OpenSysPopUpMediatorOne(Singleton<Language>.Ins.connectGameError, ResInitMgr.Ins.RestartToServer, Singleton<Language>.Ins.sure);
                }
                else
                {
                    MediatorManager.Ins.OpenSysPopUpMediatorOne(Singleton<Language>.Ins.connectGameError, ResInitMgr.Ins.RestartToServer, Singleton<Language>.Ins.sure);
                    MediatorManager.Ins.CloseConnectMediator();
                }
            }
            else if (eSocketState == ESocketState.connected)
            {
                CheckHeart();
            }
        }
        public void StartHeartBeat()
        {
            eHeartState = EHeartState.idle;
            timeSend = Singleton<TimeSystemMgr>.Ins.RealTime;
        }
        public void UpdateHeartBeat()
        {
            StartHeartBeat();
        }
        public void StopHeart()
        {
            eHeartState = EHeartState.none;
        }
        private void CheckHeart()
        {
            // In request state nothing more is sent, so each arming sends at most one heartbeat.
            if (eHeartState == EHeartState.request)
            {
                return;
            }
            else if (eHeartState == EHeartState.idle && Singleton<TimeSystemMgr>.Ins.RealTime - timeSend > GAP_SEND)
            {
                eHeartState = EHeartState.request;
                SendHeart();
            }
        }
        private void SendHeart()
        {
            HeartBeatSendVo heartBeatSendVo = new HeartBeatSendVo();
            NetManager.Ins.SendSocket(heartBeatSendVo);
            // Refreshing timeSend has no effect until StartHeartBeat sets idle again, which resets
            // it anyway.
            timeSend = Singleton<TimeSystemMgr>.Ins.RealTime;
        }
        protected override void CallBackMethod(IAsyncResult asyncresult)
        {
            // The base does EndConnect first; if that throws, the login socket is not disposed.
            base.CallBackMethod(asyncresult);
            SocketManager.Ins.socketLogin.Dispose();
        }
    }
}
