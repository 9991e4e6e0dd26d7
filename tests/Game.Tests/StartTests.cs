using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// The start path in-process: the stand-in server with stubs/GameServer/signin.json, Game driven frame by frame,
// the screens clicked and typed into through the NGUI stand-in, as a player does with stubs/Player.
[Collection("Game")]
public class StartTests
{
    const float FRAME = 1f / 30f;

    // the repository: above the test's output folder, or else above this source file (an artifacts path elsewhere)
    static string RepoRoot([CallerFilePath] string source = null)
    {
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

    // frames of 1/30 s until done, for at most that many seconds on the clock (the server answers on its own threads)
    static bool RunUntil(Func<bool> done, float seconds = 15f)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end)
            {
                return false;
            }
            PlayerLoop.Frame(FRAME);
            Thread.Sleep(5);
        }
        return true;
    }

    static T Open<T>() where T : BaseMediator
    {
        T bm = MediatorManager.Ins.GetBaseMediator<T>();
        return bm != null && bm.IsOpen ? bm : null;
    }

    // the widget of that name the code has looked up in an open window (topmost first), with its items
    static CGameObject Find(string name)
    {
        IList<BaseMediator> open = BaseMediator.OpenList;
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

    static void Click(string name)
    {
        CGameObject com = Find(name);
        Assert.True(com != null, name + " is not on the screen");
        Assert.True(UICamera.Click(com.Go), name + " can't be clicked");
    }

    static void Type(string name, string text)
    {
        CGameObject com = Find(name);
        Assert.True(com != null, name + " is not on the screen");
        Assert.True(UICamera.Type(com.Go, text), name + " can't be typed into");
    }

    // the texts of every label in the open windows (the widgets, the items, the tips)
    static List<string> ShownTexts()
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

    static string Text(string name)
    {
        CLabel label = Find(name) as CLabel;
        return label == null ? null : label.Text;
    }

    [Fact]
    public void NewAccountCreatesRoleAndCampThenSignsInAgainStraightToMainCity()
    {
        string root = RepoRoot();
        string script = File.ReadAllText(Path.Combine(root, "stubs/GameServer/signin.json"))
            .Replace("file://config/", "file://" + root + "/config/");
        string data = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
        if (Game.Ins == null || MediatorManager.Ins.GetBaseMediator<StartMediator>() == null)
        {
            // the first Game of this process: the player's part (stubs/Player) sets the paths, then the game starts
            Application.dataPath = Path.Combine(data, "Data");
            Application.persistentDataPath = Path.Combine(data, "PersistentData");
            Application.streamingAssetsPath = Path.Combine(root, "stubs/Player/StreamingAssets");
            // Game.Awake registers the protocols (MvcManager.InitConnect); the in-process server reads the same registrations
            new GameObject("Game").AddComponent<Game>();
        }
        else
        {
            // another test of this process started the game: back to the start screen, as the game's re-login does
            ResInitMgr.Ins.RestartToStart();
        }
        Assert.True(Registry.LoadClientRegistrations(), "the server can't read MvcManager's registrations");
        using (StandInServer server = new StandInServer(script).Start())
        {
            Assert.True(RunUntil(() => Open<StartMediator>() != null), "the start screen did not open");

            Type("ip", server.LoginAddress);
            Click("btn_Touch");
            Assert.True(RunUntil(() => Open<LoginMediator>() != null && Find("btn_login") != null), "the sign-in screen did not open");

            // no account name: LoginMediator's own check answers, nothing is sent
            Type("input_account", string.Empty);
            Click("btn_login");
            Assert.True(RunUntil(() => ShownTexts().Contains("请输入账号")), "no tip");
            Assert.Null(server.WaitFor(100003, 300));

            Type("input_account", "newuser");
            Type("input_password", "111111");
            Click("btn_login");
            Assert.Equal("newuser", ((LoginSendVo)server.WaitFor(100003).Vo).username);
            // the login reply shows the enter panel (LoginMediator.LoginSuccess)
            Assert.True(RunUntil(() => Find("go_enter") != null), "the enter panel did not show");
            Click("btn_enter");

            Assert.True(RunUntil(() => Open<RoleCreateMediator>() != null), "the create-role screen did not open");
            // no name: a tip, nothing sent; a name over 12 (a Chinese character counts 2) is cut as it is typed
            Type("input_name", string.Empty);
            Click("btn_create");
            Assert.True(RunUntil(() => ShownTexts().Contains("请输入名字")), "no tip for an empty name");
            Assert.Null(server.WaitFor(301021, 200));
            Type("input_name", "一二三四五六七");
            Assert.Equal("一二三四五六", ((CInput)Find("input_name")).Text);
            Type("input_name", "曹操");
            Click("btn_create");
            PlayerCreateSendVo create = (PlayerCreateSendVo)server.WaitFor(301021).Vo;
            Assert.Equal("曹操", create.rolename);
            Assert.Equal(10001, create.userid);

            Assert.True(RunUntil(() => Open<CampSelectMediator>() != null), "the camp screen did not open");
            Click("cb_wei");
            Click("btn_select");
            Assert.Equal(1, ((PlayerCampSendVo)server.WaitFor(301017).Vo).camp);

            Assert.True(RunUntil(() => Open<MainMediator>() != null), "the main city did not open");
            Assert.Equal("曹操", Text("lbl_player_name"));
            Assert.Equal("5000", Text("lbl_coin_num"));
            Assert.Null(Open<RoleCreateMediator>());
        }

        // sign in again (the player's info: re-login), now on a server that knows the role: straight to the main city
        string again = File.ReadAllText(Path.Combine(root, "stubs/GameServer/signin-again.json"))
            .Replace("file://config/", "file://" + root + "/config/");
        using (StandInServer server = new StandInServer(again).Start())
        {
            Click("btn_player_portrait");
            Assert.True(RunUntil(() => Find("btn_reLogin") != null), "no re-login button");
            Click("btn_reLogin");
            Assert.True(RunUntil(() => Open<StartMediator>() != null && Open<MainMediator>() == null), "the start screen did not open again");
            Type("ip", server.LoginAddress);
            Click("btn_Touch");
            Assert.True(RunUntil(() => Find("go_login") != null), "the sign-in screen did not open again");
            Click("btn_login");
            Assert.True(RunUntil(() => Find("go_enter") != null), "the enter panel did not show");
            Click("btn_enter");
            Assert.True(RunUntil(() => Open<MainMediator>() != null), "the main city did not open");
            Assert.Equal("曹操", Text("lbl_player_name"));
            Assert.Null(server.WaitFor(301021, 100));
            Assert.Null(server.WaitFor(301017, 100));
        }
        if (Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void ServerTimeRunsOnFromTheLastMessageAndMidnightCallsTheDayDelegateOnce()
    {
        if (Game.Ins == null || MediatorManager.Ins.GetBaseMediator<StartMediator>() == null)
        {
            new GameObject("Game").AddComponent<Game>();
        }
        int days = 0;
        System.Action count = () => days++;
        Game.Ins.CheckAcrossDayDelegate += count;
        try
        {
            PlayerLoop.Frame(FRAME);    // the day the game last saw is today
            DateTime beforeMidnight = DateTime.Today.AddDays(1).AddSeconds(-0.5);
            Game.Ins.serverTime = beforeMidnight;
            Assert.Equal(0, days);
            for (int i = 0; i < 30; i++)
            {
                PlayerLoop.Frame(FRAME);
            }
            Assert.Equal(1, days);
            Assert.InRange((Game.Ins.serverTime - beforeMidnight).TotalSeconds, 0.9, 1.1);
        }
        finally
        {
            Game.Ins.CheckAcrossDayDelegate -= count;
        }
    }
}
