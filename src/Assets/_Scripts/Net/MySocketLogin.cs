/*
 * Login connection whose Update shows a connect panel while connecting and resends the pack held
 * back from the last disconnect once connected. On any error it closes the panel and offers a
 * retry that calls ReConnect.
 */
using System.Net.Sockets;
using UnityEngine;

namespace LANDETOR.Net
{
    public class MySocketLogin: MySocket
    {
        public MySocketLogin()
        {

        }
        public override void Update()
        {
            base.Update();
            if (eSocketState == ESocketState.connectStart)
            {
                eSocketState = ESocketState.connecting;
				MediatorManager.Ins.GetBaseMediator<ConnectMediator>().Open();
            }
			else if (eSocketState == ESocketState.connectSuccess)
			{
				ProccessOnSuccessDelegate();
                // CheckReSend runs after ProccessOnSuccessDelegate has set connected, so the send
                // thread picks up the resent pack.
                CheckReSend();
				MediatorManager.Ins.CloseConnectMediator();
			}
            else if (eSocketState == ESocketState.connectError)
            {
                eSocketState = ESocketState.disconnect;
                MediatorManager.Ins.CloseConnectMediator();
                MediatorManager.Ins.OpenSysPopUpMediatorOne(Singleton<Language>.Ins.connectLoginError, ReConnect,Singleton<Language>.Ins.retry);
            }
        }
    }
}
