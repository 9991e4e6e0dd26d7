using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The chat screen's list (needs the stand-in of the chat item's anchors: a "(GameObject)go_anchor_*" placeholder with a
// UIAnchor, as the item prefabs have) and a chat round trip to the stand-in server over the chat socket (needs the test
// project to reference stubs/GameServer).
public partial class ScreensTests
{
    /// <summary>
    /// SignIn comes first because the echo below is recognised as one's own by role id 1, the id
    /// SignIn gives the player.
    /// </summary>
    [Fact]
    public void ChatPushAndOwnEchoReachChatDataAndTheOpenWorldChannelList()
    {
        SignIn();
        ChatMediator chat = MediatorManager.Ins.GetBaseMediator<ChatMediator>();
        chat.Open();
        try
        {
            // A world push and a camp push: the per-channel list must keep only the first, while
            // the list for all channels keeps both, in arrival order.
            Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 77, "Liu Bei", "hello", 0)));
            Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.Country, 78, "Guan Yu", "camp only", 1)));

            Assert.Equal(new[] { "hello" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));
            Assert.Equal(new[] { "hello", "camp only" }, Texts(ChatData.Ins.GetChatVoList()));

            //the world channel shows the world chat only, as a player's bubble
            List<ComponentChatRoleView> shown = chat.GetCom("(ScrollPanel)spl_chat").Items.OfType<ComponentChatRoleView>().ToList();
            Assert.Single(shown);
            Assert.Equal("Liu Bei", shown[0].chatVo.messageVo.sendRoleName);
            //arrived while the screen was open: nothing unread
            Assert.False(ChatData.Ins.HasRedPoint());

            //the reply to one's own message: listed, and the input is cleared
            CInput input = chat.GetCom("(Input)inp_chat") as CInput;
            input.Text = "me too";
            // Protocol 600004 is the reply to one's own send. Clearing the input depends on this
            // being that reply, not on who the sender is.
            Receive(600004, new Tlv().Msg(1, Chat((int)EChatType.World, 1, "me", "me too", 2)));
            Assert.Equal(new[] { "hello", "me too" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));
            Assert.Equal(2, chat.GetCom("(ScrollPanel)spl_chat").Items.Count);
            Assert.Equal(string.Empty, input.Text);
        }
        finally
        {
            chat.Close();
        }
    }


    [Fact]
    public void TypedChatGoesOverTheChatSocketAndTheServersReplyShowsOnTheScreen()
    {
        SignIn();
        string script = @"{ ""replies"": { ""600003"": [ { ""protocol"": 600004, ""socket"": ""chat"", ""fields"": { ""chat"":
            { ""chatType"": 2, ""sendRoleId"": 1, ""sendRoleName"": ""me"", ""sendText"": ""for the Han"", ""sendDateTime"": ""now"" } } } ] } }";
        ChatMediator chat = MediatorManager.Ins.GetBaseMediator<ChatMediator>();
        using (GameServer.StandInServer server = new GameServer.StandInServer(script).Start())
        {
            try
            {
                LANDETOR.Net.SocketManager.Ins.ConnectChat("127.0.0.1:" + server.ChatPort);
                chat.Open();
                CInput input = chat.GetCom("(Input)inp_chat") as CInput;
                // The padding is sent on purpose: the request must carry the text trimmed at both
                // ends.
                input.Text = "  for the Han ";
                Assert.True(UICamera.Click(chat.GetCom("(Button)btn_send").Go));

                GameServer.Request request = null;
                // The request arrives over a real socket, so it is polled with NetManager pumped
                // between tries rather than read once.
                Pump(() => (request = server.WaitFor(600003, 0)) != null);
                SendChatSendVo sent = (SendChatSendVo)request.Vo;
                Assert.Equal("chat", request.Socket);
                // The values are compared as boxed objects, so each must have the exact type.
                // receiveRoleId is written 0L because a boxed int 0 never equals a boxed long 0.
                Assert.Equal(new object[] { (int)EChatType.World, 0L, "for the Han" }, new object[] { sent.chatType, sent.receiveRoleId, sent.sendText });

                Pump(() => ChatData.Ins.GetChatVoList(EChatType.World).Count == 1);
                Assert.Single(chat.GetCom("(ScrollPanel)spl_chat").Items);
                Assert.Equal(string.Empty, input.Text);
            }
            finally
            {
                chat.Close();
                // This finally block runs before the using block stops the server. Disposing the
                // socket here keeps the next test from finding a chat connection to a dead server.
                LANDETOR.Net.SocketManager.Ins.socketChat.Dispose();
            }
        }
    }


    /// <summary>
    /// Waits up to 5 s for done. Each round runs NetManager.Update on this thread, so received
    /// packets reach their handlers, then sleeps 10 ms.
    /// </summary>
    private static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(5);
        while (!done())
        {
            // Fails the test instead of hanging it when the expected message never comes.
            Assert.True(DateTime.UtcNow < end, "timed out");
            NetManager.Ins.Update();
            System.Threading.Thread.Sleep(10);
        }
    }
}
