using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;
using static Play;

// The start path in-process: the stand-in server with stubs/GameServer/signin.json, Game driven frame by frame,
// the screens clicked and typed into through the NGUI stand-in, as a player does with stubs/Player.
[Collection("Game")]
public class StartTests
{
    /// <summary>
    /// Creates a new account, role and camp on the first sign-in. Then signs in again against a
    /// script that already has the role and expects the main city directly.
    /// </summary>
    [Fact]
    public void NewAccountCreatesRoleAndCampThenSignsInAgainStraightToMainCity()
    {
        StartGame();
        using (StandInServer server = new StandInServer(Script("signin.json")).Start())
        {
            Assert.True(RunUntil(() => Open<StartMediator>() != null), "the start screen did not open");

            Type("ip", server.LoginAddress);
            Click("btn_Touch");
            Assert.True(RunUntil(() => Open<LoginMediator>() != null && Find("btn_login") != null), "the sign-in screen did not open");

            // no account name: LoginMediator's own check answers, nothing is sent
            Type("input_account", string.Empty);
            Click("btn_login");
            // The tip shows with an empty account name; the short wait after it must see no 100003
            // request at all.
            Assert.True(RunUntil(() => ShownTexts().Contains("请输入账号")), "no tip");
            Assert.Null(server.WaitFor(100003, 300));

            Type("input_account", "newuser");
            Type("input_password", "111111");
            Click("btn_login");
            // The request 100003 carries the typed account name, so this is also the first point
            // where the client reached the login address typed at "ip".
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
            // Seven Chinese characters count 14 against the limit of 12, so the field keeps the
            // first six (6 × 2 = 12).
            Type("input_name", "一二三四五六七");
            Assert.Equal("一二三四五六", ((CInput)Find("input_name")).Text);
            Type("input_name", "曹操");
            Click("btn_create");
            PlayerCreateSendVo create = (PlayerCreateSendVo)server.WaitFor(301021).Vo;
            Assert.Equal("曹操", create.rolename);
            // userid comes from the login reply in signin.json, not from anything typed.
            Assert.Equal(10001, create.userid);

            Assert.True(RunUntil(() => Open<CampSelectMediator>() != null), "the camp screen did not open");
            Assert.Equal("200", Text("lbl_camp_award_num"));    // the recommended camp's reward: 200 silver
            Click("cb_wei");
            Click("btn_select");
            // Ticking cb_wei must send camp 1, whatever the recommended camp was.
            Assert.Equal(1, ((PlayerCampSendVo)server.WaitFor(301017).Vo).camp);

            Assert.True(RunUntil(() => Open<MainMediator>() != null), "the main city did not open");
            Assert.Equal("曹操", Text("lbl_player_name"));
            Assert.Equal("5000", Text("lbl_coin_num"));
            // Once the main city is open, the create-role screen must already be closed.
            Assert.Null(Open<RoleCreateMediator>());
        }

        // sign in again (the player's info: re-login), now on a server that knows the role: straight to the main city
        using (StandInServer server = new StandInServer(Script("signin-again.json")).Start())
        {
            Click("btn_player_portrait");
            Assert.True(RunUntil(() => Find("btn_reLogin") != null), "no re-login button");
            Click("btn_reLogin");
            // Requiring MainMediator to be gone proves the re-login left the main city, rather
            // than finding a start screen that is still open.
            Assert.True(RunUntil(() => Open<StartMediator>() != null && Open<MainMediator>() == null), "the start screen did not open again");
            Type("ip", server.LoginAddress);
            Click("btn_Touch");
            Assert.True(RunUntil(() => Find("go_login") != null), "the sign-in screen did not open again");
            Click("btn_login");
            Assert.True(RunUntil(() => Find("go_enter") != null), "the enter panel did not show");
            Click("btn_enter");
            Assert.True(RunUntil(() => Open<MainMediator>() != null), "the main city did not open");
            Assert.Equal("曹操", Text("lbl_player_name"));
            // On the second sign-in neither the create-role request nor the camp request may be
            // sent.
            Assert.Null(server.WaitFor(301021, 100));
            Assert.Null(server.WaitFor(301017, 100));
        }
    }

