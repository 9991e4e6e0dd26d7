// Stand-in for the game's server: a console program serving the client's login, game and chat sockets on 127.0.0.1.
//
// Start:
//     dotnet run --project stubs/GameServer -- SCRIPT.json LOGINPORT GAMEPORT CHATPORT
// e.g. dotnet run --project stubs/GameServer -- stubs/GameServer/example.json 9001 9002 9003
// then type 127.0.0.1:9001 into the start screen's address field (StartMediator's inputIp).
//
// It speaks the client's own wire format (src's SocketNetPack framing and TLV codec): each frame is a 4-byte big-endian
// length and a payload; a request is [module byte][varint protocol][fields], a reply [0][varint protocol][fields], a field
// [varint id][varint length][value]. It prints every request it receives, decoded by the client's registrations
// (MvcManager.InitConnect): "[login] <- 100003 LoginSendVo { username: "testuser", pwd: "111111", ... }", and every
// message it sends: "[login] -> 100004 LoginMessageVo (93 bytes)".
//
// Typed on stdin:  push NAME   sends the script's push NAME;   pushes   lists them;   quit   stops.
//
// The script (JSON; // comments and trailing commas allowed) says what the server sends:
// {
//   "replies": {                      for each request protocol the client sends: the messages to send back, in order
//     "100003": [ MESSAGE, ... ],
//     "320001@1001020": [ MESSAGE, ... ]    a request carrying that guide step (its "step" field): these instead
//   },
//   "onConnect": {                    sent as soon as a client connects to that socket ("login", "game" or "chat")
//     "game": [ MESSAGE, ... ]
//   },
//   "pushes": {                       sent when "push NAME" is typed (in-process: StandInServer.Push(NAME))
//     "NAME": [ MESSAGE, ... ]        to every open connection of the message's "socket" (default "game")
//   }
// }
// MESSAGE = { "protocol": 100004, "socket": "game", "fields": { FIELD: VALUE, ... } }
//   protocol: a message protocol registered in MvcManager (AddConnect / AddMessageVo); its class gives the fields.
//   fields: by the message class's field names (public fields with [MessageMember(id)], and the inherited ret, curTime,
//     operate). Only the fields named are sent (a push may carry just what changed). VALUE by the field's C# type:
//     int/long/float/byte: a number; bool: true/false; string: text; int[], List<int>, string[] ...: a JSON array;
//     a message class (nested): an object of its fields; List<a message class>: an array of such objects;
//     DateTime: "now", "now+SECONDS" / "now-SECONDS", an ISO date "2026-01-01T08:00:00Z", or milliseconds since 1970 UTC.
//   In strings {loginPort}, {gamePort} and {chatPort} become the ports the server listens on, so a ServerMessageVo can
//   say "address": "127.0.0.1:{gamePort}" (the game and chat addresses the client connects to are those the script's
//   ServerMessageVo carries). "ret": N (not 0) makes a reply an error reply.
// Every message of the script is encoded once at start: an unknown field or a value of the wrong type stops the server
// with a message saying where.
//
// Example (example.json, beside this file): answers the app-info and login requests, the heartbeat, and has a push.
//   "replies": { "200001": [ { "protocol": 200002, "fields": { "curTime": "now" } } ] }
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int login, game, chat;
            if (args.Length != 4 || !int.TryParse(args[1], out login) || !int.TryParse(args[2], out game) || !int.TryParse(args[3], out chat))
            {
                Console.Error.WriteLine("usage: GameServer SCRIPT.json LOGINPORT GAMEPORT CHATPORT");
                return 2;
            }
            if (!Registry.LoadClientRegistrations())
                Console.Error.WriteLine("MvcManager is not in the build: requests print undecoded and replies cannot name fields");

            StandInServer server;
            try
            {
                server = new StandInServer(File.ReadAllText(args[0]), login, game, chat, Console.Out).Start();
            }
            catch (Exception e) when (e is FormatException || e is System.Text.Json.JsonException || e is IOException || e is System.Net.Sockets.SocketException)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                return 1;
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                if (words[0] == "pushes")
                    Console.WriteLine("pushes: " + string.Join(", ", server.PushNames));
                else if (words[0] == "push" && words.Length == 2)
                {
                    try { Console.WriteLine("push " + words[1] + ": " + server.Push(words[1]) + " message(s) sent"); }
                    catch (ArgumentException e) { Console.WriteLine(e.Message); }
                }
                else
                    Console.WriteLine("commands: push NAME | pushes | quit");
            }
            if (line == null)
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);   // stdin closed (run in the background): keep serving
            server.Dispose();
            return 0;
        }
    }
}
