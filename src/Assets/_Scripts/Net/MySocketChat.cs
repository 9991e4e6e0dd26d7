/*
 * Chat connection that, on each Update, runs the chat-success callback once the connect succeeds
 * and reconnects at once after any error.
 */
using System.Net.Sockets;
using UnityEngine;

namespace LANDETOR.Net
{
    public class MySocketChat: MySocket
    {
        public MySocketChat()
        {

        }
        public override void Update()
        {
            base.Update();
            if (eSocketState == ESocketState.connectSuccess)
            {
                // Setting onSuccess right before ProccessOnSuccessDelegate makes the callback run
                // once and moves the state to connected.
                onSuccess = RoleData.Ins.ChatServerConnectSuccess;
                ProccessOnSuccessDelegate();
            }
            else if (eSocketState == ESocketState.connectError)
            {
                ReConnect();
            }
        }
    }
}
