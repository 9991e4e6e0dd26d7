/*
 * Tests the client network layer from end to end. Send value objects are serialized into
 * length-prefixed frames and read back with the server-side codec. Server frames built from JSON
 * are decoded into message value objects through ReceiveManager. Loopback sockets, either a raw
 * TcpListener or a StandInServer, carry frames while the test thread pumps NetManager.Update. The
 * static constructor registers the test protocol classes once, so all tests share them and the
 * allKinds receive. Each test that reads allKinds first records its count and looks only past it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using GameServer;
using LANDETOR.Net;
using TLVCodec;
using UnityEngine;
using Xunit;

// Protocol classes of these tests only, registered at ids the game does not use (9xxxxx for messages and receives;
// send VOs are keyed by type, their ids only choose the socket).
public class NetLoginSendVo : BaseSendVo
{
    [MessageMember(1)] public int camp;
}

/// <summary>
/// Holds one field of each kind the send path is tested with, including a nested message and a
/// string left null.
/// </summary>
public class NetGameSendVo : BaseSendVo
{
    [MessageMember(1)] public int i;
    [MessageMember(2)] public long l;
    [MessageMember(3)] public string s;
    [MessageMember(4)] public bool b;
    [MessageMember(5)] public List<int> list;
    [MessageMember(6)] public int[] arr;
    [MessageMember(7)] public string unset;
    [MessageMember(8)] public NetItemMessageVo item;
}

public class NetChatSendVo : BaseSendVo
{
    [MessageMember(1)] public string text;
}

public class NetItemMessageVo : BaseMessageVo
{
    [MessageMember(1)] public int id;
    [MessageMember(2)] public string name;
}

/// <summary>
/// Holds one field of each kind the decoder is tested with; absent starts at -3 so an untouched
/// field can be told from one set to its default.
/// </summary>
public class NetAllKindsMessageVo : BaseMessageVo
{
    [MessageMember(1)] public int i;
    [MessageMember(2)] public long l;
    [MessageMember(3)] public float f;
    [MessageMember(4)] public string s;
    [MessageMember(5)] public bool b;
    [MessageMember(6)] public DateTime t;
    [MessageMember(7)] public int[] ints;
    [MessageMember(8)] public long[] longs;
    [MessageMember(9)] public string[] strs;
    [MessageMember(10)] public float[] floats;
    [MessageMember(11)] public bool[] bools;
    [MessageMember(12)] public List<int> list;
    [MessageMember(13)] public List<NetItemMessageVo> items;
    [MessageMember(14)] public NetItemMessageVo item;
    [MessageMember(15)] public int absent = -3;
}

/// <summary>
/// Collects every message that reaches ProcessDataSuccess, which the error test shows is skipped
/// when the server sets a nonzero ret.
/// </summary>
public class NetRecordingReceive : BaseReceive
{
    /// <summary>
    /// Never cleared, so a shared instance grows across tests.
    /// </summary>
    public readonly List<BaseMessageVo> got = new List<BaseMessageVo>();

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        got.Add(baseMessageVo);
    }
}

[Collection("Game")]
public class NetTests
{
    /// <summary>
    /// Each send id is mapped to its own socket and module; the socket test asserts login, game and
    /// chat with modules 1, 2 and 6.
    /// </summary>
    const int LOGIN_SEND = 188881, GAME_SEND = 388881, CHAT_SEND = 688881;
    /// <summary>
    /// UNKNOWN is never registered, so frames carrying it cannot be decoded.
    /// </summary>
    const int ITEM = 988800, ALL_KINDS = 988801, UNKNOWN = 977777;
    /// <summary>
    /// Registered for ALL_KINDS, it receives each such message that arrives on a socket in any
    /// test.
    /// </summary>
    static readonly NetRecordingReceive allKinds = new NetRecordingReceive();

    /// <summary>
    /// Runs once, before the first test, and fills the process-wide ReceiveManager singleton.
    /// </summary>
    static NetTests()
    {
        ReceiveManager.Ins.AddSendVoProtocol(typeof(NetLoginSendVo), LOGIN_SEND);
        ReceiveManager.Ins.AddSendVoProtocol(typeof(NetGameSendVo), GAME_SEND);
        ReceiveManager.Ins.AddSendVoProtocol(typeof(NetChatSendVo), CHAT_SEND);
        ReceiveManager.Ins.AddProtocolMessageVo(ITEM, typeof(NetItemMessageVo));
        ReceiveManager.Ins.AddProtocolMessageVo(ALL_KINDS, typeof(NetAllKindsMessageVo));
        ReceiveManager.Ins.AddReceive(ALL_KINDS, allKinds);
        // Another test in the Game collection may already have made the Game object, so one is
        // created only when none exists.
        if (Game.Ins == null)
            new GameObject("Game").AddComponent<Game>();    // the start object, as the player makes it (Awake)
    }

    /// <summary>
    /// A frame is a 4-byte big-endian length followed by the payload. For the login frame,
    /// 00-00-00-0C gives 12, and the frame's 16 bytes minus 4 is also 12, so the assert passes and
    /// 12 bytes are returned.
    /// </summary>
    static byte[] Payload(byte[] frame)
    {
        int len = (frame[0] << 24) | (frame[1] << 16) | (frame[2] << 8) | frame[3];
        Assert.Equal(frame.Length - 4, len);
        return frame.Skip(4).ToArray();
    }

    /// <summary>
    /// Encodes the JSON fields the same way the server does, passing strings through unchanged.
    /// </summary>
    static byte[] ServerFrame(int protocol, string fieldsJson)
    {
        return Tlv.Frame(protocol, JsonDocument.Parse(fieldsJson).RootElement, s => s);
    }

    /// <summary>
    /// Decodes with the client's own UnSerialize, which fills protocol and baseMessageVo.
    /// </summary>
    static SocketNetPack Received(byte[] frame)
    {
        var pack = new SocketNetPack();
        pack.UnSerialize(Payload(frame));
        return pack;
    }

    /// <summary>
    /// Pumps for a fixed time without a stop condition, so a test can show that nothing has
    /// happened yet.
    /// </summary>
    static void PumpFor(int ms)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
        while (DateTime.UtcNow < end)
        {
            NetManager.Ins.Update();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// The condition is checked before each Update, so one that is already true returns at once;
    /// after 5 seconds the assert fails.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(5);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < end, "timed out");
            NetManager.Ins.Update();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void SendVo_EncodesTheWireFormat_AndDecodesBackOnTheServer()
    {
        // module byte 1 (login), varint protocol 188881, field 1 = -65 (sign-aware varint BF 7E), field 102 step = 0
        byte[] frame = new SocketNetPack { Vo = new NetLoginSendVo { camp = -65 } }.Serialize();
        Assert.Equal("00-00-00-0C-01-D1-87-17-41-42-BF-7E-E6-01-41-40", BitConverter.ToString(frame));

        var vo = new NetGameSendVo { i = -1, l = 1L << 40, s = "曹操 cao", b = true, list = new List<int> { 8192, -8193 }, arr = new[] { 0, 63, 64 },
            item = new NetItemMessageVo { id = 7, name = "z" } };
        byte module;
        int protocol;
        string text;
        // ReadRequest is the server-side reader, and text is its readable dump of the request,
        // checked below.
        var back = (NetGameSendVo)Tlv.ReadRequest(Payload(new SocketNetPack { Vo = vo }.Serialize()), out module, out protocol, out text);

        Assert.Equal(2, module);
        Assert.Equal(GAME_SEND, protocol);
        Assert.Equal(vo.i, back.i);
        Assert.Equal(vo.l, back.l);
        Assert.Equal(vo.s, back.s);
        Assert.True(back.b);
        Assert.Equal(vo.list, back.list);
        Assert.Equal(vo.arr, back.arr);
        Assert.Equal(7, back.item.id);                 // a message field is sent as its own fields
        Assert.Equal("z", back.item.name);
        Assert.Null(back.unset);                       // a null field is not sent
        Assert.DoesNotContain("unset", text);
        // Only the start is compared, because the dump goes on with arr and item.
        Assert.StartsWith("388881 NetGameSendVo { i: -1, l: 1099511627776, s: \"曹操 cao\", b: true, list: [8192, -8193]", text);
    }

    [Fact]
    public void MessageVo_EveryFieldKind_DecodesThroughReceiveManager()
    {
        var time = new DateTime(2026, 5, 1, 8, 30, 0, DateTimeKind.Utc);
        SocketNetPack pack = Received(ServerFrame(ALL_KINDS, @"{
            ""i"": -100, ""l"": -5000000000, ""f"": 1.5, ""s"": ""关羽"", ""b"": true, ""t"": ""2026-05-01T08:30:00Z"",
            ""ints"": [1, -1], ""longs"": [9000000000], ""strs"": [""a"", """"], ""floats"": [0.25], ""bools"": [true, false],
            ""list"": [3, 4], ""items"": [ { ""id"": 1, ""name"": ""x"" }, { ""id"": 2 } ], ""item"": { ""name"": ""y"" } }"));

        var vo = (NetAllKindsMessageVo)pack.baseMessageVo;
        Assert.Equal(ALL_KINDS, pack.protocol);
        Assert.Equal(-100, vo.i);
        Assert.Equal(-5000000000L, vo.l);
        Assert.Equal(1.5f, vo.f);
        Assert.Equal("关羽", vo.s);
        Assert.True(vo.b);
        // Converted to UTC so the comparison does not depend on the machine's time zone.
        Assert.Equal(time, vo.t.ToUniversalTime());
        Assert.Equal(new[] { 1, -1 }, vo.ints);
        Assert.Equal(new[] { 9000000000L }, vo.longs);
        Assert.Equal(new[] { "a", "" }, vo.strs);
        Assert.Equal(new[] { 0.25f }, vo.floats);
        Assert.Equal(new[] { true, false }, vo.bools);
        Assert.Equal(new List<int> { 3, 4 }, vo.list);
        Assert.Equal(new[] { 1, 2 }, vo.items.Select(x => x.id));
        Assert.Equal("x", vo.items[0].name);
        // A nested item whose name is not on the wire keeps a null name.
        Assert.Null(vo.items[1].name);
        Assert.Equal("y", vo.item.name);
        // a field not on the wire keeps its initial value and is not marked present (partial updates rely on it)
        Assert.Equal(-3, vo.absent);
        // ContainFieldInfo reports whether a field was on the wire, not whether it holds a value.
        Assert.True(vo.ContainFieldInfo("items"));
        Assert.False(vo.ContainFieldInfo("absent"));
        // The nested item marks only its own fields, and id was not sent for it.
        Assert.False(vo.item.ContainFieldInfo("id"));
    }

    [Fact]
    public void Receive_RetNotZero_ShowsTheErrorTip_AndSkipsProcessDataSuccess()
    {
        // the shipped ErrorCode table, as the update server serves it
        ConfigManager.Ins.Add("ErrorCode", System.IO.File.ReadAllText(System.IO.Path.Combine(Play.RepoRoot(), "config/windows/cfg1/config/ErrorCode.ab")));
        var receive = new NetRecordingReceive();

        // With ret nonzero, curTime still sets the server time, the tip text is looked up in the
        // ErrorCode config, and ProcessDataSuccess is skipped.
        receive.ProcessData(Received(ServerFrame(ALL_KINDS, @"{ ""ret"": 7, ""curTime"": ""2026-01-02T03:04:05Z"" }")));
        Assert.Empty(receive.got);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), Game.Ins.serverTime.ToUniversalTime());
        // Reads the tip mediator's private textQueue by reflection to see which tips are queued.
        var queue = (IEnumerable)typeof(TipMediator).GetField("textQueue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(MediatorManager.Ins.GetBaseMediator<TipMediator>());
        Assert.Contains("背包已满，请先清理背包", queue.Cast<TipTextVo>().Select(v => v.text));

        receive.ProcessData(Received(ServerFrame(UNKNOWN, "{}")));  // not decodable: nothing to process
        Assert.Empty(receive.got);
        // A frame without ret is processed, so the receive still works after the error and the
        // undecodable frame.
        receive.ProcessData(Received(ServerFrame(ALL_KINDS, @"{ ""i"": 1 }")));
        Assert.Single(receive.got);
    }

    [Fact]
    public void Socket_FrameSplitOverTwoReads_CoalescedFrames_AndAnUnknownProtocol()
    {
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            int before = allKinds.got.Count;
            SocketManager.Ins.ConnectGame("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                // The long string has to arrive whole even though its frame is split across two
                // writes.
                byte[] first = ServerFrame(ALL_KINDS, @"{ ""s"": """ + new string('a', 300) + @""", ""i"": 1 }");
                byte[] unknown = ServerFrame(UNKNOWN, "{}");
                byte[] second = ServerFrame(ALL_KINDS, @"{ ""i"": 2 }");

                // Three bytes are less than the 4-byte length prefix, so the client must buffer
                // the partial length before it can frame anything.
                stream.Write(first, 0, 3);                 // not even the whole length
                stream.Flush();
                PumpFor(100);
                Assert.Equal(before, allKinds.got.Count);
                byte[] rest = first.Skip(3).Concat(unknown).Concat(second).ToArray();
                stream.Write(rest, 0, rest.Length);        // the rest, an unknown protocol and one more frame at once

                // Exactly two messages must arrive: the unknown frame is dropped without
                // disturbing the frame after it.
                Pump(() => allKinds.got.Count == before + 2);
                var got = allKinds.got.Skip(before).Cast<NetAllKindsMessageVo>().ToList();
                Assert.Equal(new[] { 1, 2 }, got.Select(v => v.i));
                Assert.Equal(300, got[0].s.Length);
            }
        }
        finally
        {
            // The game socket belongs to the SocketManager singleton, and later tests connect it
            // again.
            SocketManager.Ins.socketGame.Dispose();
            listener.Stop();
        }
    }

    [Fact]
    public void SendSocket_ChoosesTheSocketByProtocolId_AndTheScriptedReplyReachesItsReceive()
    {
        // The script answers GAME_SEND with an ALL_KINDS frame whose s holds {gamePort}, which the
        // final assert shows is filled with the server's game port.
        string script = @"{ ""replies"": { """ + GAME_SEND + @""": [ { ""protocol"": " + ALL_KINDS + @", ""fields"": { ""s"": ""127.0.0.1:{gamePort}"" } } ] } }";
        using (StandInServer server = new StandInServer(script).Start())
        {
            int before = allKinds.got.Count;
            try
            {
                SocketManager.Ins.ConnectLogin(server.LoginAddress);
                NetManager.Ins.SendSocket(new NetLoginSendVo { camp = 2 });
                Request login = null;
                // A wait of 0 only polls, so Pump keeps calling Update between checks.
                Pump(() => (login = server.WaitFor(LOGIN_SEND, 0)) != null);

                SocketManager.Ins.ConnectGame("127.0.0.1:" + server.GamePort);
                SocketManager.Ins.ConnectChat("127.0.0.1:" + server.ChatPort);
                NetManager.Ins.SendSocket(new NetGameSendVo { i = 5 });
                NetManager.Ins.SendSocket(new NetChatSendVo { text = "hi" });
                Request game = null, chat = null;
                Pump(() => (game = server.WaitFor(GAME_SEND, 0)) != null && (chat = server.WaitFor(CHAT_SEND, 0)) != null);

                // Checks the socket name and the module byte as a pair for each send.
                Assert.Equal(new object[] { "login", (byte)1 }, new object[] { login.Socket, login.Module });
                Assert.Equal(new object[] { "game", (byte)2 }, new object[] { game.Socket, game.Module });
                Assert.Equal(new object[] { "chat", (byte)6 }, new object[] { chat.Socket, chat.Module });
                Assert.Equal(2, ((NetLoginSendVo)login.Vo).camp);
                Assert.Equal("hi", ((NetChatSendVo)chat.Vo).text);

                // The scripted reply to the game send comes back on the game socket and reaches
                // allKinds.
                Pump(() => allKinds.got.Count > before);
                Assert.Equal("127.0.0.1:" + server.GamePort, ((NetAllKindsMessageVo)allKinds.got[before]).s);
            }
            finally
            {
                SocketManager.Ins.socketLogin.Dispose();
                SocketManager.Ins.socketGame.Dispose();
                SocketManager.Ins.socketChat.Dispose();
            }
        }
    }

    [Fact]
    public void Heartbeat_GoesEveryTenSecondsOnTheGameSocket_OnceItsReplyCameBack()
    {
        // The script answers each heartbeat (200001) with 200002 carrying the current server time.
        string script = @"{ ""replies"": { ""200001"": [ { ""protocol"": 200002, ""fields"": { ""curTime"": ""now"" } } ] } }";
        using (StandInServer server = new StandInServer(script).Start())
        {
            try
            {
                SocketManager.Ins.ConnectGame("127.0.0.1:" + server.GamePort);
                // The first request only proves the game connection is up before the clock is
                // driven.
                NetManager.Ins.SendSocket(new NetGameSendVo());
                Pump(() => server.WaitFor(GAME_SEND, 0) != null);          // connected
                Func<int> beats = () => server.Received.Count(r => r.Protocol == 200001);

                SocketManager.Ins.socketGame.StartHeartBeat();
                // 9.5 s is under the 10 s interval, so no beat may be sent yet.
                PlayerLoop.Frame(9.5f);                                   // the frame loop's clock (Game pumps NetManager.Update in it)
                PumpFor(200);
                Assert.Equal(0, beats());
                // The extra second brings the total to 10.5 s, which crosses the interval and
                // sends the first beat.
                PlayerLoop.Frame(1f);
                Pump(() => beats() == 1);
                Assert.Equal("game", server.WaitFor(200001).Socket);

                // After the beat, pumping lets its reply arrive; a further 10.5 s then sends the
                // second beat.
                PumpFor(200);                                             // the reply re-arms it
                PlayerLoop.Frame(10.5f);
                Pump(() => beats() == 2);
            }
            finally
            {
                // The heartbeat is stopped before the socket is disposed.
                SocketManager.Ins.socketGame.StopHeart();
                SocketManager.Ins.socketGame.Dispose();
            }
        }
    }

    [Fact]
    public void ExampleScript_ARequestIsPrintedDecoded_AndAPushFillsItsDataClass()
    {
        string script = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "example.json"));
        var log = new System.IO.StringWriter();
        // Each decoded request is written to the log, which is checked below.
        using (StandInServer server = new StandInServer(script, 0, 0, 0, log).Start())
        {
            try
            {
                SocketManager.Ins.ConnectGame("127.0.0.1:" + server.GamePort);
                // A heartbeat request with default fields is printed as step: 0 in the log.
                NetManager.Ins.SendSocket(new HeartBeatSendVo());
                Pump(() => server.WaitFor(200001, 0) != null);
                Assert.Contains("[game] <- 200001 HeartBeatSendVo { step: 0 }", log.ToString());

                Assert.Equal(1, server.Push("mail"));          // 308005 PushMailDataMessageVo -> PushMailDataReceive -> EmailData
                Pump(() => EmailData.Ins.GetEmail(7) != null);
                Assert.Equal("Reinforcements", EmailData.Ins.GetEmail(7).messageVo.title);
                server.Push("mailRead");                        // only the changed field: merged into the mail held
                Pump(() => EmailData.Ins.GetEmail(7).messageVo.emailState == 1);
                // The title sent by the first push is kept, because fields missing from the
                // partial push are left unchanged.
                Assert.Equal("Reinforcements", EmailData.Ins.GetEmail(7).messageVo.title);
            }
            finally
            {
                SocketManager.Ins.socketGame.Dispose();
            }
        }
    }
}