    // sim mode (the start screen's 模拟模式): no server, the packaged tables load, and the sign-in screen's sim branch
    // enters battlefield 1, with the defenders' city wall, and closes itself; the battle opens the general panel
    // (TestMediator), and a general's click puts it on the field for the camp chosen (蜀: the attackers at 19,27, 魏: the
    // defenders at 14,9). Their behaviour trees (Resources/tree) run them: 赵云 alone goes for the wall, which shoots him;
    // 周泰 comes out and the two fight until one falls. A restart (the SDK's logout) goes straight back to the battle
    [Fact]
    public void SimModeGeneralsFightItOutUnderTheWallAndARestartEntersAgain()
    {
        StartGame();
        try
        {
            Assert.True(RunUntil(() => Open<StartMediator>() != null), "the start screen did not open");
            Click("server4");
            Click("btn_Touch");
            Assert.True(RunUntil(() => Open<BattleMediator>() != null), "the battle did not open");
            Assert.Null(Open<LoginMediator>());
            // Sim mode enters battlefield 1 with only the defenders' city wall on it, before any
            // general is placed.
            Assert.Equal(1, Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.id);
            Assert.Equal(EGroupCamp.def, Assert.IsType<CityWall>(Assert.Single(Battlefield.Ins.GetListCreature())).eGroupCamp);

            Assert.NotNull(Open<TestMediator>());
            List<ComponentHandbookView> generals = Find("spl_test").Items.OfType<ComponentHandbookView>().ToList();
            Click("cb_shu");
            // UICamera.Click returns true only when the click reached the button.
            Assert.True(UICamera.Click(generals.Single(v => v.leaderConfigVo.name == "赵云").btn_general.Go));
            Creature zhao = Battlefield.Ins.GetListCreature().Single(c => c is Leader);
            Assert.Equal(EBattleCamp.player_atk, zhao.eBattleCamp);
            // The born point may vary up to 3 rows either side of row 27.
            Assert.InRange(zhao.bornPoint.y, 27 - 3, 27 + 3);
            int full = zhao.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
            // Health is read before the wall can act, so any drop means the wall hit him.
            Assert.True(RunUntil(() => zhao.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH) < full), "the wall did not shoot");
            Assert.InRange(zhao.navInfo.currentPoint.y, 12, 12 + 6);    // under the wall (row 12)

            Click("cb_wei");
            Click("btn_general");
            Creature zhou = Battlefield.Ins.GetListCreature().Single(c => c is Leader && c != zhao);
            Assert.Equal(("周泰", EGroupCamp.def), (zhou.creatureConfigVo.name, zhou.eGroupCamp));
            // Fights take longer than the other waits, hence the larger limit of 30.
            Assert.True(RunUntil(() => !zhou.IsAlive() || !zhao.IsAlive(), 30), "nobody fell");
            Assert.Equal(0, zhou.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH));
            Assert.True(zhou.IsCreatureStateType(CreatureStateType.dead));    // dead at once: a further blow plays no second death
            // 周泰 left his born point, so he came out of the gate to fight rather than dying where
            // he stood.
            Assert.NotEqual(zhou.bornPoint, zhou.navInfo.currentPoint);
            Assert.True(zhao.IsAlive());
            // Worked example: with full = 1000, 赵云 ends with at most 790, which means at least one
            // blow of 210, and with at least 1.
            Assert.InRange(zhao.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH), 1, full - 210);    // 周泰 struck back (210 a blow)

            // A second StartGame while sim is still set stands for the SDK's logout and restart.
            StartGame();
            Assert.True(RunUntil(() => Open<TestMediator>() != null && Find("btn_general") != null), "sim mode did not enter again");
            // The restarted battle holds only the wall again; neither general carries over.
            Assert.IsType<CityWall>(Assert.Single(Battlefield.Ins.GetListCreature()));
        }
        finally
        {
            // Restored even when an assertion fails, so later tests in the "Game" collection start
            // on the editor server with sim off.
            Game.Ins.eServerID = EServerID.EDITOR;
            Game.Ins.SetSim(false);
        }
    }

    // a file asked for in the frame its loader finished it (the loader unloads a frame later) loads again and calls back,
    // also after a restart's ReleaseAll: joined to the finished request it never did, and a restart in sim mode, whose
    // start screen loads the tables at once, hung on the start screen
    [Fact]
    public void AFileAskedForAsItsLoaderFinishesItLoadsAgain()
    {
        StartGame();
        string first = null;
        string again = null;
        BundleManager.Ins.LoadConfig("config/Achieve", (name, asset) => first = asset.ToString());
        Assert.True(RunUntil(() => first != null), "the table did not load");
        // ReleaseAll(true) runs between the two loads, so the second request must start a fresh
        // load instead of joining the finished one.
        BundleManager.Ins.ReleaseAll(true);
        BundleManager.Ins.LoadConfig("config/Achieve", (name, asset) => again = asset.ToString());
        Assert.True(RunUntil(() => again != null), "the second load never called back");
        Assert.Equal(first, again);
    }

    // a texture the build does not ship (the login screen's) calls back with no asset, as its callers expect
    [Fact]
    public void AMissingLocalFileCallsBackWithNoAsset()
    {
        StartGame();
        bool called = false;
        UnityEngine.Object got = null;
        BundleManager.Ins.LoadTexture("texture/vest/login", (name, asset) => { called = true; got = asset; });
        Assert.True(RunUntil(() => called), "the load never called back");
        Assert.Null(got);
    }

    [Fact]
    public void ServerTimeRunsOnFromTheLastMessageAndMidnightCallsTheDayDelegateOnce()
    {
        // The Game is created only once per process and is replaced when the start screen is not
        // registered.
        if (Game.Ins == null || MediatorManager.Ins.GetBaseMediator<StartMediator>() == null)
        {
            new GameObject("Game").AddComponent<Game>();
        }
        int days = 0;
        System.Action count = () => days++;
        // Removed again in finally, so other tests never count days through this delegate.
        Game.Ins.CheckAcrossDayDelegate += count;
        try
        {
            // This frame records today as the day last seen; without it the first frame after the
            // jump could count a day of its own.
            PlayerLoop.Frame(FRAME);    // the day the game last saw is today
            // Set 0.5 s before midnight so the frames below cross it part way through.
            DateTime beforeMidnight = DateTime.Today.AddDays(1).AddSeconds(-0.5);
            Game.Ins.serverTime = beforeMidnight;
            Assert.Equal(0, days);
            // The range below expects these 30 frames to move the server time on by about one
            // second. Midnight is crossed once, after about half of them.
            for (int i = 0; i < 30; i++)
            {
                PlayerLoop.Frame(FRAME);
            }
            // Exactly one call, although every frame after midnight still sees the new day.
            Assert.Equal(1, days);
            Assert.InRange((Game.Ins.serverTime - beforeMidnight).TotalSeconds, 0.9, 1.1);
        }
        finally
        {
            Game.Ins.CheckAcrossDayDelegate -= count;
        }
    }
}
