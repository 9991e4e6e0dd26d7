/*
 * Takes chat, the chat blacklist, the merit bar and achievements through their screens, signing in
 * with a JSON script whose "replies" answer a request protocol and whose "pushes" are sent on
 * server.Push. Entries marked "socket": "chat" travel on the chat connection, and the request
 * WaitFor returns reports the socket it came on. Each test clicks named widgets, checks the
 * request's Vo and polls with RunUntil for what the reply changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static Play;

// Chat, the chat blacklist, military merit, achievements; each through the screens a player
// uses, against the stand-in server.
[Collection("Game")]
public class ChatMeritAndAchievementTests
{
    // the chat button opens the chat; a typed line goes to the chat server; a pushed chat shows in the list
    [Fact]
    public void ChatButtonOpensChatSendsTheLineAndShowsAPushedChat()
    {
        // The 600003 reply echoes the player's own line as sender 20001, 曹操; the "chat" push is
        // 刘备's line.
        string extra = "{ \"replies\": { \"600003\": [ { \"protocol\": 600004, \"socket\": \"chat\", \"fields\": { \"chat\":"
            + " { \"chatType\": 2, \"sendRoleId\": 20001, \"sendRoleName\": \"曹操\", \"sendText\": \"for the Han\", \"sendDateTime\": \"now\" } } } ] },"
            + " \"pushes\": { \"chat\": [ { \"protocol\": 600006, \"socket\": \"chat\", \"fields\": { \"chat\":"
            + " { \"chatType\": 2, \"sendRoleId\": 77, \"sendRoleName\": \"刘备\", \"sendText\": \"hello\", \"sendDateTime\": \"now\" } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_chat");
            Assert.True(RunUntil(() => Open<ChatMediator>() != null), "the chat did not open");
            Type("inp_chat", "for the Han");
            Click("btn_send");
            Request request = server.WaitFor(600003);
            SendChatSendVo sent = request.Vo as SendChatSendVo;
            // The line must go on the chat socket, as a World chat, with the typed text.
            Assert.Equal(("chat", (int)EChatType.World, "for the Han"), (request.Socket, sent.chatType, sent.sendText));
            // The echo of the own line makes one item; the push brings it to two.
            Assert.True(RunUntil(() => Find("spl_chat").Items.Count == 1), "the own line is not listed");
            server.Push("chat");
            Assert.True(RunUntil(() => Find("spl_chat").Items.Count == 2), "the pushed chat is not listed");
            Assert.Contains(ShownTexts(), t => t.Contains("hello"));
            Assert.Contains(ShownTexts(), t => t.Contains("刘备"));
        }
    }

    // a chat line's portrait opens the player's info; "blacklist" sends the request and his line goes; the blacklist
    // screen lists him
    [Fact]
    public void ChatLinePortraitAddsThePlayerToTheBlacklistAndTheBlacklistShowsHim()
    {
        string liuBei = "{ \"roleId\": 77, \"roleName\": \"刘备\", \"imageId\": 2 }";
        // 600007 answers the portrait click with 刘备's level and fighting; 314003 and 314001 both
        // return the same 刘备 entry built from liuBei.
        string extra = "{ \"replies\": { \"600007\": [ { \"protocol\": 600008, \"socket\": \"chat\", \"fields\": { \"roleId\": 77, \"level\": 12, \"fighting\": 3456 } } ],"
            + " \"314003\": [ { \"protocol\": 314004, \"fields\": { \"blacklist\": " + liuBei + " } } ],"
            + " \"314001\": [ { \"protocol\": 314002, \"fields\": { \"blacklists\": [ " + liuBei + " ] } } ] },"
            + " \"pushes\": { \"chat\": [ { \"protocol\": 600006, \"socket\": \"chat\", \"fields\": { \"chat\":"
            + " { \"chatType\": 2, \"sendRoleId\": 77, \"sendRoleName\": \"刘备\", \"sendRoleImageId\": 2, \"sendText\": \"hello\", \"sendDateTime\": \"now\" } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_chat");
            Assert.True(RunUntil(() => Open<ChatMediator>() != null), "the chat did not open");
            server.Push("chat");
            Assert.True(RunUntil(() => Find("btn_portrait") != null), "the pushed chat is not listed");
            Click("btn_portrait");
            Assert.True(RunUntil(() => Open<ChatRoleInfoMediator>() != null && Text("lbl_role_level") == "12"), "the player's info did not show");
            Assert.Equal(("刘备", "3456"), (Text("lbl_role_name"), Text("lbl_role_fighting")));
            // This btn_blacklist is in 刘备's info window and sends his roleId 77.
            Click("btn_blacklist");
            Assert.Equal(77L, (server.WaitFor(314003).Vo as BlackListAddSendVo).roleId);
            Assert.True(RunUntil(() => Open<ChatRoleInfoMediator>() == null && ChatData.Ins.IsInBlacklist(77)), "the reply was not taken");
            Assert.Empty(Find("spl_chat").Items);   // his line leaves the open channel at once
            // With the info window closed, this btn_blacklist opens the blacklist screen, which
            // asks for the list with 314001.
            Click("btn_blacklist");
            Assert.True(RunUntil(() => Open<ChatBlacklistMediator>() != null), "the blacklist did not open");
            Assert.NotNull(server.WaitFor(314001));
            Assert.Equal("刘备", Text("lbl_role_name"));
            Assert.Equal("1/30", Text("lbl_count"));   // CurConfig 3105: at most 30
        }
    }

    // the merit bar shows the merit of the level; full, its reward is claimed and the bar shows the next level
    [Fact]
    public void FullMeritBarClaimsTheRewardAndShowsTheNextLevel()
    {
        // 309015 gives level 1 with 100 merit, a full bar; the reward reply moves to level 2 with
        // 0 merit.
        string extra = "{ \"replies\": { \"309015\": [ { \"protocol\": 309016, \"fields\": { \"merit\": { \"meritLevel\": 1, \"levelMerirt\": 100 } } } ],"
            + " \"309003\": [ { \"protocol\": 309004, \"fields\": { \"merit\": { \"meritLevel\": 2, \"levelMerirt\": 0 } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            // The merit window is open after sign-in with no click; the bar shows merit over the
            // level's need.
            Assert.True(RunUntil(() => Open<MilitaryExploitsMediator>() != null && Text("lbl_merit") == "100/100"), "the merit bar did not show");
            Assert.Equal("1", Text("lbl_merit_level"));
            Click("btn_merit_reward");
            Assert.NotNull(server.WaitFor(309003).Vo as MeritRewardSendVo);
            // 200, level 2's need, is not in the script.
            Assert.True(RunUntil(() => Text("lbl_merit") == "0/200"), "the next level is not shown");
            Assert.Equal("2", Text("lbl_merit_level"));
            Assert.Null(Find("btn_merit_reward"));
        }
    }

    // the achievement button opens the achievements; a reached one is claimed and the next of its kind shows
    [Fact]
    public void ReachedAchievementIsClaimedAndTheNextOfItsKindShows()
    {
        // PlayerData gives achievement task 1 at progress 10 with nothing claimed; the 331002
        // reply marks it claimed with receiveProgress 1.
        string extra = "{ \"replies\": { " + PlayerData("\"achiveTasks\": [ { \"taskId\": 1, \"progress\": 10, \"receiveProgress\": 0 } ], \"achivePointTasks\": []") + ","
            + " \"331001\": [ { \"protocol\": 331002, \"fields\": { \"type\": 1, \"task\": { \"taskId\": 1, \"progress\": 10, \"receiveProgress\": 1 } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_building");
            Assert.True(RunUntil(() => Find("btn_achieve") != null), "the city has no achievement button");
            Click("btn_achieve");
            Assert.True(RunUntil(() => Open<AchieveMediator>() != null), "the achievements did not open");
            Assert.Equal(("初出茅庐", "5"), (Text("lbl_name"), Text("lbl_num")));
            Click("btn_getrewards");
            ReciveAchiveRewardReq sent = server.WaitFor(331001).Vo as ReciveAchiveRewardReq;
            // type 1 and taskID 1 are sent.
            Assert.Equal((1, 1), (sent.type, sent.taskID));
            Assert.True(RunUntil(() => Text("lbl_name") == "过关斩将"), "the next achievement is not shown");
            // The next task shows progress 10 of 20 inside colour tags.
            Assert.Equal(("10", "[fdc500]10[-][bebeb7]/20[-]"), (Text("lbl_num"), Text("lbl_progress")));
            Assert.Null(Find("go_got_rewards"));
        }
    }
}
