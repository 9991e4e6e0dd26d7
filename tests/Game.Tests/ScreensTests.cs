/*
 * Feeds server messages straight into the game's receive handlers and checks the data singletons
 * and open screens they update. Tlv builds a message body field by field. Receive wraps that body
 * in a frame, decodes it with SocketNetPack.UnSerialize and hands it to
 * ReceiveManager.ProcessProtocol, and each test then asserts on ChatData, MilitaryExploitsData,
 * AchieveData or a mediator's components. The constructor creates the Game object and loads the
 * config tables once per process, then resets chat and merit data before every test. Tests that
 * read the signed-in role call SignIn first, and the partial class shares these helpers with the
 * chat screen tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TLVCodec;
using UnityEngine;
using Xunit;

// The receive handlers of the chat, blacklist, military-merit and achievement screens, fed as the server sends them:
// a frame in the wire format (module byte, protocol, TLV fields) goes through SocketNetPack.UnSerialize and
// ReceiveManager.ProcessProtocol, i.e. the codec and the handler MvcManager registered for that protocol.
[Collection("Game")]
public partial class ScreensTests
{
    /// <summary>
    /// Both fields are static so the one-time setup is shared across instances; xUnit makes a new
    /// instance, and so runs this constructor, for every test.
    /// </summary>
    private static readonly object gate = new object();
    private static bool tablesLoaded;

    public ScreensTests()
    {
        // The checks and the work they guard sit under one lock, so overlapping constructors still
        // create the Game object and load the tables only once.
        lock (gate)
        {
            //Game.Awake registers everything (MvcManager.Init + InitMediator)
            if (Game.Ins == null)
            {
                // A Game is added only when Game.Ins is null; AddComponent runs its Awake, so a
                // second Game is never created by a later test.
                new GameObject("Game").AddComponent<Game>();
            }
            //the shipped tables, as a sign-in loads them
            if (!tablesLoaded)
            {
                // Every *.ab file in the folder is added under its file name without extension,
                // e.g. Achieve.ab becomes the table Achieve, passed as its whole text.
                foreach (string file in Directory.GetFiles(Path.Combine(Play.RepoRoot(), "config/windows/cfg1/config"), "*.ab"))
                {
                    ConfigManager.Ins.Add(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
                }
                // Set only after every file has been added, so an exception partway through leaves
                // it false and the next test's constructor loads the tables again.
                tablesLoaded = true;
            }
        }
        // These run outside the lock on every construction, so chat and merit state left by an
        // earlier test does not carry into the next one.
        ChatData.Ins.Reset();
        MilitaryExploitsData.Ins.Reset();
    }

    #region wire format
    // one message's fields as the server writes them (shared/gaps/net.md §2)
    private class Tlv
    {
        /// <summary>
        /// Holds the encoded fields of this message in the order they were added; Bytes returns
        /// what has been written so far.
        /// </summary>
        private readonly Writer writer = new Writer();

        /// <summary>
        /// The value is first encoded into its own Writer so that its length is known; then id,
        /// length and value bytes are appended, both integers compressed. Returning this lets calls
        /// chain.
        /// </summary>
        private Tlv Field(int id, Action<Writer> value)
        {
            byte[] bytes;
            using (Writer w = new Writer())
            {
                value(w);
                bytes = w.ToArray();
            }
            writer.WriteIntAndCompress(id);
            writer.WriteIntAndCompress(bytes.Length);
            writer.WriteBytes(bytes);
            return this;
        }

        public Tlv Int(int id, int v) { return Field(id, w => w.WriteIntAndCompress(v)); }
        public Tlv Long(int id, long v) { return Field(id, w => w.WriteLongAndCompress(v)); }
        public Tlv Bool(int id, bool v) { return Field(id, w => w.WriteBool(v)); }
        public Tlv Str(int id, string v) { return Field(id, w => w.WriteString(v)); }
        /// <summary>
        /// A time goes on the wire as whole milliseconds since the Unix epoch, as a compressed
        /// long; e.g. one minute after the epoch is 60000.
        /// </summary>
        public Tlv Time(int id, DateTime utc) { return Field(id, w => w.WriteLongAndCompress((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds)); }
        /// <summary>
        /// Nests a whole message as one field's value, so Msg(1, Chat(...)) is field 1 holding a
        /// complete chat.
        /// </summary>
        public Tlv Msg(int id, Tlv m) { return Field(id, w => w.WriteBytes(m.Bytes)); }

        /// <summary>
        /// A list value is the item count followed by each item's length and bytes; e.g. two items
        /// write 2, then the first item's length and bytes, then the second's. With no items only a
        /// count of 0 is written.
        /// </summary>
        public Tlv List(int id, params Tlv[] items)
        {
            return Field(id, w =>
            {
                w.WriteIntAndCompress(items.Length);
                foreach (Tlv item in items)
                {
                    w.WriteIntAndCompress(item.Bytes.Length);
                    w.WriteBytes(item.Bytes);
                }
            });
        }

        public byte[] Bytes { get { return writer.ToArray(); } }
    }

    /// <summary>
    /// The frame is a zero module byte, the compressed protocol number, and then the body's fields
    /// with no length in front of them.
    /// </summary>
    private static void Receive(int protocol, Tlv body)
    {
        byte[] frame;
        using (Writer w = new Writer())
        {
            w.WriteByte(0);
            w.WriteIntAndCompress(protocol);
            w.WriteBytes(body.Bytes);
            frame = w.ToArray();
        }
        SocketNetPack pack = new SocketNetPack();
        pack.UnSerialize(frame);
        // Stops the test at the decode step if UnSerialize produced no message, instead of handing
        // an empty pack to the handler.
        Assert.NotNull(pack.baseMessageVo);
        ReceiveManager.Ins.ProcessProtocol(pack);
    }

    /// <summary>
    /// The base time for Chat's timestamps; only the minute offsets from it matter, because they
    /// set the time order of the history.
    /// </summary>
    private static readonly DateTime t0 = new DateTime(2026, 1, 1, 8, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Fields 1 type, 2 sender id, 3 name, 9 text and 10 time; a chat at minute 2 sorts before one
    /// at minute 10.
    /// </summary>
    private static Tlv Chat(int chatType, long roleId, string name, string text, int minute)
    {
        return new Tlv().Int(1, chatType).Long(2, roleId).Str(3, name).Str(9, text).Time(10, t0.AddMinutes(minute));
    }

    /// <summary>
    /// Keeps list order, so an assertion on the result checks the order of the messages as well as
    /// their content.
    /// </summary>
    private static List<string> Texts(List<ChatVo> list)
    {
        return list.Select(vo => vo.messageVo.sendText).ToList();
    }

    // the signed-in player (RoleMessageVo.UpdateInfo reads CurConfig 3221, the arena exp rate by level difference)
    private static void SignIn(int level = 1)
    {
        RoleData.Ins.Reset();   // a fresh sign-in, not a level-up of the last test's role
        // Role id 1 and the name me are the sender of the own-echo chats in the chat screen tests.
        RoleData.Ins.UpdateCurRole(new RoleMessageVo { roleid = 1, rolename = "me", camp = 1, level = level });
    }
    #endregion

    [Fact]
    public void GetChatsAddsTheHistoryOnceInTimeOrderAndOnlyPushedSystemChatsFeedTheMarquee()
    {
        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 5, "old", "pushed", 0)));
        // The chat screen is not open in this test, so a push leaves an unread red point.
        Assert.True(ChatData.Ins.HasRedPoint());

        Tlv history = new Tlv().List(1,
            Chat((int)EChatType.World, 1, "a", "second", 10),
            Chat((int)EChatType.World, 2, "b", "first", 2),
            Chat((int)EChatType.World, 5, "old", "pushed", 0),
            Chat((int)EChatType.System, 0, "", "old news", 1));
        List<string> announced = new List<string>();
        Action<ChatVo> listen = vo => announced.Add(vo.messageVo.sendText);
        ChatData.Ins.chatEnqueueDelegate += listen;
        Receive(600002, history);
        Receive(600002, history);   //asked again (chat socket reconnect): nothing twice
        ChatData.Ins.chatEnqueueDelegate -= listen;

        // Kept in time order, minutes 0, 2 and 10, with the pushed chat held once even though the
        // history repeats it.
        Assert.Equal(new[] { "pushed", "first", "second" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));
        // The delegate fires only for history chats not held already, in time order, and includes
        // the system chat at minute 1. The chat that was pushed earlier is not announced, and the
        // second receive announces nothing.
        Assert.Equal(new[] { "old news", "first", "second" }, announced);
        //history is not announced on the marquee, a pushed system message is
        Assert.Null(ChatData.Ins.MarqueeDequeue());
        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.System, 0, "", "city taken", 11)));
        Assert.Equal("city taken", ChatData.Ins.MarqueeDequeue().messageVo.sendText);
        Assert.Null(ChatData.Ins.MarqueeDequeue());
        //the marquee keeps the last five waiting (CurConfig 3106)
        for (int i = 1; i <= 7; i++)
        {
            Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.System, 0, "", "news " + i, 11 + i)));
        }
        // Seven pushes, news 1 to news 7, exceed the five kept, so news 1 and news 2 are dropped
        // and the first dequeue is news 3.
        Assert.Equal("news 3", ChatData.Ins.MarqueeDequeue().messageVo.sendText);
    }

    [Fact]
    public void BlacklistedPlayersChatsAreDroppedUntilRemoved()
    {
        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 9, "troll", "spam 1", 0)));
        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 8, "friend", "hi", 1)));

        // Blacklisting role 9 also removes its earlier chat from the world list, so only the
        // friend's chat is left.
        Receive(314004, new Tlv().Msg(1, new Tlv().Long(1, 9).Str(2, "troll")));
        Assert.True(ChatData.Ins.IsInBlacklist(9));
        Assert.Equal(new[] { "hi" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));

        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 9, "troll", "spam 2", 2)));
        // A new chat from a blacklisted sender is not stored at all.
        Assert.Equal(new[] { "hi" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));

        Receive(314006, new Tlv().Long(1, 9));
        // Removal is sent with the role id alone; after it, role 9's new chats are kept, while the
        // chat dropped earlier does not come back.
        Assert.False(ChatData.Ins.IsInBlacklist(9));
        Receive(600006, new Tlv().Msg(1, Chat((int)EChatType.World, 9, "troll", "sorry", 3)));
        Assert.Equal(new[] { "hi", "sorry" }, Texts(ChatData.Ins.GetChatVoList(EChatType.World)));

        //the list request replaces the whole blacklist
        Receive(314002, new Tlv().List(1, new Tlv().Long(1, 5).Str(2, "x"), new Tlv().Long(1, 6).Str(2, "y")));
        // The ids are sorted before comparing, so the order the blacklist keeps is not asserted.
        Assert.Equal(new long[] { 5, 6 }, ChatData.Ins.GetBlacklist().Select(b => b.roleId).OrderBy(id => id).ToArray());
    }

    [Fact]
    public void MeritRepliesAndPushesMergeOnlyTheFieldsSent()
    {
        // Field 1 is the level, 2 the progress (levelMerirt) and 3 whether credit can be claimed.
        Receive(309016, new Tlv().Msg(1, new Tlv().Int(1, 3).Int(2, 40).Bool(3, true)));
        MeritMessageVo merit = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
        Assert.Equal(3, merit.meritLevel);
        Assert.Equal(40, merit.levelMerirt);
        Assert.True(merit.canClaimCredit);

        //a push with the progress only keeps the level and the claim state
        Receive(308013, new Tlv().Msg(1, new Tlv().Int(2, 75)));
        Assert.Equal(3, MilitaryExploitsData.Ins.curMeritMessageVoInfo.meritLevel);
        Assert.Equal(75, MilitaryExploitsData.Ins.curMeritMessageVoInfo.levelMerirt);
        Assert.True(MilitaryExploitsData.Ins.curMeritMessageVoInfo.canClaimCredit);

        //claiming the credit turns it off
        Receive(309022, new Tlv().Msg(1, new Tlv().Bool(3, false)));
        // Only the claim state is checked after the claim reply, which sends field 3 alone.
        Assert.False(MilitaryExploitsData.Ins.curMeritMessageVoInfo.canClaimCredit);
    }

    [Fact]
    public void MeritAtTheLevelsCapIsFullAndTheBarOffersItsReward()
    {
        SignIn(10);
        // The cap is row 3's number times the level-10 row's military factor, truncated to int;
        // level 10 matches SignIn(10). E.g. a number of 100 and a factor of 1.5 give 150.
        int cap = (int)(ConfigManager.Ins.Get<MilitaryConfigVo>(3).number * ConfigManager.Ins.Get<PlayersLevelConfigVo>(10).military);
        MilitaryExploitsMediator bar = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>();
        bar.Open();
        try
        {
            CButton reward = bar.GetCom("(Button)btn_merit_reward") as CButton;
            Receive(309016, new Tlv().Msg(1, new Tlv().Int(1, 3).Int(2, cap - 1)));
            Assert.False(MilitaryExploitsData.Ins.IsMilitaryFull());
            Assert.False(reward.GetActive());
            // With the cap at 150 this label reads 149/150.
            Assert.Equal((cap - 1) + "/" + cap, (bar.GetCom("(Label)lbl_merit") as CLabel).Text);

            // A push carrying only the progress, now equal to the cap, makes the merit full and
            // shows the reward button.
            Receive(308013, new Tlv().Msg(1, new Tlv().Int(2, cap)));
            Assert.True(MilitaryExploitsData.Ins.IsMilitaryFull());
            Assert.True(reward.GetActive());
        }
        finally
        {
            bar.Close();
        }
    }

    [Fact]
    public void MilitaryTasksArePushedUpdatedDeletedAndLeaveWhenReceivedOrGivenUp()
    {
        // The first list sends tasks 1, 2 and 3. The second updates task 1 and sends task 2 with
        // field 101 set to 1, which takes task 2 off the list.
        Receive(308008, new Tlv().List(1,
            new Tlv().Int(1, 1).Int(2, 0).Int(3, 5).Int(4, 100),
            new Tlv().Int(1, 2).Int(2, 1).Int(3, 3),
            new Tlv().Int(1, 3).Int(2, 3).Int(3, 3)));
        Receive(308008, new Tlv().List(1,
            new Tlv().Int(1, 1).Int(2, 5),
            new Tlv().Int(1, 2).Int(101, 1)));

        List<MilitaryMessageVo> list = MilitaryExploitsData.Ins.GetMilitaryList();
        Assert.Equal(new[] { 1, 3 }, list.Select(m => m.id).ToArray());
        Assert.Equal(5, list[0].num);
        // Task 1 keeps coin 100 because the second message did not resend field 4.
        Assert.Equal(100, list[0].coin);

        // The 309014 reply for task 1 and the 309012 reply for task 3 each remove their task,
        // which together empties the list.
        Receive(309014, new Tlv().Int(1, 1).Msg(2, new Tlv().Int(1, 100)));
        Receive(309012, new Tlv().Int(1, 3));
        Assert.Empty(MilitaryExploitsData.Ins.GetMilitaryList());
    }

    [Fact]
    public void AchievementPushAndClaimReachAchieveData()
    {
        Receive(308047, new Tlv().Int(1, 2).List(2, new Tlv().Int(1, 901).Int(6, 1)));
        // A reference to the stored task is kept to check, after the claim, whether the handler
        // updated it in place or replaced it.
        TaskMessageVo pointTask = AchieveData.Ins.curAchivePointTasks.Single(t => t.taskId == 901);

        TaskMessageVo rewarded = null;
        Action<int, TaskMessageVo> onGet = (type, task) => rewarded = task;
        // Unhooked in finally so the singleton keeps no handler from this test, even when the
        // receive throws.
        AchieveData.Ins.OnGetRewards += onGet;
        try
        {
            Receive(331002, new Tlv().Int(1, 2).Msg(2, new Tlv().Int(1, 901).Int(6, 2)));
        }
        finally
        {
            AchieveData.Ins.OnGetRewards -= onGet;
        }
        // The handler stores a new object for task 901 rather than updating the old one. The old
        // reference keeps achieve 1, while the delegate's task and the one now stored are the same
        // new instance with achieve 2.
        Assert.Equal(1, pointTask.achieve);
        Assert.NotNull(rewarded);
        Assert.Equal(2, rewarded.achieve);
        Assert.Same(rewarded, AchieveData.Ins.curAchivePointTasks.Single(t => t.taskId == 901));
    }

    [Fact]
    public void BattleScreenTakesTheDispatchAndAngerRepliesOfItsScene()
    {
        //the battle items' CDs (param4, shipped Item rows) are read when the item bar opens
        GeneralData.Ins.UpdateTeam(new TeamMessageVo { generalTypes = new[] { 11, 0, 12 } });
        BattleMediator battle = MediatorManager.Ins.GetBaseMediator<BattleMediator>();
        battle.Open();
        try
        {
            List<ComponentBattleGeneralView> team = battle.GetCom("(Grid)grid_team").Items.OfType<ComponentBattleGeneralView>().ToList();
            // The grid's first three views follow generalTypes 11, 0 and 12; type 0 is an empty
            // slot.
            Assert.Equal(new[] { 11, 0, 12 }, team.Take(3).Select(v => v.generalType).ToArray());
            //empty slots can't be dispatched
            Assert.Equal(team.Select(v => v.generalType != 0).ToArray(), team.Select(v => v.btn_battle_army.GetEnable()).ToArray());

            //a dispatched general can't be sent again
            Receive(301012, new Tlv().Int(1, 11));
            // The dispatch reply for type 11 disables only that general's button.
            Assert.False(team[0].btn_battle_army.GetEnable());
            Assert.True(team[2].btn_battle_army.GetEnable());

            //tactics need the full anger of this scene; another scene's anger is not ours
            CButton tactics = battle.GetCom("(Button)btn_tactics_1") as CButton;
            int sceneId = BattleMgr.Ins.curSceneId;
            // Anger messages carry the scene id, the anger and the anger needed. At 50/100 the
            // tactic stays disabled and at 100/100 it is enabled, while another scene's 0/100
            // leaves it unchanged.
            Receive(399054, new Tlv().Int(1, sceneId).Int(2, 50).Int(3, 100));
            Assert.False(tactics.GetEnable());
            Receive(399054, new Tlv().Int(1, sceneId).Int(2, 100).Int(3, 100));
            Assert.True(tactics.GetEnable());
            Receive(399054, new Tlv().Int(1, sceneId + 1).Int(2, 0).Int(3, 100));
            Assert.True(tactics.GetEnable());
        }
        finally
        {
            battle.Close();
        }
    }

    [Fact]
    public void ChatUserInfoReplyFillsTheOpenRoleInfoOfThatPlayerOnly()
    {
        ChatRoleInfoMediator info = MediatorManager.Ins.GetBaseMediator<ChatRoleInfoMediator>();
        info.OpenAtPosition(new ChatVo(new ChatMessageVo { chatType = (int)EChatType.World, sendRoleId = 77, sendRoleName = "Liu Bei" }), Vector3.zero);
        try
        {
            CLabel level = info.GetCom("(Label)lbl_role_level") as CLabel;
            Assert.Equal("Liu Bei", (info.GetCom("(Label)lbl_role_name") as CLabel).Text);
            // The panel was opened for sender 77, so a reply for role 78 leaves the level empty;
            // the reply for 77 then fills level 30 and fighting 9000.
            Receive(600008, new Tlv().Long(1, 78).Int(2, 12).Int(3, 500));
            Assert.Equal(string.Empty, level.Text);
            Receive(600008, new Tlv().Long(1, 77).Int(2, 30).Int(3, 9000));
            Assert.Equal("30", level.Text);
            Assert.Equal("9000", (info.GetCom("(Label)lbl_role_fighting") as CLabel).Text);
        }
        finally
        {
            info.Close();
        }
    }

    [Fact]
    public void RoleDetailReplyOpensTheRoleIntroWithItsGenerals()
    {
        RoleIntroMediator intro = MediatorManager.Ins.GetBaseMediator<RoleIntroMediator>();
        // The role detail reply opens RoleIntroMediator on its own; no Open call comes before it.
        Receive(301028, new Tlv().Msg(1, new Tlv().Long(1, 77).Str(2, "Liu Bei").Int(3, 30).Int(6, (int)ENationCamp.shu)
            .List(9, new Tlv().Int(1, 11).Int(7, 1200), new Tlv().Int(1, 12).Int(7, 800))));
        try
        {
            Assert.True(intro.IsOpen);
            Assert.Equal("Liu Bei", (intro.GetCom("(Label)lbl_role_name") as CLabel).Text);
            Assert.Equal("蜀", (intro.GetCom("(Label)lbl_role_camp") as CLabel).Text);
            Assert.Equal(new[] { 11, 12 }, intro.GetCom("(ScrollPanel)spl_general").Items.OfType<ComponentRoleIntroGeneralView>().Select(v => v.generalDetailMessageVo.type).ToArray());
            // The fight points are the sum of the generals' field 7: 1200 + 800 = 2000.
            Assert.Equal("2000", (intro.GetCom("(Label)lbl_fight_point") as CLabel).Text);
        }
        finally
        {
            intro.Close();
        }
    }
}
