using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// A player in-process, as stubs/Player is one: the stand-in server from a script, Game driven frame by frame,
// the screens read, clicked and typed into through the NGUI stand-in.
public static class Play
{
    /// <summary>
    /// One frame at 30 frames per second.
    /// </summary>
    public const float FRAME = 1f / 30f;

    // the repository: above the test's output folder, or else above this source file (an artifacts path elsewhere)
    public static string RepoRoot([CallerFilePath] string source = null)
    {
        // The test output folder is tried first; the source file's folder covers builds whose
        // output lies outside the repository.
        foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
        {
            for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
            {
                if (File.Exists(Path.Combine(dir, "Game.slnx")))
                {
                    return dir;
                }
            }
        }
        throw new DirectoryNotFoundException("the repository (Game.slnx) is not above " + AppContext.BaseDirectory);
    }

    // a script of stubs/GameServer with the config tables at the repository's config/, and the extra script's
    // replies, pushes and onConnect messages added to (or put in place of) the file's
    public static string Script(string file, string extra = null)
    {
        string root = RepoRoot();
        // The script names config tables relative to the repository; an absolute path lets the
        // server find them from any working directory.
        string text = File.ReadAllText(Path.Combine(root, "stubs/GameServer", file))
            .Replace("file://config/", "file://" + root + "/config/");
        if (extra == null)
        {
            return text;
        }
        // Script files may hold comments and trailing commas.
        JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        JsonObject script = JsonNode.Parse(text, null, options).AsObject();
        foreach (KeyValuePair<string, JsonNode> part in JsonNode.Parse(extra, null, options).AsObject())
        {
            // A section only the extra script has is created before its entries are copied in.
            if (script[part.Key] == null)
            {
                script[part.Key] = new JsonObject();
            }
            foreach (KeyValuePair<string, JsonNode> entry in part.Value.AsObject())
            {
                // An entry replaces the file's entry of the same key. It is deep-cloned because a
                // JsonNode can have only one parent; a JSON null is kept as null.
                script[part.Key][entry.Key] = entry.Value == null ? null : entry.Value.DeepClone();
            }
        }
        return script.ToJsonString();
    }

    // the player's part sets the paths before any test makes a Game (BundleManager keeps them from its first use)
    [ModuleInitializer]
    internal static void SetPaths()
    {
        // A fresh temp folder per process, so persistent data never carries over from an earlier
        // run.
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Application.dataPath = Path.Combine(data, "Data");
        Application.persistentDataPath = Path.Combine(data, "PersistentData");
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Resources.path = Path.Combine(AppContext.BaseDirectory, "Resources");
    }

    // the start screen: the first Game of this process, or back to the start screen as the game's re-login does
    public static void StartGame()
    {
        // A new Game is made when none exists or when the start screen's mediator is gone;
        // otherwise it goes back to the start screen.
        if (Game.Ins == null || MediatorManager.Ins.GetBaseMediator<StartMediator>() == null)
        {
            new GameObject("Game").AddComponent<Game>();
        }
        else
        {
            ResInitMgr.Ins.RestartToStart();
        }
        Assert.True(Registry.LoadClientRegistrations(), "the server can't read MvcManager's registrations");
    }

    // the role of signin-again.json with other values; more adds fields (", \"name\": value")
    public static string Role(int level = 1, int gold = 100, string more = "", long exp = 0, int coin = 5000, int vipLevel = 0,
        int worldLevel = 1, int ironOre = 0)
    {
        // more is appended before the closing brace, so it must begin with a comma.
        return "{ \"roleid\": 20001, \"rolename\": \"曹操\", \"userid\": 10001, \"level\": " + level + ", \"exp\": " + exp
            + ", \"serverId\": 1, \"serverIndex\": 1, \"imageId\": 1, \"camp\": 1, \"coin\": " + coin + ", \"gold\": " + gold
            + ", \"food\": 3000, \"marble\": 200, \"ironOre\": " + ironOre + ", \"grain_capacity\": 10000, \"silver_capacity\": 10000,"
            + " \"marble_capacity\": 1000, \"createTime\": \"now\", \"vipLevel\": " + vipLevel + ", \"step\": 9999999,"
            + " \"worldLevel\": " + worldLevel + ", \"expTotalRate\": 100" + more + " }";
    }

    // the reply to entering the game (PlayerEnterSendVo 301001): that role in that scene, more adds fields of
    // PlayerEnterMessageVo (", \"name\": value")
    public static string Enter(string role, string more = "", int sceneId = 0)
    {
        // Returns a "key": value pair, not an object. Callers place it inside "{ \"replies\": {
        // ... } }".
        return "\"301001\": [ { \"protocol\": 301002, \"fields\": { \"curTime\": \"now\", \"sceneId\": " + sceneId + ","
            + " \"buildEventInfo\": { \"disposeEventCount\": 0, \"refreshEventCount\": 0, \"startRefreshEventTime\": \"now\","
            + " \"nextRefreshEventTime\": \"now+1800\", \"manualRefreshEventCount\": 0 },"
            + " \"role\": " + role + more + " } } ]";
    }

    // the reply to the player's data (PlayerDataReqSendVo 301003) as signin-again.json has it, with those activity
    // tasks and month cards and these fields added ("\"name\": value, ...")
    public static string PlayerData(string fields = "", string activityTasks = "[]", string monthCards = "[]")
    {
        // With no fields, no trailing comma is added.
        return "\"301003\": [ { \"protocol\": 301004, \"fields\": { \"curTime\": \"now\", \"storeInfos\": [], \"monthCards\": " + monthCards
            + ", \"activityTasks\": " + activityTasks + (fields.Length > 0 ? ", " + fields : "") + " } } ]";
    }

