// Stand-in game server: the login, game and chat sockets on 127.0.0.1, answering from a script (format: Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>A request the server received, decoded.</summary>
    public sealed class Request
    {
        public string Socket;      // login, game or chat
        public byte Module;        // the client's module byte (1 login, 0 heartbeat, 2 game, 6 chat)
        public int Protocol;
        public BaseSendVo Vo;      // null when the protocol is not registered
        public string Text;        // "100003 LoginSendVo { username: "testuser", ... }"
        public override string ToString() { return "[" + Socket + "] " + Text; }
    }

    /// <summary>
    /// The stand-in server. Start() listens on the three ports (0 = a free port; the bound ports are LoginPort, GamePort,
    /// ChatPort) and answers from the script. In-process use: new StandInServer(scriptJson).Start(), then read Received or
    /// WaitFor(protocol). The client's registrations (MvcManager.InitConnect, or a test's own) must be in ReceiveManager.Ins.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        public static readonly string[] Sockets = { "login", "game", "chat" };

        readonly JsonDocument script;
        readonly TextWriter log;
        readonly TcpListener[] listeners = new TcpListener[3];
        readonly List<Connection> connections = new List<Connection>();
        readonly List<Request> received = new List<Request>();
        volatile bool stopped;

        public int LoginPort { get { return Port(0); } }
        public int GamePort { get { return Port(1); } }
        public int ChatPort { get { return Port(2); } }
        public string LoginAddress { get { return "127.0.0.1:" + LoginPort; } }

        public StandInServer(string scriptJson, int loginPort = 0, int gamePort = 0, int chatPort = 0, TextWriter log = null)
        {
            script = JsonDocument.Parse(scriptJson, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            this.log = log ?? TextWriter.Null;
            int[] ports = { loginPort, gamePort, chatPort };
            for (int i = 0; i < 3; i++)
                listeners[i] = new TcpListener(IPAddress.Loopback, ports[i]);
        }

        int Port(int i) { return ((IPEndPoint)listeners[i].LocalEndpoint).Port; }

        public StandInServer Start()
        {
            foreach (TcpListener l in listeners) l.Start();
            Check();
            for (int i = 0; i < 3; i++)
            {
                int kind = i;
                Background(() => Accept(kind));
                Log("listening: " + Sockets[i] + " 127.0.0.1:" + Port(i));
            }
            return this;
        }

        /// <summary>All requests received so far, in order.</summary>
        public List<Request> Received { get { lock (received) return received.ToList(); } }

        /// <summary>The first request of this protocol received (waiting up to timeoutMs for it), or null.</summary>
        public Request WaitFor(int protocol, int timeoutMs = 5000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (received)
            {
                while (true)
                {
                    Request r = received.FirstOrDefault(q => q.Protocol == protocol);
                    if (r != null) return r;
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0) return null;
                    Monitor.Wait(received, left);
                }
            }
        }

        /// <summary>The names of the script's pushes.</summary>
        public IEnumerable<string> PushNames
        {
            get
            {
                JsonElement pushes;
                return script.RootElement.TryGetProperty("pushes", out pushes) ? pushes.EnumerateObject().Select(p => p.Name).ToList() : new List<string>();
            }
        }

        /// <summary>Sends the script's push of this name to every open connection of the socket it names; returns how many frames went out.</summary>
        public int Push(string name)
        {
            JsonElement pushes, messages;
            if (!script.RootElement.TryGetProperty("pushes", out pushes) || !pushes.TryGetProperty(name, out messages))
                throw new ArgumentException("the script has no push '" + name + "'");
            int sent = 0;
            foreach (JsonElement m in messages.EnumerateArray())
            {
                JsonElement s;
                string socket = m.TryGetProperty("socket", out s) ? s.GetString() : "game";
                foreach (Connection c in Open().Where(c => c.kind == socket))
                {
                    c.Send(m);
                    sent++;
                }
            }
            return sent;
        }

        public void Dispose()
        {
            stopped = true;
            foreach (TcpListener l in listeners) l.Stop();
            foreach (Connection c in Open()) c.Close();
        }

        List<Connection> Open() { lock (connections) return connections.Where(c => !c.closed).ToList(); }

        // every message of the script encodes (names real fields with values of their types), so a slip shows at start
        void Check()
        {
            JsonElement root = script.RootElement, part;
            var all = new List<JsonElement>();
            foreach (string section in new[] { "replies", "onConnect", "pushes" })
                if (root.TryGetProperty(section, out part))
                    foreach (JsonProperty p in part.EnumerateObject())
                        all.AddRange(p.Value.EnumerateArray());
            foreach (JsonElement m in all)
                Encode(m);
        }

        byte[] Encode(JsonElement m)
        {
            JsonElement p, fields;
            if (!m.TryGetProperty("protocol", out p)) throw new FormatException("a script message without \"protocol\": " + m.GetRawText());
            m.TryGetProperty("fields", out fields);
            return Tlv.Frame(p.GetInt32(), fields, Expand);
        }

        string Expand(string s)
        {
            return s.Replace("{loginPort}", LoginPort.ToString()).Replace("{gamePort}", GamePort.ToString()).Replace("{chatPort}", ChatPort.ToString());
        }

        void Log(string line)
        {
            lock (log)
            {
                log.WriteLine(line);
                log.Flush();
            }
        }

        static void Background(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        void Accept(int kind)
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = listeners[kind].AcceptTcpClient(); }
                catch (Exception) { return; }    // stopped
                var c = new Connection(this, Sockets[kind], client);
                lock (connections) connections.Add(c);
                Log("[" + c.kind + "] client connected " + client.Client.RemoteEndPoint);
                Background(c.Run);
            }
        }

        void OnRequest(Connection c, byte[] payload)
        {
            var r = new Request { Socket = c.kind };
            try
            {
                r.Vo = Tlv.ReadRequest(payload, out r.Module, out r.Protocol, out r.Text);
            }
            catch (Exception e)
            {
                r.Text = "undecodable request (" + e.Message + "): " + BitConverter.ToString(payload);
            }
            Log("[" + c.kind + "] <- " + r.Text);
            lock (received)
            {
                received.Add(r);
                Monitor.PulseAll(received);
            }

            JsonElement replies, messages;
            // a request carrying a guide step (BaseSendVo.step) is answered by "PROTOCOL@STEP" when the script has it
            if (script.RootElement.TryGetProperty("replies", out replies) && ((r.Vo != null && r.Vo.step != 0
                && replies.TryGetProperty(r.Protocol + "@" + r.Vo.step, out messages)) || replies.TryGetProperty(r.Protocol.ToString(), out messages)))
            {
                foreach (JsonElement m in messages.EnumerateArray())
                    c.Send(m);
            }
            else
            {
                Log("[" + c.kind + "]    (no reply for " + r.Protocol + " in the script)");
            }
        }

        void OnConnect(Connection c)
        {
            JsonElement onConnect, messages;
            if (script.RootElement.TryGetProperty("onConnect", out onConnect) && onConnect.TryGetProperty(c.kind, out messages))
                foreach (JsonElement m in messages.EnumerateArray())
                    c.Send(m);
        }

        sealed class Connection
        {
            readonly StandInServer server;
            public readonly string kind;
            readonly TcpClient client;
            readonly NetworkStream stream;
            public volatile bool closed;

            public Connection(StandInServer server, string kind, TcpClient client)
            {
                this.server = server;
                this.kind = kind;
                this.client = client;
                stream = client.GetStream();
            }

            public void Run()
            {
                try
                {
                    server.OnConnect(this);
                    byte[] head = new byte[4];
                    while (!server.stopped)
                    {
                        if (!ReadFull(head)) break;
                        int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                        if (length < 0) throw new IOException("negative frame length " + length);
                        byte[] payload = new byte[length];
                        if (!ReadFull(payload)) break;
                        server.OnRequest(this, payload);
                    }
                }
                catch (Exception e)
                {
                    if (!server.stopped) server.Log("[" + kind + "] connection error: " + e.Message);
                }
                Close();
                server.Log("[" + kind + "] client disconnected");
            }

            bool ReadFull(byte[] buffer)
            {
                int got = 0;
                while (got < buffer.Length)
                {
                    int n = stream.Read(buffer, got, buffer.Length - got);
                    if (n <= 0) return false;
                    got += n;
                }
                return true;
            }

            public void Send(JsonElement m)
            {
                byte[] frame = server.Encode(m);
                lock (this)
                {
                    if (closed) return;
                    try { stream.Write(frame, 0, frame.Length); }
                    catch (Exception e) { closed = true; server.Log("[" + kind + "] send failed: " + e.Message); return; }
                }
                JsonElement p;
                m.TryGetProperty("protocol", out p);
                Type t = Registry.MessageVo(p.GetInt32());
                server.Log("[" + kind + "] -> " + p.GetInt32() + " " + (t == null ? "(not registered)" : t.Name) + " (" + frame.Length + " bytes)");
            }

            public void Close()
            {
                lock (this)
                {
                    closed = true;
                    client.Close();
                }
            }
        }
    }
}