    // the stand-in server with that script (signin-again.json) and the extra script, its address typed into the start
    // screen and btn_Touch clicked (the client connects to the login server and checks its version and tables)
    public static StandInServer Touch(string extra = null, string file = "signin-again.json")
    {
        StartGame();
        StandInServer server = new StandInServer(Script(file, extra)).Start();
        Assert.True(RunUntil(() => Open<StartMediator>() != null), "the start screen did not open");
        Type("ip", server.LoginAddress);
        Click("btn_Touch");
        return server;
    }

    // the stand-in server with that script and the extra script, signed in up to the enter panel's click
    public static StandInServer EnterGame(string file, string extra = null)
    {
        StandInServer server = Touch(extra, file);
        Assert.True(RunUntil(() => Find("btn_login") != null), "the sign-in screen did not open");
        Type("input_account", "testuser");
        Click("btn_login");
        Assert.True(RunUntil(() => Find("go_enter") != null), "the enter panel did not show");
        Click("btn_enter");
        return server;
    }

    // the stand-in server with signin-again.json (an account whose role is on the server) and the extra script,
    // signed in up to the main city
    public static StandInServer SignIn(string extra = null)
    {
        StandInServer server = EnterGame("signin-again.json", extra);
        Assert.True(RunUntil(() => Open<MainMediator>() != null), "the main city did not open");
        return server;
    }

    // frames of 1/30 s until done, for at most that many seconds on the clock (the server answers on its own threads)
    public static bool RunUntil(Func<bool> done, float seconds = 15f)
    {
        // The deadline is wall clock, while each frame advances game time by FRAME.
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end)
            {
                return false;
            }
            PlayerLoop.Frame(FRAME);
            // The sleep gives the server's threads time to answer between frames.
            Thread.Sleep(5);
        }
        return true;
    }

    // frames of 1/30 s for that much game time: a player's pause between two taps
    public static void Wait(float seconds)
    {
        float end = Time.time + seconds;
        // Strictly greater, so at least the given seconds of game time pass.
        RunUntil(() => Time.time > end);
    }

    public static T Open<T>() where T : BaseMediator
    {
        T bm = MediatorManager.Ins.GetBaseMediator<T>();
        // A mediator that exists but is closed counts as not open.
        return bm != null && bm.IsOpen ? bm : null;
    }

    // the widget of that name the code has looked up in an open window (topmost first), with its items
    public static CGameObject Find(string name)
    {
        IList<BaseMediator> open = BaseMediator.OpenList;
        // OpenList runs from bottom to top, so it is walked backwards to find the topmost window
        // first.
        for (int i = open.Count - 1; i >= 0; i--)
        {
            CGameObject com = open[i].panel == null ? null : Find(open[i].panel, name);
            if (com != null)
            {
                return com;
            }
        }
        return null;
    }

    static CGameObject Find(CPanel panel, string name)
    {
        foreach (CGameObject com in panel.Coms)
        {
            // Inactive widgets are skipped. A list's items are searched depth-first before the
            // next widget.
            if (com.Go.name == name && com.Go.activeInHierarchy)
            {
                return com;
            }
            foreach (BaseComponentView item in com.Items)
            {
                CGameObject found = Find(item.panel, name);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    // as the player clicks: a frame with the mouse button down, then NGUI's click
    public static void Click(string name)
    {
        CGameObject com = Find(name);
        Assert.True(com != null, name + " is not on the screen");
        // The button is held for one frame before the click, as a real tap would be.
        Input.PressMouseButton(0);
        PlayerLoop.Frame(FRAME);
        Assert.True(UICamera.Click(com.Go), name + " can't be clicked");
    }

    public static void Type(string name, string text)
    {
        CGameObject com = Find(name);
        Assert.True(com != null, name + " is not on the screen");
        Assert.True(UICamera.Type(com.Go, text), name + " can't be typed into");
    }

    // the texts of every label in the open windows (the widgets, the items, the tips)
    public static List<string> ShownTexts()
    {
        List<string> texts = new List<string>();
        foreach (BaseMediator bm in BaseMediator.OpenList)
        {
            foreach (UILabel label in bm.panel.go.GetComponentsInChildren<UILabel>())
            {
                texts.Add(label.text);
            }
        }
        return texts;
    }

    public static string Text(string name)
    {
        CLabel label = Find(name) as CLabel;
        return label == null ? null : label.Text;
    }

    // a widget of the container's item (a list's row), or null
    public static CGameObject Item(string container, int index, string name)
    {
        CGameObject list = Find(container);
        if (list == null || list.Items.Count <= index)
        {
            return null;
        }
        return list.Items[index].panel.Coms.FirstOrDefault(c => c.Go.name == name);
    }

    // the texts of one label in each item of a list
    public static List<string> ItemTexts(string list, string label)
    {
        List<string> texts = new List<string>();
        // The list must be on screen; a widget of that name must be a CLabel.
        foreach (BaseComponentView view in Find(list).Items)
        {
            foreach (CGameObject com in view.panel.Coms)
            {
                if (com.Go.name == label)
                {
                    texts.Add(((CLabel)com).Text);
                }
            }
        }
        return texts;
    }
}
